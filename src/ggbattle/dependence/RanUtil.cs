namespace ggbattle.dependence
{
	/// <summary>
	/// Id source of one battle: every unit put on the field gets the next instance id, so ids are
	/// unique and the same for every replay of the battle.
	/// </summary>
	public class RanUtil
	{
		private int lastHeroId;

		virtual public int nextHeroId()
		{
			return ++lastHeroId;
		}
	}
}
