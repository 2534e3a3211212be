/*
 * A DefaultEffect that also carries a point index and an amount for it. The constructor stores
 * both unchanged, after the base constructor sets the common fields.
 */
namespace ggbattle.common.effect
{
	public class ChangeIndexEffect : DefaultEffect
	{
		private int index;
		private float point;

		public ChangeIndexEffect(string effectName, int skillId, int typeEffect, long start, int duration, int index, float point) : base(effectName, skillId, typeEffect, start, duration)
		{
			this.index = index;
			this.point = point;
		}

		public virtual int Index
		{
			get
			{
				return index;
			}
			set
			{
				this.index = value;
			}
		}

		public virtual float Point
		{
			get
			{
				return point;
			}
			set
			{
				this.point = value;
			}
		}
	}
}
