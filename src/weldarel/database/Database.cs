using System.Collections.Generic;
using System.Text.Json;

namespace weldarel.database
{
	/// <summary>
	/// The skill prefab names by effect id (Resources/Database/SkillPrefab); the scene loads them
	/// from Prefabs/BattleScene/Skill/.
	/// </summary>
	public class Database
	{
		public static Dictionary<int, string> dictPrefabID;

		public static void loadDB()
		{
			dictPrefabID = Resource.load("Database/SkillPrefab").Deserialize<Dictionary<int, string>>();
		}
	}
}
