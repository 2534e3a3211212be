using System.Collections.Generic;
using SimpleJSON;

namespace weldarel.database
{
	/// <summary>
	/// The skill prefab names (Resources/Database/SkillPrefab) by the effect ids the skills add
	/// (Database/Skill's addPrefab); the scene loads them from Prefabs/BattleScene/Skill/.
	/// </summary>
	public class Database
	{
		public static Dictionary<int, string> dictPrefabID;

		public static void loadDB()
		{
			dictPrefabID = new Dictionary<int, string>();
			JSONNode names = Resource.load("Database/SkillPrefab");
			foreach (JSONNode skill in Resource.load("Database/Skill").AsArray)
			{
				int id = skill["addPrefab"].AsInt;
				if (id != 0)
				{
					dictPrefabID[id] = names[id.ToString()].Value;
				}
			}
		}
	}
}
