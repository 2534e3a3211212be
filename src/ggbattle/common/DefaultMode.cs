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
		/// field, landing skills (the fallen's death skills too; the heroes they bring join their
		/// side), stack and passive skills, countdown skills and moves, effects running out; the
		/// dead are removed (and kept as the fallen) after the actions are collected, so their last
		/// hits are still replayed.
		/// </summary>
		virtual public IList<HeroAction> nextBattleState()
		{
			blockTime++;
			TeamBattle[] teams = {team1, team2};
			foreach (TeamBattle t in teams) t.resetState(blockTime);
			if (blockTime == 1)
			{
				team1.genKing();
				team2.genKing();
			}
			opponentTurn();
			foreach (TeamBattle t in teams) t.checkGenerateReq(blockTime);
			foreach (TeamBattle t in teams) t.updateBattleInfor(blockTime);
			foreach (TeamBattle t in teams) t.updateTarget(blockTime);
			foreach (TeamBattle t in teams) t.doSummonSkill(blockTime);
			foreach (TeamBattle t in teams) t.checkHeroOutputSkill(blockTime);
			foreach (HeroUnit u in aDead.ToArray()) u.checkHeroOutputSkill(blockTime);
			foreach (HeroUnit u in aSummon)
			{
				getTeam(u.Team1).getaUnit().Add(u);
				u.doSkill(ActiveRequire.TYPE_SUMMON, blockTime);
			}
			aSummon.Clear();
			foreach (TeamBattle t in teams) t.doSkill(ActiveRequire.TYPE_STACK_SKILL, blockTime);
			foreach (TeamBattle t in teams) t.doSkill(ActiveRequire.TYPE_PASSIVE, blockTime);
			foreach (TeamBattle t in teams) t.doYourTurn(blockTime);
			foreach (TeamBattle t in teams) t.checkBattleEffect(blockTime);
			List<HeroAction> actions = new List<HeroAction>();
			team1.getListHeroAction(actions);
			team2.getListHeroAction(actions);
			foreach (TeamBattle t in teams) aDead.AddRange(t.getaUnit().FindAll(u => u.getPoint(PointIndex.HP) <= 0));
			foreach (TeamBattle t in teams) t.removeDeadHero(blockTime);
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
