/*
 * A timed change to one unit point, tagged EFFECT_POINT. pointIndex picks the point and point
 * holds the amount until endBlock.
 */
namespace ggbattle.common.battleeffect
{
	public class BuffEffect : AEffect
	{
		internal int pointIndex;

		/// <summary>
		/// startBlock is not set here, so it stays 0 unless assigned.
		/// </summary>
		public BuffEffect(int pointIndex, float point, int hitPrefab, int endBlock)
		{
			this.effectId = skills.SkillEffect.EFFECT_POINT;
			this.point = point;
			this.pointIndex = pointIndex;
			this.endBlock = endBlock;
			this.hitPrefab = hitPrefab;
		}

		public virtual float getPoint()
		{
			return this.point;
		}

		/// <summary>
		/// Takes an int, so values with a fraction cannot be set through this method.
		/// </summary>
		public virtual void setPoint(int point)
		{
			this.point = point;
		}

		public virtual int PointIndex
		{
			get
			{
				return this.pointIndex;
			}
			set
			{
				this.pointIndex = value;
			}
		}
	}
}
