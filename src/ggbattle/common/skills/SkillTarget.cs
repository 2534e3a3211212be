/*
 * Pairs a target side code with a priority code that says which unit to prefer; both are plain
 * integers from the constants here.
 */
using System;

namespace ggbattle.common.skills
{
	[Serializable]
	public class SkillTarget
	{
		public const int BATTLE = 1;
		public const int ALLY = 2;
		public const int ENEMY = 3;
		/// <summary>
		/// Priority codes start at 0 and reuse the values 1 to 3 of the side codes, so each field
		/// must be compared only with its own group.
		/// </summary>
		public const int PRIOR_ME = 0;
		public const int PRIOR_NEAREST = 1;
		public const int PRIOR_FAREST = 2;
		public const int PRIOR_MAX_ATK_RANGE = 3;
		public const int PRIOR_MAX_HP = 4;
		public const int PRIOR_MIN_HP = 5;
		public const int PRIOR_HERO_ATTACK = 6;
		public const int PRIOR_HERO_BE_ATTACK = 7;
		

		internal int type;
		internal int targetPrior;
		
		public SkillTarget(int type, int targetPrior)
		{
			this.type = type;
			this.targetPrior = targetPrior;
		}
		
		public virtual int Type {
			get {
				return type;
			}
			set {
				this.type = value;
			}
		}

		public virtual int TargetPrior {
			get {
				return targetPrior;
			}
			set {
				this.targetPrior = value;
			}
		}
	}
}
