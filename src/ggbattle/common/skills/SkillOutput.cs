/*
 * Tracks one cast of a skill as it moves through timed steps. The first constructor snapshots the
 * skill's effects, level, speed and speed-scaled timings, and schedules the prefab step.
 * initNextState then advances to the effect step and pushes nextBlockTime by a fixed or a
 * travel-time delay. In the effect step, listCreateEffect splits a lasting effect into
 * single-effect tick outputs built by the second constructor, and getEffectValue turns an effect
 * into an amount for this cast's level.
 */
using System;
using System.Collections.Generic;
using ggbattle.common.skills.action;
using ggbattle.common.units;
using ggbattle.dependence;

namespace ggbattle.common.skills
{
	
	public class SkillOutput
	{
		public static int STEP_ADD_PREFAB = 1;
		public static int STEP_ADD_EFFECT = 2;

		internal int activeType;

		internal int stepId;

		internal int animationIndex;
		
		internal int nextBlockTime;

		internal int skillIndex;
		
		internal TimeAnimation time;
		
		internal List<SkillEffect> aEffect;

		internal int addPrefab;

		internal int level;
		
		internal HeroUnit fromHero;

		internal HeroUnit toHero;
		
		internal Position targetPos;
		
		internal float[] value;

		internal float speed;

		internal float[] @params;

		/// <summary>
		/// Set to -1 when a passive skill is being switched off, so percent amounts from
		/// getEffectValue are reversed. It stays 1 for every other skill.
		/// </summary>
		internal int passiveSign = 1;
		
		public SkillOutput(HeroSkillBattle skill, HeroUnit fromHero, HeroUnit toHero
		                   , Position targetPos, int blockTime, float[] @params)
		{

			stepId = STEP_ADD_PREFAB;

			activeType = skill.ActiveRequire.Type;
			
			this.fromHero = fromHero;
			
			this.toHero = toHero;
			
			this.targetPos = targetPos;

			speed = skill.speed;
			
			// Timings are scaled by speed here, and the first delay below uses the scaled prefab
			// time.
			time = skill.Time.clone(skill.speed);
			
			// Holds the skill's own effect list, not a copy.
			aEffect = skill.getaEffect();
			
			addPrefab = skill.AddPrefab;
			
			animationIndex = skill.AnimationIndex;
			
			nextBlockTime = blockTime + time.AddPrefab;

			level = skill.Level;

			this.@params = @params;

			if (skill.passiveSkill()) {
				passiveSign = (skill.passiveActive?1: -1); 
			}

			// One slot per effect, each starting at 0.
			value = new float[aEffect.Count];

			skillIndex = skill.SkillIndex;

		}

		/// <summary>
		/// Builds a single tick of a lasting effect that fires exactly at blockTime. It leaves
		/// time, speed and params unset, level at 0 and passiveSign at 1, and because time is null,
		/// initNextState would fail on it.
		/// </summary>
		public SkillOutput(HeroUnit fromHero, HeroUnit toHero, Position targetPos, SkillEffect effect, int blockTime)
		{
			stepId = STEP_ADD_PREFAB;
			
			this.fromHero = fromHero;
			
			this.toHero = toHero;
			
			this.targetPos = targetPos;

			nextBlockTime = blockTime;
			
			aEffect = new List<SkillEffect>();
			aEffect.Add(effect);
		}
		
		public virtual void initNextState()
		{
			// Only the first call advances the step; once in the effect step, further calls change
			// nothing.
			if (stepId == STEP_ADD_PREFAB)
			{
				stepId = SkillOutput.STEP_ADD_EFFECT;
				if (time.AddEffect == -1) {
					// A delay of -1 means travel time: the distance between the two heroes divided
					// by BattleConfig.RANGE_SPEED and by speed, then truncated. Both heroes must
					// be set here.
					nextBlockTime += (int)(BattleMath.distance(fromHero.pos, toHero.pos) / BattleConfig.RANGE_SPEED / speed);
				} else {
					nextBlockTime += time.AddEffect;
				}
			}
		}
		
		public virtual IList<SkillOutput> listCreateEffect(SkillEffect effect)
		{
			IList<SkillOutput> ticks = new List<SkillOutput>();
			// Nothing is produced before the effect step, or for an effect with no duration at
			// this level.
			if (stepId == STEP_ADD_EFFECT && effect.Duration[level] > 0)
			{
				int blockStep = (int)(1.0f / BattleConfig.blockInSecond);
				// Integer division drops the remainder: with a blockStep of 10 and a duration of
				// 35, three ticks follow at nextBlockTime + 10, + 20 and + 30.
				int tickCount = effect.Duration[level] / blockStep;
				for (int i = 1; i <= tickCount; i++)
				{
					ticks.Add(new SkillOutput(fromHero, toHero, targetPos, effect, nextBlockTime + blockStep * i));
				}
			}
			return ticks;
		}
		
		public virtual float getEffectValue(SkillEffect effect)
		{
			// Example of the percent case: point 20 at this level and a chosen hero point of 500
			// give 20 * 500 / 100 = 100, or -100 when passiveSign is -1. The flat case returns the
			// table value without applying the sign.
			if (effect.EffectId == SkillEffect.EFFECT_DAMAGE || effect.EffectId == SkillEffect.EFFECT_POINT)
			{
				if (effect.Index[0] == 0)
				{
					return effect.point[level];
				} else if (effect.Index[0] == 1)
				{
					float[] currentPoint = (effect.Index[2] == 0) ? fromHero.CurrentPoint : toHero.CurrentPoint;
					return effect.point[level] * currentPoint[effect.Index[1]] / 100 * passiveSign;
				}
			}
			
			// Other effect kinds and other Index[0] values yield -1.
			return -1;
		}
			
			
		public virtual HeroUnit FromHero {
			get {
				return fromHero;
			}
			set {
				this.fromHero = value;
			}
		}
		
		public virtual HeroUnit ToHero {
			get {
				return toHero;
			}
			set {
				this.toHero = value;
			}
		}
		
		public virtual Position TargetPos {
			get {
				return targetPos;
			}
			set {
				this.targetPos = value;
			}
		}
		
		public virtual TimeAnimation Time {
			get {
				return time;
			}
			set {
				this.time = value;
			}
		}
		
		public virtual List<SkillEffect> getaEffect()
		{
			return aEffect;
		}
		
		public virtual void setaEffect(List<SkillEffect> aEffect)
		{
			this.aEffect = aEffect;
		}
		
		public virtual int AddPrefab {
			get {
				return addPrefab;
			}
			set {
				this.addPrefab = value;
			}
		}
		
		public virtual int StepId {
			get {
				return stepId;
			}
			set {
				this.stepId = value;
			}
		}
		
		public virtual int NextBlockTime {
			get {
				return nextBlockTime;
			}
			set {
				this.nextBlockTime = value;
			}
		}
		
		public virtual int Level {
			get {
				return level;
			}
		}
		
		public virtual int ActiveType {
			get {
				return activeType;
			}
			set {
				this.activeType = value;
			}
		}
		
		public virtual int AnimationIndex {
			get {
				return animationIndex;
			}
			set {
				this.animationIndex = value;
			}
		}
		
		public virtual float[] Params {
			get {
				return @params;
			}
		}
		
		public virtual int SkillIndex {
			get {
				return skillIndex;
			}
		}
	}
}
