/*
 * Base for every action settings class; it holds only the integer action code.
 */
namespace ggbattle.common.skills.action
{
	public class DefaultAction
	{
		
		/// <summary>
		/// Leaves actionId at 0, the Non_Action code.
		/// </summary>
		public DefaultAction()
		{
		}
		
		public DefaultAction(int actionId)
		{
			this.actionId = actionId;
		}
		
		public const int Non_Action = 0;
		public const int Attack = 1;
		/// <summary>
		/// AURA and TYPE_PERCENT_ME are also 1, the same as Attack, so a code only has meaning
		/// within its own field.
		/// </summary>
		public const int AtkByPercent = 2,Suicide = 3,SuicideByPercent = 4,Reduce = 5,ReduceByPercent = 6,Buff = 7,BuffByPercent = 8,Invisible = 9,Summon = 10,Push = 11,Pull = 12,Blink = 13,BlackKingBar = 14,Stun = 15,AURA = 1,TYPE_PERCENT_ME = 1,TYPE_PERCENT_TARGET = 2;
		
		private int actionId;
		
		public virtual int ActionId {
			get {
				return actionId;
			}
			set {
				this.actionId = value;
			}
		}
	}
}
