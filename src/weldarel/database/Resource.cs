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
			foreach (JsonElement e in load("Database/Skill").EnumerateArray())
			{
				Skills s = new Skills();
				s.Id = e.GetProperty("id").GetInt32();
				s.AnimationIndex = e.GetProperty("animationIndex").GetInt32();
				s.AddPrefab = e.GetProperty("addPrefab").GetInt32();
				s.Range = e.GetProperty("range").GetSingle();
				int[] target = get<int>(e, "target");
				s.Target = new SkillTarget(target[0], target[1]);
				int[] time = get<int>(e, "time");
				s.Time = new TimeAnimation(time[0], time[1], time[2]);
				JsonElement a = e.GetProperty("activeRequire");
				s.ActiveRequire = new ActiveRequire(a.GetProperty("type").GetInt32(), a.GetProperty("value1").GetSingle(), a.GetProperty("value2").GetSingle(), get<float>(a, "point"));
				s.PointRequire = new List<PointRequire>();
				foreach (JsonElement f in e.GetProperty("effects").EnumerateArray())
				{
					SkillEffect effect = new SkillEffect();
					effect.EffectId = f.GetProperty("effectId").GetInt32();
					effect.Index = get<int>(f, "index");
					effect.Type = f.GetProperty("type").GetInt32();
					effect.Point = get<float>(f, "point");
					effect.BloodSteal = get<float>(f, "bloodSteal");
					effect.areaEffect(get<float>(f, "area"));
					effect.Duration = get<int>(f, "duration");
					effect.HitPrefab = f.GetProperty("hitPrefab").GetInt32();
					s.getaEffect().Add(effect);
				}
				dictSkill[s.Id] = s;
			}
			dictHero.Clear();
			foreach (JsonElement e in load("Database/Hero").EnumerateArray())
			{
				HeroEntity hero = new HeroEntity();
				hero.id = e.GetProperty("id").GetInt32();
				hero.point = get<float>(e, "point");
				foreach (int skillId in get<int>(e, "skills"))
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

		internal static JsonElement load(string path)
		{
			return JsonDocument.Parse(Resources.Load<TextAsset>(path).text).RootElement;
		}

		private static T[] get<T>(JsonElement e, string name)
		{
			return e.GetProperty(name).Deserialize<T[]>();
		}
	}
}
