/*
 * A DefaultEffect with its own durationEffect, kept apart from the base duration, plus a speed and
 * an angle.
 */
namespace ggbattle.common.effect
{
	public class ChangePosEffect : DefaultEffect
	{
		private int durationEffect;
		private float speed;
		private float angle;

		/// <summary>
		/// speed is nullable here but unwrapped with Value, so passing null throws
		/// InvalidOperationException.
		/// </summary>
		public ChangePosEffect(string effectName, int skillId, int typeEffect, long start, int duration, int durationEffect, float? speed, float angle) : base(effectName, skillId, typeEffect, start, duration)
		{
			this.angle = angle;
			this.durationEffect = durationEffect;
			this.speed = speed.Value;
		}

		public virtual int DurationEffect
		{
			get
			{
				return durationEffect;
			}
			set
			{
				this.durationEffect = value;
			}
		}

		public virtual float Speed
		{
			get
			{
				return speed;
			}
			set
			{
				this.speed = value;
			}
		}

		public virtual float Angle
		{
			get
			{
				return angle;
			}
			set
			{
				this.angle = value;
			}
		}

	}
}
