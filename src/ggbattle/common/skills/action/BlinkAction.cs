/*
 * Holds an action code and a nullable distance table, storing the given array by reference without
 * checks.
 */
namespace ggbattle.common.skills.action
{
	public class BlinkAction : DefaultAction
	{
		
		private float?[] distance;
		
		public BlinkAction(int actionId, float?[] distance) : base(actionId)
		{
			this.distance = distance;
		}
		
		public virtual float?[] Distance {
			get {
				return distance;
			}
			set {
				this.distance = value;
			}
		}
	}
}
