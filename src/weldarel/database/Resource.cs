using System.Collections.Generic;
using System.Text.Json;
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
		private static Dictionary<int, HeroEntity> dictHero = new Dictionary<int, HeroEntity>();

		public static void loadResource()
		{
			Dictionary<int, Skills> dictSkill = new Dictionary<int, Skills>();
			foreach (JsonElement e in load("Database/Skill"))
			{
				Skills s = new Skills();
				s.Id = e.GetProperty("id").GetInt32();
				s.Name = e.GetProperty("name").GetString();
				s.AnimationIndex = e.GetProperty("animationIndex").GetInt32();
				s.AddPrefab = e.GetProperty("addPrefab").GetInt32();
				s.Range = e.GetProperty("range").GetSingle();
				int[] target = ints(e.GetProperty("target"));
				s.Target = new SkillTarget(target[0], target[1]);
				int[] time = ints(e.GetProperty("time"));
				s.Time = new TimeAnimation(time[0], time[1], time[2]);
				JsonElement a = e.GetProperty("activeRequire");
				s.ActiveRequire = new ActiveRequire(a.GetProperty("type").GetInt32(), a.GetProperty("value1").GetSingle(), a.GetProperty("value2").GetSingle(), floats(a.GetProperty("point")));
				s.PointRequire = new List<PointRequire>();
				foreach (JsonElement f in e.GetProperty("effects").EnumerateArray())
				{
					SkillEffect effect = new SkillEffect();
					effect.EffectId = f.GetProperty("effectId").GetInt32();
					effect.Index = ints(f.GetProperty("index"));
					effect.Type = f.GetProperty("type").GetInt32();
					effect.Point = floats(f.GetProperty("point"));
					effect.BloodSteal = floats(f.GetProperty("bloodSteal"));
					effect.areaEffect(floats(f.GetProperty("area")));
					effect.Duration = ints(f.GetProperty("duration"));
					effect.HitPrefab = f.GetProperty("hitPrefab").GetInt32();
					s.getaEffect().Add(effect);
				}
				dictSkill[s.Id] = s;
			}
			dictHero.Clear();
			foreach (JsonElement e in load("Database/Hero"))
			{
				HeroEntity hero = new HeroEntity();
				hero.id = e.GetProperty("id").GetInt32();
				hero.name = e.GetProperty("name").GetString();
				hero.point = floats(e.GetProperty("point"));
				foreach (int skillId in ints(e.GetProperty("skills")))
				{
					hero.skills.Add(dictSkill[skillId]);
				}
				dictHero[hero.id] = hero;
			}
		}

		public static HeroEntity getHeroEntity(int heroId)
		{
			return dictHero[heroId];
		}

		private static JsonElement.ArrayEnumerator load(string path)
		{
			return JsonDocument.Parse(Resources.Load<TextAsset>(path).text).RootElement.EnumerateArray();
		}

		private static int[] ints(JsonElement e)
		{
			int[] r = new int[e.GetArrayLength()];
			for (int i = 0; i < r.Length; i++) r[i] = e[i].GetInt32();
			return r;
		}

		private static float[] floats(JsonElement e)
		{
			float[] r = new float[e.GetArrayLength()];
			for (int i = 0; i < r.Length; i++) r[i] = e[i].GetSingle();
			return r;
		}
	}
}
