/*
 * Logs a unit moving to pos. ToString reads pos.x and pos.y, so pos must not be null.
 */
namespace ggbattle.common.objects
{
	public class MoveAction : AAction
	{
		public Position pos;

		public MoveAction(Position pos)
		{
			this.actionId = AAction.MOVE;
			this.pos = pos;
		}
		public override string ToString()
		{
			return "move: x=" + pos.x + ", y=" + pos.y;
		}
	}
}
