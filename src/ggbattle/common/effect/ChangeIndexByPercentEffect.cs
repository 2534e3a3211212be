/*
 * A DefaultEffect that also carries a point index and a base value, both stored as given. The @
 * prefix lets the C# keyword base serve as a field and parameter name.
 */
namespace ggbattle.common.effect
{
	public class ChangeIndexByPercentEffect : DefaultEffect
	{
		private int index;
		private float @base;

		public ChangeIndexByPercentEffect(string effectName, int skillId, int typeEffect, long start, int duration, int index, float @base) : base(effectName, skillId, typeEffect, start, duration)
		{
			this.index = index;
			this.@base = @base;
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

		public virtual float Base
		{
			get
			{
				return @base;
			}
			set
			{
				this.@base = value;
			}
		}
	}
}
