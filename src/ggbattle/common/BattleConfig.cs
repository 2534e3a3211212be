namespace ggbattle.common
{
	/// <summary>
	/// Fixed rules of the lane battle. Times are counted in blocks; one block is blockInSecond
	/// seconds, and the client replays one block per frame.
	/// </summary>
	public class BattleConfig
	{
		public static readonly Position leftKingPos = new Position(-4.6f, -0.25f);
		public static readonly Position rightKingPos = new Position(4.6f, -0.25f);
		public const float blockInSecond = 0.02f;
		public const int MAX_MANA = 100;
		// Blocks between two regenerations of 10 mana.
		public const int MANA_REGEN_SPEED = 50;
		// Last-use block of an unused skill, so every skill is ready at the start.
		public const int MinLastSkills = -10000;
		// Distance a projectile covers in one block.
		public const float RANGE_SPEED = 0.2f;
	}
}
