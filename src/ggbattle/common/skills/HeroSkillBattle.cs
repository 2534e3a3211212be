/*
 * Wraps a static skill definition with one hero's battle state: zero-based level, last cast time,
 * stack count, speed and passive on/off flag. canSkill decides readiness from the hero's current
 * points and the trigger type, and it can change state while doing so. setLastSkillInfor records a
 * cast. SkillOutput later copies speed, level and passiveActive from this object when it builds a
 * cast.
 */
using System;

namespace ggbattle.common.skills
{
	public class HeroSkillBattle
	{
		internal Skills skill;
		internal long timeLastSkill;
		internal int numberStack;
		internal float speed = 1;
		internal int level;
		internal int skillIndex;
		internal PointRequire passivePoint;
		internal bool passiveActive;
		
		internal bool normalSkill;

		internal HeroSkillBattle stackSkill;

		public HeroSkillBattle(Skills skill, int level)
		{
			this.skill = skill;
			// The level is stored zero-based: a level of 0 becomes -1, which canSkill treats as
			// not learned.
			this.level = level - 1;

			timeLastSkill = BattleConfig.MinLastSkills;
		}

		public virtual bool canSkill(units.HeroUnit hero, long blockTime, long timeEndAnimation)
		{
			if (level < 0)
			{
				return false;
			}

			// Every requirement must be met: each listed point of the hero must be at least the
			// required value.
			foreach (PointRequire pointRequire in skill.pointRequire)
			{
				if (pointRequire.Value > hero.getCurrentPoint(pointRequire.Index))
				{
					return false;
				}
			}
				
			if (ggbattle.common.skills.ActiveRequire.SKILL_CONDIION.Contains(skill.activeRequire.Type)) {
				return (AnimationIndex == -1 || (blockTime >= timeEndAnimation));
			} else {
				switch (skill.activeRequire.Type) {
				case ActiveRequire.TYPE_ACTIVE:
					// The cooldown here is the level's point value divided by
					// BattleConfig.blockInSecond, while the countdown case below divides by speed.
					return (blockTime >= timeLastSkill + skill.activeRequire.getPoint(level) / BattleConfig.blockInSecond);
				case ActiveRequire.TYPE_TIME_COUNTDOWN:
					// Example: point 300 and speed 1.5 make the skill due 200 time units after
					// timeLastSkill, and it still waits for the animation to end.
					if (blockTime >= timeLastSkill + skill.activeRequire.getPoint(level) / speed) {
						return (AnimationIndex == -1 || (blockTime >= timeEndAnimation));
					}
					break;
				case ActiveRequire.TYPE_STACK_SKILL:
					// The count is read from stackSkill, which must be assigned beforehand. When
					// the skill fires, that count is reset to 0, so this check consumes the
					// stacks.
					if (stackSkill.numberStack >= skill.ActiveRequire.getPoint(level))
					{ 
						if (AnimationIndex == -1 || blockTime >= timeEndAnimation) {
							stackSkill.numberStack = 0;
							return true;
						}
					}
					break;
				case ActiveRequire.TYPE_PASSIVE:
					// Fires once per crossing of the threshold: an inactive skill turns on when
					// the point is at or below value, and an active one turns off when the point
					// is above it. Example: with threshold 30, a point falling to 25 returns true
					// and sets active; rising later to 40 returns true and clears it. SkillOutput
					// then uses passiveSign -1 to reverse the effect.
					float point = hero.getCurrentPoint(passivePoint.Index);
					if ((passivePoint.value >= point && !passiveActive) || 
						(passivePoint.value < point && passiveActive)) {
							passiveActive = !passiveActive;
							return true;
					}

					break;
				}
			}

			return false;
		}


		/// <summary>
		/// The time is replaced, but numberStack is added to the running count, which the stack
		/// check in canSkill clears.
		/// </summary>
		public virtual void setLastSkillInfor(long timeLastSkill, int numberStack)
		{
			this.timeLastSkill = timeLastSkill;
			this.numberStack += numberStack;
		}

		public virtual bool passiveSkill() {
			return (skill.activeRequire.Type == ActiveRequire.TYPE_PASSIVE);
		}

		public virtual long TimeLastSkill {
			get {
				return timeLastSkill;
			}
		}

		public virtual int AddPrefab {
			get {
				return skill.addPrefab;
			}
		}
		
		public virtual System.Collections.Generic.List<SkillEffect> getaEffect()
		{
			return skill.aEffect;
		}

		public virtual int AnimationIndex {
			get {
				return skill.animationIndex;
			}
		}
		
		public virtual TimeAnimation Time {
			get {
				return skill.time;
			}
		}
		
		public virtual SkillTarget Target {
			get {
				return skill.target;
			}
		}

		public virtual float Range {
			get {
				return skill.range;
			}
		}

		public virtual ActiveRequire ActiveRequire {
			get {
				return skill.activeRequire;
			}
		}
		
		/// <summary>
		/// Passes level + 1 because the constructor subtracts one. The copy starts with fresh
		/// timing, stack, speed and passive state.
		/// </summary>
		public virtual HeroSkillBattle clone()
		{
			return new HeroSkillBattle(skill, level + 1);
		}

		public virtual System.Collections.Generic.List<PointRequire> PointRequire {
			get {
				return skill.pointRequire;
			}
		}

		public virtual Skills Skill {
			get {
				return skill;
			}
		}

		public virtual float Speed {
			get {
				return speed;
			}
			set {
				this.speed = value;
			}
		}

		public virtual bool NormalSkill {
			get {
				return normalSkill;
			}
			set {
				this.normalSkill = value;
			}
		}



		public virtual int Level {
			get {
				return level;
			}
		}
		
		public virtual int SkillIndex
		{
			get
			{
				return skillIndex;
			}
			set
			{
				this.skillIndex = value;
			}
		}
	}
}
