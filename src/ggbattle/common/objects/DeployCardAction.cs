/*
 * Logs a played card. unitId is the deployed card, and nextUnitId is nullable because TeamBattle
 * passes an int? entry taken from genUnit.
 */
namespace ggbattle.common.objects
{
	public class DeployCardAction : AAction
	{
		internal int unitId; // Hero deploy
		internal int? nextUnitId; // Hero next

		public DeployCardAction(int unitId, int? nextUnitId)
		{
			this.actionId = AAction.DEPLOY_CARD;
			this.unitId = unitId;
			this.nextUnitId = nextUnitId;
		}
		public override string ToString()
		{
			return "DeployCard id=" + unitId + ", nextId=" + nextUnitId;
		}
	}
}
