using System.Collections.Generic;

namespace ggbattle.common
{
	using HeroUnit = ggbattle.common.units.HeroUnit;
	using RanUtil = ggbattle.dependence.RanUtil;

	/// <summary>
	/// The two teams of a battle, its id source, its block clock, the fallen heroes (until revived)
	/// and the heroes that skills brought in the block, waiting to join their side.
	/// </summary>
	public class Simulate
	{
		public RanUtil ranUtil = new RanUtil();
		protected internal TeamBattle team1;
		protected internal TeamBattle team2;
		public int blockTime;
		internal List<HeroUnit> aDead = new List<HeroUnit>();
		internal List<HeroUnit> aSummon = new List<HeroUnit>();

		virtual public TeamBattle getTeam(bool isTeam1)
		{
			return isTeam1 ? team1 : team2;
		}
	}
}
