/*
 * Holds the data of one skill effect: its kind, per-level amounts and durations, index selectors
 * and an optional area. SkillOutput.getEffectValue reads EffectId, Index and point to compute an
 * amount. listCreateEffect reads Duration to split the effect into repeated ticks. areaEffect
 * builds the nested AreaEffect from a three-number array.
 */
using System;

namespace ggbattle.common.skills
{
	[Serializable]
	public class SkillEffect
	{
		public const int EFFECT_DAMAGE = 1;
		public const int EFFECT_POINT = 2;
		public const int EFFECT_SPECIAL = 3;
		
		public const int SPECIAL_STUN = 1;
		public const int SPECIAL_SILENT = 2;
		public const int SPECIAL_BLOCK_EFFECT = 3;
		public const int SPECIAL_REMOVE_EFFECT = 4;
		public const int SPECIAL_REVIVE = 5;
		public const int SPECIAL_SUMMON = 6;
		

		public const int TARGET_ALL = 1;
		public const int TARGET_ALLY = 2;
		public const int TARGET_ENEMY = 3;
		
		public SkillEffect()
		{
		}
		
		/// <summary>
		/// This is indexed by the SPECIAL_ ids.
		/// </summary>
		public static readonly string[] SPECIAL_NAME = {string.Empty, "STUN", "SILENT", "BLOCK_EFFECT", "REMOVE_EFFECT", "REVIVE", "SUMMON"};
		
		internal int effectId;
		/// <summary>
		/// In getEffectValue, Index[0] picks a flat amount (0) or a percent (1). Index[1] picks
		/// which hero point the percent applies to, and Index[2] picks the caster (0) or the target
		/// (any other value).
		/// </summary>
		internal int[] index;
		internal int type;
		/// <summary>
		/// The point and duration tables are indexed by zero-based skill level.
		/// </summary>
		internal float[] point;
		internal float[] bloodSteal;
		internal AreaEffect area;
		internal int[] duration;
		internal int hitPrefab;
		
		public virtual int Type {
			get {
				return type;
			}
			set {
				this.type = value;
			}
		}
		
		public virtual int[] Index {
			get {
				return index;
			}
			set {
				this.index = value;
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
		
		public virtual AreaEffect Area {
			get {
				return area;
			}
		}

		/// <summary>
		/// The array needs at least three entries. Exactly 1.0 in the first turns the area on, the
		/// second is the radius, and the third is truncated to an integer target code.
		/// </summary>
		public virtual void areaEffect(float[] area) {
			this.area = new AreaEffect(this, area[0] == 1.0f, area[1], (int)(area[2]));
		}
		
		public virtual int EffectId {
			get {
				return effectId;
			}
			set {
				this.effectId = value;
			}
		}
		
		public virtual int HitPrefab {
			get {
				return hitPrefab;
			}
			set {
				this.hitPrefab = value;
			}
		}
		
		public virtual float[] BloodSteal {
			get {
				return bloodSteal;
			}
			set {
				this.bloodSteal = value;
			}
		}
		
		public virtual int[] Duration {
			get {
				return duration;
			}
			set {
				this.duration = value;
			}
		}
		
		[Serializable]
		public class AreaEffect
		{
			/// <summary>
			/// Keeps a reference back to the effect it belongs to.
			/// </summary>
			private readonly SkillEffect outerInstance;
			
			public bool hasEffect;
			public float radius;
			public int target;
			
			public AreaEffect(SkillEffect outerInstance, bool hasEffect, float radius, int target)
			{
				this.outerInstance = outerInstance;
				this.hasEffect = hasEffect;
				this.radius = radius;
				this.target = target;
			}
		}
	}
}
