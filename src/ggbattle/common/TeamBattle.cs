/*
 * Runs one side of a battle block by block. mUnit holds card templates by HeroId, genUnit keeps
 * the card order, genReq holds pending deploys and aUnit holds the units on the field. resetState
 * clears the team action list and regenerates mana, while the other per-block methods update
 * targets, skills, movement, deploys and dead units, mostly by looping over aUnit. A deploy has
 * two stages: requestGenUnit queues a GenerateRequest, and checkGenerateReq first spends mana and
 * rotates the cards, then later places a clone of the template in aUnit. Each change is logged as
 * an AAction on teamAction or on a unit's HeroAction, and getListHeroAction gathers these lists.
 */
using System.Collections.Generic;

namespace ggbattle.common
{


	using DeployCardAction = ggbattle.common.objects.DeployCardAction;
	using HeroAction = ggbattle.common.objects.HeroAction;
	using HeroSummonAction = ggbattle.common.objects.HeroSummonAction;
	using UpdateTeamMana = ggbattle.common.objects.UpdateTeamMana;
	using GenerateRequest = ggbattle.common.request.GenerateRequest;
	using ActiveRequire = ggbattle.common.skills.ActiveRequire;
	using SkillEffect = ggbattle.common.skills.SkillEffect;
	using SkillOutput = ggbattle.common.skills.SkillOutput;
	using HeroUnit = ggbattle.common.units.HeroUnit;
	using TowerUnit = ggbattle.common.units.TowerUnit;
	using BattleMath = ggbattle.dependence.BattleMath;

	public class TeamBattle
	{
		/// <summary>
		/// Assigned through TheKing, which also puts it in aUnit.
		/// </summary>
		public HeroUnit theKing;
		private bool team1;
		private bool isPvP;
		private Simulate simulate;

		/// <summary>
		/// Card templates keyed by HeroId. A deploy adds a shadowClone of the template to aUnit
		/// rather than the template itself.
		/// </summary>
		public Dictionary<int?, HeroUnit> mUnit = new Dictionary<int?, HeroUnit>();
		/// <summary>
		/// Card order. A deployed card moves to the end, and the entry at index 4 is then reported
		/// as the next card.
		/// </summary>
		public List<int?> genUnit = new List<int?>();
		public List<GenerateRequest> genReq = new List<GenerateRequest>();
		/// <summary>
		/// Units on the field for this team. The per-block loops and the area effects act only on
		/// this list.
		/// </summary>
		internal List<HeroUnit> aUnit = new List<HeroUnit>();
		/// <summary>
		/// HeroIds, which are keys of mUnit, that wait for their summon skill. doSummonSkill drains
		/// them front to back.
		/// </summary>
		public List<int?> aHeroSummon = new List<int?>();
		public List<int?> aHeroDead = new List<int?>();
		public TeamBattle oppTeam;
		/// <summary>
		/// Team-level action list with id -1 for team 1 and -2 otherwise.
		/// </summary>
		internal HeroAction teamAction;
		internal int mana;
		/// <summary>
		/// Block of the last mana change made without bonus. Regeneration in resetState counts from
		/// it.
		/// </summary>
		internal int manaUpdateBlock;

		/// <summary>
		/// Leaves simulate and teamAction null, so TheKing, genKing, checkGenerateReq, resetState
		/// and updateMana need the three-argument constructor.
		/// </summary>
		public TeamBattle() // for data
		{
		}

		public TeamBattle(bool isTeam1, bool isPvP, Simulate battleSimulate)
		{
			this.team1 = isTeam1;
			this.isPvP = isPvP;
			this.simulate = battleSimulate;
			teamAction = new HeroAction(isTeam1 ? -1 : -2);
		}

		virtual public HeroUnit TheKing
		{
			// Gives the king a fresh id from simulate.ranUtil, a HeroAction with that id, the
			// opposing team from simulate and this side's king position, then adds it to aUnit.
			// Setting it twice adds two entries.
			set
			{
				this.theKing = value;
				theKing.Id = simulate.ranUtil.nextHeroId();
				theKing.HeroAction = new HeroAction(value.Id);
				theKing.oppTeam = simulate.getTeam(!team1);
				theKing.pos = team1 ? BattleConfig.leftKingPos.clone() : BattleConfig.rightKingPos.clone();
				aUnit.Add(value);
			}
		}

		virtual public void genKing()
		{
			// Logs a DEPLOY summon that uses the king's current HP as both max and current HP.
			// TheKing must be set first.
			teamAction.addAction(new ggbattle.common.objects.HeroSummonAction(theKing.Id, theKing.HeroId, theKing.getCurrentPoint(PointIndex.HP), theKing.getCurrentPoint(PointIndex.HP), (float) teamAction.id, theKing.pos.clone(), team1, HeroSummonAction.DEPLOY));
		}

		virtual public void getListHeroAction(IList<HeroAction> hAction)
		{
			// The team action comes first, followed by one HeroAction per unit in aUnit order.
			hAction.Add(teamAction);
			for (int i = 0; i < aUnit.Count; i++)
			{
				hAction.Add(aUnit[i].HeroAction);
			}
		}

		virtual public void checkHeroOutputSkill(int blockTime)
		{
			foreach (HeroUnit u in aUnit)
			{
				u.checkHeroOutputSkill(blockTime);
			}
		}

		virtual public void doYourTurn(int blockTime)
		{
			// Countdown skills fire before any unit moves in the block.
			doSkill(ActiveRequire.TYPE_TIME_COUNTDOWN, blockTime);
			foreach (HeroUnit u in aUnit)
			{
				u.move(blockTime);
			}
		}

		virtual public void doSkill(int skillType, int blockTime, params float[] @params)
		{
			foreach (HeroUnit u in aUnit)
			{
				u.doSkill(skillType, blockTime, @params);
			}
		}

		virtual public void doSummonSkill(int blockTime)
		{
			// The loop rechecks Count, so ids appended while a summon skill runs are handled in
			// this same call. Each id must be a key in mUnit, or the lookup throws
			// KeyNotFoundException.
			while (aHeroSummon.Count > 0)
			{
				HeroUnit u = mUnit[aHeroSummon[0]];
				u.doSkill(ActiveRequire.TYPE_SUMMON, blockTime);
				// Remove deletes the first equal entry, which is the one at index 0.
				aHeroSummon.Remove(aHeroSummon[0]);
			}
		}

		/// <summary>
		/// A request goes through two stages. When it is due and still waiting, mana is spent, the
		/// card rotates and a deploy delay starts; if mana no longer covers the cost, the request
		/// is dropped. When it is due again, a clone is put on the field and the request is removed.
		/// </summary>
		virtual public void checkGenerateReq(int blockTime)
		{
			// i advances only when nothing was removed, so the request that shifts into slot i is
			// checked next.
			for (int i = 0; i < genReq.Count;)
			{
				GenerateRequest req = genReq[i];
				if (req.GenerateBlock <= blockTime)
				{ // request deploy
					if (req.Status == GenerateRequest.WAIT_DEPLOY)
					{
						HeroUnit u = mUnit[req.UnitId];
						if (u.getPoint(0) > mana)
						{
							genReq.RemoveAt(i);
							continue;
						}
						updateMana(blockTime, (int)-u.getPoint(0), false);
						// Rotation example: genUnit [A,B,C,D,E,F] with B deployed becomes
						// [A,C,D,E,F,B], and genUnit[4] = F is reported as the next card. genUnit
						// must contain the id and hold at least five entries.
						int index = genUnit.IndexOf(req.UnitId);
						genUnit.RemoveAt(index);
						genUnit.Add(req.UnitId);
						teamAction.addAction(new DeployCardAction(req.UnitId, genUnit[4]));
						// The delay is truncated to whole blocks. For example, point 9 of 7 with
						// blockInSecond 2 gives 3.5, so the request is due at blockTime + 3.
						req.GenerateBlock = blockTime + (int)(u.getPoint(9) / BattleConfig.blockInSecond);
						req.Status = GenerateRequest.DEPLOY;
					}
					else
					{
						// Second stage: the clone gets a new id and the request's position and
						// coordinates, and goes on the field.
						aUnit.Add(mUnit[req.UnitId].shadowClone(simulate.ranUtil.nextHeroId(), req.Position, req.PosX, req.PosY, team1, simulate));
						genReq.RemoveAt(i);
						continue;
					}
				}
				i++;
			}
		}

		//--------- Remove Hero Dead --------------
		virtual public void removeDeadHero(int blockTime)
		{
			// size is tracked by hand. After a removal it is decremented and i stays put, so the
			// unit shifted into slot i is checked next.
			int size = aUnit.Count;
			int i = 0;
			while (i < size)
			{
				HeroUnit u = aUnit[i];
				// A unit with HP at zero or below is removed, and a summon action with add
				// false is recorded.
				if (u.getPoint(PointIndex.HP) <= 0)
				{
					aUnit.RemoveAt(i);
					// Removal record built from the unit's id and side.
					this.teamAction.addAction(new ggbattle.common.objects.HeroSummonAction(u.Id, u.Team1));
					size--;
					continue;
				}
				i++;
			}
		}
		//--------------------------------------------------------
		virtual public void checkBattleEffect(int blockTime)
		{
			foreach (HeroUnit u in aUnit)
			{
				u.checkBattleEffect(false, blockTime);
			}
		}

		virtual public void processDamageAreaEffect(SkillOutput output, SkillEffect effect, int blockTime)
		{
			HeroUnit u = output.FromHero;
			Position p = output.TargetPos;
			// The radius is point 2 of the attacker, not the effect area.
			float damage = output.getEffectValue(effect);
			// Only this team's aUnit is scanned, so call this on the team whose units take the
			// hit. damage is computed once and dealt to each unit in range.
			foreach (HeroUnit target in aUnit)
			{
				if (BattleMath.distance(p, target.pos) <= u.getPoint(2))
				{
					target.beAttack(output.FromHero, output.SkillIndex, damage, effect.Type, effect.BloodSteal, effect.HitPrefab, blockTime);
				}
			}
		}

		virtual public void processSpecialAreaEffect(SkillOutput output, SkillEffect effect, int blockTime)
		{
			// Centred on the target hero with the effect's own radius, so the target itself is
			// affected whenever the radius is zero or more.
			Position p = output.ToHero.pos;
			foreach (HeroUnit u in aUnit)
			{
				if (BattleMath.distance(p, u.pos) <= effect.Area.radius)
				{
					u.beSpecialEffect(output, effect, blockTime, output.Params);
				}
			}
		}

		virtual public void processBuffAreaEffect(SkillOutput output, SkillEffect effect, int blockTime)
		{
			Position p = output.ToHero.pos;
			// value is computed once for all units in range. The buff ends at blockTime +
			// Duration[Level]: at block 100 with a duration of 30 for that level, it ends at 130.
			// Level must be a valid index into Duration.
			float value = output.getEffectValue(effect);
			foreach (HeroUnit u in aUnit)
			{
				if (BattleMath.distance(p, u.pos) <= effect.Area.radius)
				{
					u.beBuff(effect.Type, value, blockTime + effect.Duration[output.Level], true, effect.HitPrefab);
				}
			}
		}

		virtual public void generateKing(long blockTime, int addType)
		{
			// The tower gets 1000 on team 1 and 2000 otherwise, used for both its id arguments,
			// and stands at this side's king position.
			int unitId = team1 ? 1000 : 2000;
			Position p = team1 ? BattleConfig.leftKingPos : BattleConfig.rightKingPos;
			TowerUnit t = new TowerUnit(unitId, 2, unitId, p.x, p.y, team1);
			aUnit.Add(t);
		}

		virtual public bool IsTeam1
		{
			get
			{
				return team1;
			}
		}

		/// <summary>
		/// Changes only the flag. The teamAction id and any king position set earlier keep their
		/// old side.
		/// </summary>
		virtual public bool Team1
		{
			set
			{
				this.team1 = value;
			}
		}

		virtual public void resetState(int blockTime)
		{
			// Clearing first keeps the regeneration action logged below in this block's list.
			teamAction.aAction.Clear();
			// Mana Regenerate
			if (mana < BattleConfig.MAX_MANA && (manaUpdateBlock - blockTime) % BattleConfig.MANA_REGEN_SPEED == 0)
			{
				updateMana(blockTime, 10, false);
			}
			for (int i = 0; i < aUnit.Count; i++)
			{
				aUnit[i].resetState();
			}
		}

		virtual public void updateBattleInfor(int blockTime)
		{
			for (int i = 0; i < aUnit.Count; i++)
			{
				aUnit[i].updateBattleInfor();
			}
		}

		/// <summary>
		/// Returns the live list itself, so a caller's changes act on the team.
		/// </summary>
		virtual public List<HeroUnit> getaUnit()
		{
			return aUnit;
		}

		virtual public List<HeroUnit> Team
		{
			set
			{
				// For a duplicate HeroId the later unit replaces the earlier one in mUnit, but
				// genUnit gets the id twice.
				foreach (HeroUnit u in value)
				{
					mUnit[u.HeroId] = u;
					genUnit.Add(u.HeroId);
				}
			}
		}

		virtual public List<GenerateRequest> GenReq
		{
			set
			{
				// Replaces the queue with the caller's list, which both then share.
				this.genReq = value;
			}
		}
		/// <summary>
		/// A request is only queued if the cost (point 0) is within the current mana. Mana is checked
		/// again and taken later, when the request is due.
		/// </summary>
		virtual public void requestGenUnit(int blockTime, int unitId, float posX, float posY)
		{
			// unitId must be a key in mUnit, or the lookup throws KeyNotFoundException.
			HeroUnit u = mUnit[unitId];
			if (u.getPoint(0) <= mana)
			{
				genReq.Add(new GenerateRequest(blockTime, unitId, u.Level, posX, posY));
			}
		}
		//-----------------------------------------------------
		internal virtual void updateMana(int blockTime, int value, bool bonus)
		{
			// A gain at full mana is ignored and logs nothing. Spending from full always moves
			// manaUpdateBlock, even with bonus. Other changes are clamped to MAX_MANA and keep the
			// old manaUpdateBlock when bonus is true. Example: a gain of 10 when mana is 3 below
			// the maximum ends at the maximum.
			if (value > 0 && mana == BattleConfig.MAX_MANA)
			{
				return;
			}
			if (mana == BattleConfig.MAX_MANA && value < 0)
			{
				mana = mana + value;
				manaUpdateBlock = blockTime;
			}
			else
			{
				mana += value;
				mana = mana >= BattleConfig.MAX_MANA ? BattleConfig.MAX_MANA : mana;
				manaUpdateBlock = bonus ? manaUpdateBlock : blockTime;
			}
			// Logs the resulting mana and update block.
			teamAction.addAction(new UpdateTeamMana(mana, manaUpdateBlock));
		}

		virtual public void updateTarget(int blockTime)
		{
			foreach (HeroUnit u in aUnit)
			{
				// A new target is picked when there is none, when the target has HP at zero
				// or below, or when it is further away than the unit's ATK_RANGE.
				if (u.atkUnit == null || u.atkUnit.getPoint(PointIndex.HP) <= 0 || BattleMath.distance(u.pos, u.atkUnit.pos) > u.getPoint(PointIndex.ATK_RANGE))
				{
					u.updateTarget(blockTime);
				}
			}
		}

	}

}
