using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace weldarel.database
{
	/// <summary>
	/// The skill prefab names by effect id (Resources/Database/SkillPrefab); the scene loads them
	/// from Prefabs/BattleScene/Skill/.
	/// </summary>
	public class Database
	{
		public static Dictionary<int, string> dictPrefabID = new Dictionary<int, string>();

		public static void loadDB()
		{
			dictPrefabID.Clear();
			foreach (JsonProperty p in JsonDocument.Parse(Resources.Load<TextAsset>("Database/SkillPrefab").text).RootElement.EnumerateObject())
			{
				dictPrefabID[int.Parse(p.Name)] = p.Value.GetString();
			}
		}
	}
}
