/*
 * A record of an effect travelling between heroes, held in public fields: the source and effect
 * ids, a target, a block window, target coordinates and a per-frame duration.
 */
namespace ggbattle.common.effect
{
	public class RangeEffect
	{
		public int idHero;
		public int heroId;
		public int idHeroEffect;
		public int target;
		public long blockStart;
		public long blockEnd;
		public float duration; // thoi gian tung frame
		public float targetX;
		public float targetY;
		public float posX;
		public float posY;

		/// <summary>
		/// duration comes after the target coordinates and before target. posX and posY are not set
		/// here and stay 0.
		/// </summary>
		public RangeEffect(int idHero, int heroId, int idHeroEffect, long blockStart, long blockEnd, float targetX, float targetY, float duration, int target)
		{
			this.idHero = idHero;
			this.heroId = heroId;
			this.idHeroEffect = idHeroEffect;
			this.blockStart = blockStart;
			this.blockEnd = blockEnd;
			this.targetX = targetX;
			this.targetY = targetY;
			this.duration = duration;
			this.target = target;
		}
	}

}
