/*
 * Builds the hero table from two JSON text assets: every skill is parsed first into a local
 * dictionary by id, then each hero resolves its skill id list against it. Only the heroes are
 * kept, in a static dictionary that getHeroEntity reads, so loadResource must run before any
 * lookup.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using ggbattle.common.skills;
using weldarel.domain;

namespace weldarel.database
{
	/// <summary>
	/// The lane battle's heroes and their skills, read from Resources/Database/Hero and
	/// Database/Skill.
	/// </summary>
	public class Resource
	{
		/// <summary>
		/// Lives for the whole process; a lookup before loading, or with an unknown id, throws
		/// KeyNotFoundException.
		/// </summary>
		private static Dictionary<int, HeroEntity> dictHero = new Dictionary<int, HeroEntity>();

		public static void loadResource()
		{
			Dictionary<int, Skills> dictSkill = new Dictionary<int, Skills>();
			foreach (JSONNode e in load("Database/Skill").AsArray)
			{
				Skills s = new Skills();
				s.Id = e["id"].AsInt;
				s.AnimationIndex = e["animationIndex"].AsInt;
				s.AddPrefab = e["addPrefab"].AsInt;
				s.Range = e["range"].AsFloat;
				// The target array needs at least two entries and time at least three, or indexing
				// throws.
				int[] target = ints(e["target"]);
				s.Target = new SkillTarget(target[0], target[1]);
				int[] time = ints(e["time"]);
				s.Time = new TimeAnimation(time[0], time[1], time[2]);
				JSONNode a = e["activeRequire"];
				s.ActiveRequire = new ActiveRequire(a["type"].AsInt, a["value1"].AsFloat, a["value2"].AsFloat, floats(a["point"]));
				s.PointRequire = new List<PointRequire>();
				foreach (JSONNode f in e["effects"].AsArray)
				{
					SkillEffect effect = new SkillEffect();
					effect.EffectId = f["effectId"].AsInt;
					effect.Index = ints(f["index"]);
					effect.Type = f["type"].AsInt;
					effect.Point = floats(f["point"]);
					effect.BloodSteal = floats(f["bloodSteal"]);
					effect.areaEffect(floats(f["area"]));
					effect.Duration = ints(f["duration"]);
					effect.HitPrefab = f["hitPrefab"].AsInt;
					s.getaEffect().Add(effect);
				}
				// A repeated skill id keeps the last entry.
				dictSkill[s.Id] = s;
			}
			// Cleared so that a second load drops heroes no longer in the data.
			dictHero.Clear();
			foreach (JSONNode e in load("Database/Hero").AsArray)
			{
				HeroEntity hero = new HeroEntity();
				hero.id = e["id"].AsInt;
				hero.point = floats(e["point"]);
				foreach (int skillId in ints(e["skills"]))
				{
					// Heroes that list the same skill id share one Skills object; an id missing
					// from the skill data throws.
					hero.skills.Add(dictSkill[skillId]);
				}
				dictHero[hero.id] = hero;
			}
		}

		public static HeroEntity getHeroEntity(int heroId)
		{
			return dictHero[heroId];
		}

		internal static JSONNode load(string path)
		{
			// Resources.Load returns null for a missing asset, which then fails here on .text.
			return JSON.Parse(Resources.Load<TextAsset>(path).text);
		}

		private static int[] ints(JSONNode n)
		{
			JSONArray a = n.AsArray;
			int[] v = new int[a.Count];
			for (int i = 0; i < a.Count; i++)
			{
				v[i] = a[i].AsInt;
			}
			return v;
		}

		private static float[] floats(JSONNode n)
		{
			JSONArray a = n.AsArray;
			float[] v = new float[a.Count];
			for (int i = 0; i < a.Count; i++)
			{
				v[i] = a[i].AsFloat;
			}
			return v;
		}
	}
}
