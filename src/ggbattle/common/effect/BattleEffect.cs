/*
 * A record of a placed effect: id, name, start, duration, centre coordinates, radius, skill id and
 * direction. The constructor sets every field once, and each is exposed through a read-write
 * property.
 */
namespace ggbattle.common.effect
{
	public class BattleEffect
	{
		private int effectId;
		private string effectName;
		private long start;
		private int duration;
		private float posX;
		private float radius;
		private float posY;
		/// <summary>
		/// skillId and direction are internal, so code in the same assembly can also change them
		/// without the properties.
		/// </summary>
		internal int skillId;
		internal int direction;

		/// <summary>
		/// The parameters run posX, posY, radius, while the fields are declared posX, radius, posY,
		/// so callers must pass posY before radius. start is a long, while duration is an int.
		/// </summary>
		public BattleEffect(int effectId, int skillId, int direction, string effectName, long start, int duration, float posX, float posY, float radius)
		{
			this.effectId = effectId;
			this.effectName = effectName;
			this.start = start;
			this.duration = duration;
			this.posX = posX;
			this.posY = posY;
			this.radius = radius;
			this.skillId = skillId;
			this.direction = direction;
		}

		public virtual int EffectId
		{
			get
			{
				return effectId;
			}
			set
			{
				this.effectId = value;
			}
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

		public virtual float PosX
		{
			get
			{
				return posX;
			}
			set
			{
				this.posX = value;
			}
		}

		public virtual float Radius
		{
			get
			{
				return radius;
			}
			set
			{
				this.radius = value;
			}
		}

		public virtual float PosY
		{
			get
			{
				return posY;
			}
			set
			{
				this.posY = value;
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

		public virtual int Direction
		{
			get
			{
				return direction;
			}
			set
			{
				this.direction = value;
			}
		}
	}
}
