/*
 * Describes when a skill may fire: a trigger type code, two modifiers and a per-level table of
 * thresholds. RealType folds the attack and be-attack modifiers into one finer code, and those
 * derived codes appear with the base codes in both lists. HeroSkillBattle.canSkill checks Type
 * against SKILL_CONDIION. It also reads getPoint(level) as the cooldown or stack threshold for the
 * current level.
 */
using System;
using System.Collections.Generic;

namespace ggbattle.common.skills
{
	[Serializable]
	public class ActiveRequire
	{
		public const int TYPE_SUMMON = 1;
		public const int TYPE_DEATH = 2;
		public const int TYPE_ACTIVE = 3;
		public const int TYPE_PASSIVE = 4;
		public const int TYPE_ENEMY_DEATH = 5;
		public const int TYPE_ALLY_DEATH = 6;
		public const int TYPE_ATTACK = 7;
		public const int TYPE_BE_ATTACK = 8;
		public const int TYPE_STACK_SKILL = 9;
		public const int TYPE_TIME_COUNTDOWN = 10;

		/// <summary>
		/// These attack sub-codes are what RealType yields for TYPE_ATTACK: 7 * 1000, plus value1 *
		/// 100, plus value2.
		/// </summary>
		public const int TYPE_ATTACK_NORMAL = 7000;
		public const int TYPE_ATTACK_PHYSIC = 7100;
		public const int TYPE_ATTACK_MAGIC = 7200;
		public const int TYPE_ATTACK_CRIT = 7300;
		public const int TYPE_ATTACK_MISS = 7400;
		public const int TYPE_ATTACK_BY_ACTIVE = 7500;
		public const int TYPE_ATTACK_OPP_STUN = 7601;

		/// <summary>
		/// RealType builds be-attack sub-codes as 8 * 100 plus value1, so value1 from 0 to 4 gives
		/// 800 to 804.
		/// </summary>
		public const int TYPE_BE_ATTACK_NORMAL = 800;
		public const int TYPE_BE_ATTACK_PHYSIC = 801;
		public const int TYPE_BE_ATTACK_MAGIC = 802;
		public const int TYPE_BE_ATTACK_CRIT = 803;
		public const int TYPE_BE_ATTACK_MISS = 804;

		public static IList<int?> SKILL_TYPE = 
				new List<int?> {
					TYPE_SUMMON, TYPE_DEATH, TYPE_ACTIVE, TYPE_PASSIVE, TYPE_ENEMY_DEATH
					, TYPE_ALLY_DEATH, TYPE_ATTACK, TYPE_BE_ATTACK, TYPE_STACK_SKILL, TYPE_TIME_COUNTDOWN,
					TYPE_ATTACK_NORMAL, TYPE_ATTACK_PHYSIC, TYPE_ATTACK_MAGIC,TYPE_ATTACK_CRIT, TYPE_ATTACK_MISS, 
					TYPE_ATTACK_BY_ACTIVE, TYPE_ATTACK_OPP_STUN, TYPE_BE_ATTACK_NORMAL, TYPE_BE_ATTACK_PHYSIC, 
					TYPE_BE_ATTACK_MAGIC, TYPE_BE_ATTACK_CRIT, TYPE_BE_ATTACK_MISS
		};

		/// <summary>
		/// For types in this list, canSkill only waits for the current animation to end and makes
		/// no cooldown check.
		/// </summary>
		public static IList<int?> SKILL_CONDIION = new List<int?> {
					TYPE_SUMMON, TYPE_ALLY_DEATH, TYPE_ENEMY_DEATH, TYPE_ATTACK, TYPE_BE_ATTACK,
					TYPE_ATTACK_NORMAL, TYPE_ATTACK_PHYSIC, TYPE_ATTACK_MAGIC,TYPE_ATTACK_CRIT, TYPE_ATTACK_MISS, 
					TYPE_ATTACK_BY_ACTIVE, TYPE_ATTACK_OPP_STUN, TYPE_BE_ATTACK_NORMAL, TYPE_BE_ATTACK_PHYSIC, 
					TYPE_BE_ATTACK_MAGIC, TYPE_BE_ATTACK_CRIT, TYPE_BE_ATTACK_MISS
		};

		public const int ACTIVE_INPUT_NO = 1;
		public const int ACTIVE_INPUT_ID_HERO = 2;
		public const int ACTIVE_INPUT_ID_HERO1 = 3;
		public const int ACTIVE_INPUT_POS_X = 4;
		
		internal int type;
		internal float value1;
		internal float value2;
		internal float[] point;
		
		public ActiveRequire(int type, float value1, float value2, float[] point)
		{
			this.type = type;
			this.value1 = value1;
			this.value2 = value2;
			this.point = point;
		}
		
		/// <summary>
		/// Example: type 7, value1 6 and value2 1 give 7000 + 600 + 1 = 7601, which is
		/// TYPE_ATTACK_OPP_STUN. Type 8 with value1 2 gives 802. The sum is computed in float and
		/// then truncated toward zero.
		/// </summary>
		public virtual int RealType {
			get {
				if (type == TYPE_ATTACK) {
					return (int)(type * 1000 + value1 * 100 + value2);
				} else if (type == TYPE_BE_ATTACK) {
					return (int)(type * 100 + value1);
				} else {
					return type;
				}
			}
		}

		public virtual int Type {
			get {
				return type;
			}
			set {
				this.type = value;
			}
		}


		public virtual float Value1 {
			get {
				return value1;
			}
			set {
				this.value1 = value;
			}
		}

		public virtual float Value2 {
			get {
				return value2;
			}
			set {
				this.value2 = value;
			}
		}

		public virtual float[] Point {
			get {
				return point;
			}
			set {
				this.point = value;
			}
		}

		/// <summary>
		/// Levels past the end of the table reuse its last entry, so a three-entry table answers
		/// level 5 with point[2]. The array must be non-empty and level non-negative, or the
		/// indexing throws.
		/// </summary>
		public virtual float getPoint(int level) {
			if (level < point.Length) {
				return point[level];
			} else {
				return point[point.Length - 1];
			}
		}

		/// <summary>
		/// Both clones share this object's point array, so changing an element through either
		/// object shows in both.
		/// </summary>
		public virtual ActiveRequire clone() {
			return new ActiveRequire(type, value1, value2, point);
		}

		public virtual ActiveRequire clone(int newType) {
			return new ActiveRequire(newType, value1, value2, point);
		}
	}
}
