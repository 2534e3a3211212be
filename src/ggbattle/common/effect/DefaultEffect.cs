/*
 * Base for named skill effects. It holds the effect name, skill id, a type code, a start and a
 * duration, and the constants list the type codes. The subclasses shown pass their extra values
 * through their own constructors and let this one fill the common fields.
 */
namespace ggbattle.common.effect
{
	public class DefaultEffect
	{

		public const int TYPE_DAMAGE = 1;

		public const int TYPE_DECREASE = 3;
		public const int TYPE_DECREASE_BY_PERCENT = 4;

		public const int TYPE_BUFF = 5;
		public const int TYPE_BUFF_BY_PERCENT = 6;

		public const int TYPE_INVISIBLE = 7;

		public const int TYPE_CHANGE_POS = 8;

		public const int TYPE_BKB = 9;
		public const int TYPE_STUN = 10;

		private string effectName;
		private int skillId;
		private int typeEffect;
		private long start;
		private int duration;

		/// <summary>
		/// typeEffect is stored without being checked against the constants. duration is unwrapped
		/// with Value, so null throws InvalidOperationException. The subclasses shown pass an int,
		/// which always has a value.
		/// </summary>
		public DefaultEffect(string effectName, int skillId, int typeEffect, long start, int? duration)
		{
			this.effectName = effectName;
			this.skillId = skillId;
			this.typeEffect = typeEffect;
			this.start = start;
			this.duration = duration.Value;
		}

		public virtual string EffectName
		{
			get
			{
				return effectName;
			}
			set
			{
				this.effectName = value;
			}
		}

		public virtual int TypeEffect
		{
			get
			{
				return typeEffect;
			}
			set
			{
				this.typeEffect = value;
			}
		}

		public virtual long Start
		{
			get
			{
				return start;
			}
			set
			{
				this.start = value;
			}
		}

		public virtual int Duration
		{
			get
			{
				return duration;
			}
			set
			{
				this.duration = value;
			}
		}

		public virtual int SkillId
		{
			get
			{
				return skillId;
			}
			set
			{
				this.skillId = value;
			}
		}


	}
}
