namespace AssemblyCSharp
{
	/// <summary>
	/// A level's goal, read from its map's "mission" number. BattleGame compares Clear_King with
	/// the enemy units' ids, so its value is the king building's unit id.
	/// </summary>
	public enum MissionType
	{
		Clear_All = 1,
		Clear_Resource = 2,
		Clear_King = 100
	}
}
