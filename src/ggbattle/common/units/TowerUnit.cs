namespace ggbattle.common.units
{
	using HeroAction = ggbattle.common.objects.HeroAction;
	using Resource = weldarel.database.Resource;

	/// <summary>
	/// The king building: a hero that stands at (x, y) and only shoots what comes in range.
	/// </summary>
	public class TowerUnit : HeroUnit
	{
		public TowerUnit(int id, int level, int heroId, float x, float y, bool team1) : base(Resource.getHeroEntity(heroId), level)
		{
			this.id = id;
			this.heroAction = new HeroAction(id);
			this.pos = new Position(x, y);
			this.team1 = team1;
		}

		public override void move(int blockTime)
		{
			if (targetInRange())
			{
				base.move(blockTime);
			}
		}
	}
}
