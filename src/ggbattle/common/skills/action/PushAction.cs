/*
 * Holds a push action's settings: effect duration, aura code, radius and speed, all stored exactly
 * as the constructor receives them.
 */
namespace ggbattle.common.skills.action
{
	public class PushAction : DefaultAction
	{
		private int durationEffect;
		private int aura;
		private float radius;
		/// <summary>
		/// This speed belongs to the action alone and is separate from the speed kept by
		/// HeroSkillBattle.
		/// </summary>
		private float speed;
		
		public PushAction(int actionId, int durationEffect, int aura, float radius, float speed) : base(actionId)
		{
			this.durationEffect = durationEffect;
			this.aura = aura;
			this.radius = radius;
			this.speed = speed;
		}
		
		public virtual int DurationEffect {
			get {
				return durationEffect;
			}
			set {
				this.durationEffect = value;
			}
		}
		
		public virtual int Aura {
			get {
				return aura;
			}
			set {
				this.aura = value;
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
		
		public virtual float Speed {
			get {
				return speed;
			}
			set {
				this.speed = value;
			}
		}
	}
	
}
