using System;
using System.Collections.Generic;

namespace ggbattle.common.units
{
	using AEffect = ggbattle.common.battleeffect.AEffect;
	using BuffEffect = ggbattle.common.battleeffect.BuffEffect;
	using SpecialEffect = ggbattle.common.battleeffect.SpecialEffect;
	using SideBattle = ggbattle.common.config.SideBattle;
	using ggbattle.common.objects;
	using ggbattle.common.skills;
	using BattleMath = ggbattle.dependence.BattleMath;
	using HeroEntity = weldarel.domain.HeroEntity;

	/// <summary>
	/// A hero: a deck card (template) or, once cloned by shadowClone, a unit on the field. point
	/// holds its own values (point 1 is the hp left) and currentPoint the same with the running
	/// buffs. Its first skill is the normal attack. Everything it does is recorded in its
	/// HeroAction for the client's replay.
	/// </summary>
	public class HeroUnit
	{
		public const int DAMAGE_PHYSIC = 1;
		public const int DAMAGE_MAGIC = 2;

		internal HeroEntity entity;
		internal int id;
		internal int level;
		internal bool team1;
		internal HeroAction heroAction;
		public Position pos;
		public TeamBattle oppTeam;
		public HeroUnit atkUnit;
		internal HeroUnit lastAttacker;
		internal float[] point;
		internal float[] currentPoint;
		internal List<HeroSkillBattle> skills = new List<HeroSkillBattle>();
		internal List<SkillOutput> aOutput = new List<SkillOutput>();
		internal List<AEffect> aEffect = new List<AEffect>();
		internal List<Position> path;
		internal long timeEndAnimation;
		internal Simulate simulate;
		internal HeroUnit shadow;

		public HeroUnit(HeroEntity entity, int level)
		{
			this.entity = entity;
			this.level = level;
			point = (float[])entity.point.Clone();
			currentPoint = (float[])entity.point.Clone();
			for (int i = 0; i < entity.skills.Count; i++)
			{
				HeroSkillBattle s = new HeroSkillBattle(entity.skills[i], level);
				s.SkillIndex = i;
				s.NormalSkill = i == 0;
				skills.Add(s);
			}
		}

		/// <summary>
		/// Puts a copy of this card on the field at (posX, posY) with the given instance id; it
		/// follows the lane of its side that holds that point. The summon is recorded in the team's
		/// action, as a deploy or (addType SUMMON) as brought by a skill. A card queues its id for
		/// the team's summon skills and stands for its copy when they are cast.
		/// </summary>
		virtual public HeroUnit shadowClone(int id, int position, float posX, float posY, bool team1, Simulate simulate)
		{
			simulate.getTeam(team1).aHeroSummon.Add(HeroId);
			return shadow = shadowClone(id, posX, posY, team1, simulate, HeroSummonAction.DEPLOY);
		}

		private HeroUnit shadowClone(int id, float posX, float posY, bool team1, Simulate simulate, int addType)
		{
			HeroUnit u = new HeroUnit(entity, level);
			u.id = id;
			u.heroAction = new HeroAction(id);
			u.team1 = team1;
			u.pos = new Position(posX, posY);
			u.oppTeam = simulate.getTeam(!team1);
			u.path = new SideBattle(team1).getPath(u.pos);
			u.simulate = simulate;
			simulate.getTeam(team1).teamAction.addAction(new HeroSummonAction(id, HeroId, u.point[PointIndex.HP], u.point[PointIndex.HP], u.point[PointIndex.MOVE_SPEED], u.pos.clone(), team1, addType));
			return u;
		}

		virtual public int Id
		{
			get { return id; }
			set { this.id = value; }
		}

		virtual public int HeroId
		{
			get { return entity.id; }
		}

		virtual public HeroAction HeroAction
		{
			get { return heroAction; }
			set { this.heroAction = value; }
		}

		virtual public int Level
		{
			get { return level; }
		}

		virtual public bool Team1
		{
			get { return team1; }
		}

		virtual public float getPoint(int index)
		{
			return point[index];
		}

		virtual public float getCurrentPoint(int index)
		{
			return currentPoint[index];
		}

		virtual public float[] CurrentPoint
		{
			get { return currentPoint; }
		}

		virtual public void resetState()
		{
			heroAction.aAction.Clear();
		}

		/// <summary>
		/// The normal attack runs at the hero's current attack speed.
		/// </summary>
		virtual public void updateBattleInfor()
		{
			skills[0].Speed = currentPoint[PointIndex.ATK_SPEED];
		}

		/// <summary>
		/// Picks the nearest living enemy within sight (point 6), or none.
		/// </summary>
		virtual public void updateTarget(int blockTime)
		{
			atkUnit = null;
			float best = 0;
			foreach (HeroUnit u in oppTeam.getaUnit())
			{
				float d = BattleMath.distance(pos, u.pos);
				if (u.point[PointIndex.HP] > 0 && d <= currentPoint[PointIndex.VISION] && (atkUnit == null || d < best))
				{
					atkUnit = u;
					best = d;
				}
			}
		}

		/// <summary>
		/// Attacks the target once it is within attack range (point 7); otherwise walks toward the
		/// target, or along the lane when it has none. A stunned hero or one still playing a skill
		/// animation does nothing.
		/// </summary>
		virtual public void move(int blockTime)
		{
			if (point[PointIndex.HP] <= 0 || hasSpecial(SkillEffect.SPECIAL_STUN) || blockTime < timeEndAnimation)
			{
				return;
			}
			if (atkUnit != null && atkUnit.point[PointIndex.HP] <= 0)
			{
				atkUnit = null;
			}
			if (targetInRange())
			{
				if (skills[0].canSkill(this, blockTime, timeEndAnimation))
				{
					castSkill(skills[0], atkUnit, blockTime, null);
				}
				return;
			}
			Position dest = atkUnit != null ? atkUnit.pos : nextWaypoint();
			if (dest == null)
			{
				return;
			}
			float step = currentPoint[PointIndex.MOVE_SPEED] * BattleConfig.blockInSecond;
			float d = BattleMath.distance(pos, dest);
			if (d <= step)
			{
				pos.x = dest.x;
				pos.y = dest.y;
			}
			else
			{
				pos.x += (dest.x - pos.x) * step / d;
				pos.y += (dest.y - pos.y) * step / d;
			}
			heroAction.addAction(new MoveAction(pos.clone()));
		}

		// The target lives and is within attack range.
		internal bool targetInRange()
		{
			return atkUnit != null && atkUnit.point[PointIndex.HP] > 0 && BattleMath.distance(pos, atkUnit.pos) <= currentPoint[PointIndex.ATK_RANGE];
		}

		private Position nextWaypoint()
		{
			foreach (Position p in path)
			{
				if (team1 ? p.x > pos.x : p.x < pos.x)
				{
					return p;
				}
			}
			return null;
		}

		/// <summary>
		/// Casts every skill of the given trigger kind (other than the normal attack) that is ready
		/// and has a target. A stunned or silenced hero casts nothing; a card casts through its copy.
		/// </summary>
		virtual public void doSkill(int skillType, int blockTime, params float[] @params)
		{
			if (shadow != null)
			{
				shadow.doSkill(skillType, blockTime, @params);
				return;
			}
			if (point[PointIndex.HP] <= 0 || hasSpecial(SkillEffect.SPECIAL_STUN) || hasSpecial(SkillEffect.SPECIAL_SILENT))
			{
				return;
			}
			foreach (HeroSkillBattle s in skills)
			{
				if (s.NormalSkill || s.ActiveRequire.Type != skillType)
				{
					continue;
				}
				HeroUnit target = findTarget(s);
				if (target != null && s.canSkill(this, blockTime, timeEndAnimation))
				{
					castSkill(s, target, blockTime, @params);
				}
			}
		}

		/// <summary>
		/// The skill's target among the units of its side within its range, by its rule: the living,
		/// or for a revive the fallen.
		/// </summary>
		private HeroUnit findTarget(HeroSkillBattle s)
		{
			int prior = s.Target.TargetPrior;
			if (prior == SkillTarget.PRIOR_ME)
			{
				return this;
			}
			bool revive = false;
			foreach (SkillEffect e in s.getaEffect())
			{
				if (e.EffectId == SkillEffect.EFFECT_SPECIAL && e.Type == SkillEffect.SPECIAL_REVIVE)
				{
					revive = true;
				}
			}
			List<HeroUnit> units = new List<HeroUnit>();
			if (revive)
			{
				units.AddRange(simulate.aDead);
			}
			else
			{
				units.AddRange(oppTeam.getaUnit());
				units.AddRange(oppTeam.oppTeam.getaUnit());
			}
			HeroUnit best = null;
			float bestScore = 0;
			foreach (HeroUnit u in units)
			{
				float d = BattleMath.distance(pos, u.pos);
				if ((u.point[PointIndex.HP] <= 0) != revive || d > s.Range || (s.Target.Type == SkillTarget.ALLY && u.team1 != team1) || (s.Target.Type == SkillTarget.ENEMY && u.team1 == team1))
				{
					continue;
				}
				float score = 0;
				switch (prior)
				{
				case SkillTarget.PRIOR_NEAREST: score = -d; break;
				case SkillTarget.PRIOR_FAREST: score = d; break;
				case SkillTarget.PRIOR_MAX_ATK_RANGE: score = u.currentPoint[PointIndex.ATK_RANGE]; break;
				case SkillTarget.PRIOR_MAX_HP: score = u.point[PointIndex.HP]; break;
				case SkillTarget.PRIOR_MIN_HP: score = -u.point[PointIndex.HP]; break;
				case SkillTarget.PRIOR_HERO_ATTACK: score = u == atkUnit ? 1 : 0; break;
				case SkillTarget.PRIOR_HERO_BE_ATTACK: score = u == lastAttacker ? 1 : 0; break;
				}
				if (best == null || score > bestScore)
				{
					best = u;
					bestScore = score;
				}
			}
			return best;
		}

		/// <summary>
		/// Starts the skill on the target: its cooldown restarts, its output is scheduled and the
		/// animation (if any) locks the hero until it ends.
		/// </summary>
		private void castSkill(HeroSkillBattle s, HeroUnit target, int blockTime, float[] @params)
		{
			s.setLastSkillInfor(blockTime, 1);
			aOutput.Add(new SkillOutput(s, this, target, target.pos.clone(), blockTime, @params));
			if (s.AnimationIndex != -1)
			{
				timeEndAnimation = blockTime + (int)((s.Time.AddPrefab + s.Time.EndAnimation) / s.Speed);
			}
			heroAction.addAction(new SkillAction(s.AnimationIndex, s.Speed, target.pos.clone()));
		}

		/// <summary>
		/// Runs the skill outputs that are due: the prefab step records the skill prefab (with its
		/// flight time in blocks) and schedules the effects; the effect step applies them.
		/// </summary>
		virtual public void checkHeroOutputSkill(int blockTime)
		{
			for (int i = 0; i < aOutput.Count;)
			{
				SkillOutput o = aOutput[i];
				if (o.NextBlockTime > blockTime)
				{
					i++;
				}
				else if (o.StepId == SkillOutput.STEP_ADD_PREFAB)
				{
					o.initNextState();
					if (o.AddPrefab != 0)
					{
						heroAction.addAction(new AddSkillPrefabAction(o.AddPrefab, o.TargetPos, o.NextBlockTime - blockTime));
					}
				}
				else
				{
					aOutput.RemoveAt(i);
					applyOutput(o, blockTime);
				}
			}
		}

		/// <summary>
		/// Applies each effect to the target, or to every unit of the effect's side in its area.
		/// A damage effect with a duration hits again every second of it.
		/// </summary>
		private void applyOutput(SkillOutput o, int blockTime)
		{
			foreach (SkillEffect e in o.getaEffect())
			{
				if (e.Area.hasEffect)
				{
					if (e.Area.target != SkillEffect.TARGET_ALLY)
					{
						applyArea(oppTeam, o, e, blockTime);
					}
					if (e.Area.target != SkillEffect.TARGET_ENEMY)
					{
						applyArea(oppTeam.oppTeam, o, e, blockTime);
					}
				}
				else if (e.EffectId == SkillEffect.EFFECT_DAMAGE)
				{
					o.ToHero.beAttack(this, o.SkillIndex, o.getEffectValue(e), e.Type, e.BloodSteal, e.HitPrefab, blockTime);
				}
				else if (e.EffectId == SkillEffect.EFFECT_POINT)
				{
					o.ToHero.beBuff(e.Type, o.getEffectValue(e), blockTime + e.Duration[o.Level], true, e.HitPrefab);
				}
				else
				{
					o.ToHero.beSpecialEffect(o, e, blockTime, o.Params);
				}
				if (e.EffectId == SkillEffect.EFFECT_DAMAGE && o.Time != null)
				{
					foreach (SkillOutput tick in o.listCreateEffect(e))
					{
						tick.StepId = SkillOutput.STEP_ADD_EFFECT;
						aOutput.Add(tick);
					}
				}
			}
		}

		private void applyArea(TeamBattle team, SkillOutput o, SkillEffect e, int blockTime)
		{
			if (e.EffectId == SkillEffect.EFFECT_DAMAGE)
			{
				team.processDamageAreaEffect(o, e, blockTime);
			}
			else if (e.EffectId == SkillEffect.EFFECT_POINT)
			{
				team.processBuffAreaEffect(o, e, blockTime);
			}
			else
			{
				team.processSpecialAreaEffect(o, e, blockTime);
			}
		}

		/// <summary>
		/// Takes a hit: physical damage is cut by armor (point 5) as 100 / (100 + armor); hp stops
		/// at 0. The attacker heals by its skill's blood steal percent of the damage.
		/// </summary>
		virtual public void beAttack(HeroUnit from, int skillIndex, float damage, int typeDamage, float[] bloodSteal, int hitPrefab, int blockTime)
		{
			if (point[PointIndex.HP] <= 0)
			{
				return;
			}
			if (typeDamage == DAMAGE_PHYSIC)
			{
				damage = damage * 100 / (100 + currentPoint[PointIndex.ARMOR]);
			}
			point[PointIndex.HP] = Math.Max(0, point[PointIndex.HP] - damage);
			currentPoint[PointIndex.HP] = point[PointIndex.HP];
			lastAttacker = from;
			heroAction.addAction(new BeAttackAction(point[PointIndex.HP], damage, false, typeDamage, hitPrefab));
			float steal = bloodSteal[from.skills[skillIndex].Level];
			if (steal > 0)
			{
				from.beBuff(PointIndex.HP, damage * steal / 100, blockTime, true, 0);
			}
		}

		/// <summary>
		/// A change of point pointIndex: hp heals at once up to the hero's full hp; any other point
		/// changes until endBlock.
		/// </summary>
		virtual public void beBuff(int pointIndex, float value, int endBlock, bool add, int hitPrefab)
		{
			if (point[PointIndex.HP] <= 0)
			{
				return;
			}
			float limit = entity.point[pointIndex];
			if (pointIndex == PointIndex.HP)
			{
				point[PointIndex.HP] = Math.Min(limit, point[PointIndex.HP] + value);
				currentPoint[PointIndex.HP] = point[PointIndex.HP];
			}
			else
			{
				aEffect.Add(new BuffEffect(pointIndex, value, hitPrefab, endBlock));
				currentPoint[pointIndex] += value;
			}
			heroAction.addAction(new BuffPointAction(pointIndex, limit, currentPoint[pointIndex], value, hitPrefab, add));
		}

		/// <summary>
		/// Stun, silence and effect block last the effect's duration; remove-effect ends every
		/// running effect. A hero under effect block ignores the specials of the other side. Revive
		/// brings a fallen hero back once, as a fresh copy where it fell; it joins the field once the
		/// block's skill outputs have run.
		/// </summary>
		virtual public void beSpecialEffect(SkillOutput output, SkillEffect effect, int blockTime, float[] @params)
		{
			Simulate sim = output.FromHero.simulate;
			if (effect.Type == SkillEffect.SPECIAL_REVIVE)
			{
				if (sim.aDead.Remove(this))
				{
					sim.aSummon.Add(shadowClone(sim.ranUtil.nextHeroId(), pos.x, pos.y, team1, sim, HeroSummonAction.SUMMON));
				}
				return;
			}
			if (point[PointIndex.HP] <= 0 || (output.FromHero.team1 != team1 && hasSpecial(SkillEffect.SPECIAL_BLOCK_EFFECT)))
			{
				return;
			}
			switch (effect.Type)
			{
			case SkillEffect.SPECIAL_STUN:
			case SkillEffect.SPECIAL_SILENT:
			case SkillEffect.SPECIAL_BLOCK_EFFECT:
				aEffect.Add(new SpecialEffect(effect.Type, effect.HitPrefab, blockTime + effect.Duration[output.Level]));
				break;
			case SkillEffect.SPECIAL_REMOVE_EFFECT:
				checkBattleEffect(true, blockTime);
				break;
			}
			heroAction.addAction(new BeSpecialEffect(effect.Type, effect.HitPrefab, true));
		}

		/// <summary>
		/// Ends the effects that ran out by blockTime, or all of them when removeAll is set, and
		/// records each end.
		/// </summary>
		virtual public void checkBattleEffect(bool removeAll, int blockTime)
		{
			for (int i = aEffect.Count - 1; i >= 0; i--)
			{
				AEffect e = aEffect[i];
				if (!removeAll && e.EndBlock > blockTime)
				{
					continue;
				}
				aEffect.RemoveAt(i);
				BuffEffect b = e as BuffEffect;
				if (b != null)
				{
					currentPoint[b.PointIndex] -= b.getPoint();
					heroAction.addAction(new BuffPointAction(b.PointIndex, entity.point[b.PointIndex], currentPoint[b.PointIndex], -b.getPoint(), b.HitPrefab, false));
				}
				else
				{
					heroAction.addAction(new BeSpecialEffect(((SpecialEffect)e).type, e.HitPrefab, false));
				}
			}
		}

		private bool hasSpecial(int type)
		{
			foreach (AEffect e in aEffect)
			{
				SpecialEffect sp = e as SpecialEffect;
				if (sp != null && sp.type == type)
				{
					return true;
				}
			}
			return false;
		}
	}
}
