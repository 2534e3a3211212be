using System.Collections.Generic;

namespace ggbattle.common
{
	using ActiveRequire = ggbattle.common.skills.ActiveRequire;
	using HeroAction = ggbattle.common.objects.HeroAction;
	using HeroUnit = ggbattle.common.units.HeroUnit;
	using TowerUnit = ggbattle.common.units.TowerUnit;
	using Resource = weldarel.database.Resource;

	/// <summary>
	/// A lane battle between the player (team 1) and the opposing side (team 2). Each call of
	/// nextBattleState runs one block and returns every action recorded in it. The battle ends
	/// when a king falls or at blockEnd (180 seconds).
	/// </summary>
	public class DefaultMode : Simulate
	{
		public int blockEnd = (int)(180 / BattleConfig.blockInSecond);

		public DefaultMode()
		{
			team1 = new TeamBattle(true, false, this);
			team2 = new TeamBattle(false, false, this);
			team1.oppTeam = team2;
			team2.oppTeam = team1;
		}

		/// <summary>
		/// Each deck lists hero ids at level 1, five or more; hero 1 is the king of both sides.
		/// </summary>
		public DefaultMode(List<int?> deck1, List<int?> deck2) : this()
		{
			setDeck(team1, deck1);
			setDeck(team2, deck2);
		}

		private void setDeck(TeamBattle team, List<int?> deck)
		{
			List<HeroUnit> heroes = new List<HeroUnit>();
			foreach (int? heroId in deck)
			{
				heroes.Add(new HeroUnit(Resource.getHeroEntity(heroId.Value), 1));
			}
			team.Team = heroes;
			team.TheKing = new TowerUnit(0, 1, 1, 0, 0, team.IsTeam1);
		}

		virtual public void requestGenUnit(bool team1, int unitId, float x, float y)
		{
			getTeam(team1).requestGenUnit(blockTime, unitId, x, y);
		}

		/// <summary>
		/// Runs the next block: mana, deploys, targets, the summon skills of the heroes put on the
		/// field, landing skills (the heroes they bring join their side), countdown skills and moves,
		/// effects running out; the dead are removed (and kept as the fallen) after the actions are
		/// collected, so their last hits are still replayed.
		/// </summary>
		virtual public IList<HeroAction> nextBattleState()
		{
			blockTime++;
			TeamBattle[] teams = {team1, team2};
			team1.resetState(blockTime);
			team2.resetState(blockTime);
			if (blockTime == 1)
			{
				team1.genKing();
				team2.genKing();
			}
			opponentTurn();
			team1.checkGenerateReq(blockTime);
			team2.checkGenerateReq(blockTime);
			team1.updateBattleInfor(blockTime);
			team2.updateBattleInfor(blockTime);
			team1.updateTarget(blockTime);
			team2.updateTarget(blockTime);
			team1.doSummonSkill(blockTime);
			team2.doSummonSkill(blockTime);
			team1.checkHeroOutputSkill(blockTime);
			team2.checkHeroOutputSkill(blockTime);
			foreach (HeroUnit u in aSummon)
			{
				getTeam(u.Team1).getaUnit().Add(u);
				u.doSkill(ActiveRequire.TYPE_SUMMON, blockTime);
			}
			aSummon.Clear();
			team1.doYourTurn(blockTime);
			team2.doYourTurn(blockTime);
			team1.checkBattleEffect(blockTime);
			team2.checkBattleEffect(blockTime);
			List<HeroAction> actions = new List<HeroAction>();
			team1.getListHeroAction(actions);
			team2.getListHeroAction(actions);
			foreach (TeamBattle t in teams)
			{
				foreach (HeroUnit u in t.getaUnit())
				{
					if (u.getPoint(PointIndex.HP) <= 0)
					{
						aDead.Add(u);
					}
				}
				t.removeDeadHero(blockTime);
			}
			if (validate() != 0)
			{
				blockEnd = blockTime;
			}
			return actions;
		}

		/// <summary>
		/// The opposing side plays its first card as soon as its mana allows, heroes with an even
		/// id on the top lane and the others on the bottom lane.
		/// </summary>
		private void opponentTurn()
		{
			if (team2.genReq.Count == 0)
			{
				int unitId = team2.genUnit[0].Value;
				team2.requestGenUnit(blockTime, unitId, 3.6f, unitId % 2 == 0 ? 0.69f : -1.19f);
			}
		}

		/// <summary>
		/// The winning side: 1 or 2 once the other king has fallen, 0 while both stand.
		/// </summary>
		virtual public int validate()
		{
			if (team1.theKing.getPoint(PointIndex.HP) <= 0)
			{
				return 2;
			}
			return team2.theKing.getPoint(PointIndex.HP) <= 0 ? 1 : 0;
		}

		virtual public bool endbattle()
		{
			return blockTime >= blockEnd;
		}
	}
}
