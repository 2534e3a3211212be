/*
 * Holds the settings of a flat attack action: amounts, two durations, damage type, radius, aura
 * flag and blood steal. Each is stored as given, and DefaultAction keeps the action code.
 */
namespace ggbattle.common.skills.action
{
	public class AttackAction:DefaultAction
	{

		/// <summary>
		/// The array is kept by reference, so changes to the caller's array show here.
		/// </summary>
		private float[] point;
		private int duration;
		private int sDuration;
		private int typeDamage;
		private float radius;
		private bool aura;
		/// <summary>
		/// Blood steal is a single value here, unlike the per-level array in SkillEffect.
		/// </summary>
		private float bloodSteal;
		
		public AttackAction(int actionId, float[] point, int duration, int sDuration, int typeDamage, float radius, bool aura, float bloodSteal) : base(actionId)
		{
			this.point = point;
			this.duration = duration;
			this.sDuration = sDuration;
			this.typeDamage = typeDamage;
			this.radius = radius;
			this.aura = aura;
			this.bloodSteal =  bloodSteal;
		}
		
		public virtual float[] Point {
			get {
				return point;
			}
			set {
				this.point = value;
			}
		}

		public virtual int Duration {
			get {
				return duration;
			}
			set {
				this.duration = value;
			}
		}

		/// <summary>
		/// sDuration uses methods rather than a property, as in the other action classes.
		/// </summary>
		public virtual int getsDuration() {
			return sDuration;
		}

		public virtual void setsDuration(int sDuration) {
			this.sDuration = sDuration;
		}
		
		public virtual int TypeDamage {
			get {
				return typeDamage;
			}
			set {
				this.typeDamage = value;
			}
		}

		public virtual float Radius {
			get {
				return radius;
			}
			set {
				this.radius = value;
			}
		}
		
		public virtual bool Aura {
			get {
				return aura;
			}
			set {
				this.aura = value;
			}
		}
		
		public virtual float BloodSteal {
			get {
				return bloodSteal;
			}
			set {
				this.bloodSteal = value;
			}
		}
	}
}
