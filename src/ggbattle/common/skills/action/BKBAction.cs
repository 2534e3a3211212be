/*
 * Holds an action code and a nullable duration table; the constructor keeps the given array by
 * reference.
 */
namespace ggbattle.common.skills.action
{
	public class BKBAction : DefaultAction
	{
		
		internal int?[] duration;
		
		public BKBAction(int actionId, int?[] duration) : base(actionId)
		{
			this.duration = duration;
		}
		
		public virtual int?[] Duration {
			get {
				return duration;
			}
			set {
				this.duration = value;
			}
		}
	}
}
