/*
 * Named indexes into a hero's float point array, with a display name for each slot.
 */
namespace ggbattle.common
{
	/// <summary>
	/// Positions in a hero's point array.
	/// </summary>
	public class PointIndex
	{
		public const int HP = 1;
		public const int ATK_SPEED = 4;
		public const int ARMOR = 5;
		public const int VISION = 6;
		public const int ATK_RANGE = 7;
		public const int MOVE_SPEED = 8;

		/// <summary>
		/// Entry i names slot i, so HP = 1 gives "HP".
		/// </summary>
		public static readonly string[] POINT_NAME = {"MANA", "HP", "ATK_AREA", "ATK", "ATK_SPEED", "ARMOR", "VISION", "ATK_RANGE", "MOVE_SPEED", "DEPLOY_DELAY"};
	}
}
