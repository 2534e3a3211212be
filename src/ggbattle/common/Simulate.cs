namespace ggbattle.common
{
	using RanUtil = ggbattle.dependence.RanUtil;

	/// <summary>
	/// The two teams of a battle, its id source and its block clock.
	/// </summary>
	public class Simulate
	{
		public RanUtil ranUtil = new RanUtil();
		protected internal TeamBattle team1;
		protected internal TeamBattle team2;
		public int blockTime;

		virtual public TeamBattle getTeam(bool isTeam1)
		{
			return isTeam1 ? team1 : team2;
		}
	}
}
