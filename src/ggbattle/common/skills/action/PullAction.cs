/*
 * Holds a pull action's settings: effect duration, aura as an integer, radius and the new
 * distance, each stored unchanged.
 */
namespace ggbattle.common.skills.action
{
	public class PullAction : DefaultAction
	{
		private int durationEffect;
		/// <summary>
		/// An int here, as in PushAction, while the other action classes with an aura hold a bool.
		/// </summary>
		private int aura;
		private float radius;
		private float newDistance;
		
		public PullAction(int actionId, int durationEffect, int aura, float radius, float newDistance) : base(actionId)
		{
			this.durationEffect = durationEffect;
			this.aura = aura;
			this.radius = radius;
			this.newDistance = newDistance;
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
		
		public virtual float NewDistance {
			get {
				return newDistance;
			}
			set {
				this.newDistance = value;
			}
		}
	}
	
}
