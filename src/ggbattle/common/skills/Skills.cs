/*
 * Holds one skill's static definition: animation, prefab, range, effects, target, timings, point
 * costs and trigger rule. Most fields are filled through setters and read directly as internal
 * fields by HeroSkillBattle, which adds per-hero state on top. HeroSkillBattle.clone hands the
 * same instance to the copy, so both share its effect list.
 */
using System;
using System.Collections.Generic;

namespace ggbattle.common.skills
{
	[Serializable]
	public class Skills
	{
		public const int COUNTDOWN_TIME = 1;
		public const int COUNTDOWN_STACK = 2;
		public const int COUNTDOWN_HP = 3;
		
		public const int COUNTDOWN_TYPE = 0;
		public const int COUNTDOWN_VALUE = 1;
		
		public Skills()
		{
		}

		public virtual List<SkillEffect> getaEffect()
		{
			return aEffect;
		}
		
		internal int id;
		internal string name;
		
		internal int animationIndex;
		
		internal int addPrefab;
		
		internal float range;
		
		/// <summary>
		/// The list starts empty rather than null, so a skill with no effects gives SkillOutput a
		/// zero-length value array.
		/// </summary>
		internal List<SkillEffect> aEffect = new List<SkillEffect>();
		
		internal SkillTarget target;

		internal TimeAnimation time;

		/// <summary>
		/// This list must be set before canSkill runs, since canSkill iterates it. activeRequire
		/// and time must be set too, as canSkill and SkillOutput read them the same way.
		/// </summary>
		internal List<PointRequire> pointRequire;
		
		internal ActiveRequire activeRequire;

		internal string skillDescription;
		
		public virtual int Id {
			get {
				return this.id;
			}
			set {
				this.id = value;
			}
		}
		
		public virtual string Name {
			get {
				return this.name;
			}
			set {
				this.name = value;
			}
		}
		
		public virtual void setaEffect(List<SkillEffect> aEffect)
		{
			this.aEffect = aEffect;
		}
		
		public virtual float Range {
			set {
				this.range = value;
			}
		}
		
		public virtual ActiveRequire ActiveRequire {
			get {
				return activeRequire;
			}
			set {
				this.activeRequire = value;
			}
		}
		
		public virtual int AnimationIndex {
			set {
				this.animationIndex = value;
			}
		}
		
		public virtual int AddPrefab {
			set {
				this.addPrefab = value;
			}
		}
		
		public virtual SkillTarget Target {
			set {
				this.target = value;
			}
		}
		
		public virtual TimeAnimation Time {
			set {
				this.time = value;
			}
		}
		
		public virtual List<PointRequire> PointRequire {
			set {
				this.pointRequire = value;
			}
		}

		public virtual string SkillDescription {
			get {
				return skillDescription;
			}
			set {
				skillDescription = value;
			}
		}
	}
}
