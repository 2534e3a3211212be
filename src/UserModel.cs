using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The saved game state (PlayerPrefs), the unit list (Resources/Database/Unit) and the prices and
/// rules the screens read. Fields are changed by the callers and written by saveData.
/// </summary>
public class UserModel
{
	public const int MAX_STAMINA = 20;
	/// <summary>Seconds for one food to refill.</summary>
	public const int STAMINA_CD = 300;
	/// <summary>Seconds between two free-gold claims on the board.</summary>
	public const int FREE_GOLD_CD = 14400;
	private const int FREE_GOLD = 10;
	public const int MAX_UNIT = 5;
	public const string RATE_APP_ANDROID = "market://details?id=YOUR_APP_ID";

	public const int priceSlot = 20;
	public const int priceTime = 10;
	public const int pricePoint = 10;
	/// <summary>Diamonds for each bonus star taken the first time.</summary>
	public const int diamonBonus = 5;
	/// <summary>Stats grow by this share of the base value per unit level above 1.</summary>
	public const float scaleLv = 0.1f;
	/// <summary>
	/// arrLevelRequire[L] is the map level to clear before a unit goes from level L to L+1; the
	/// upgrade popup also reads it at the top level 5.
	/// </summary>
	public static readonly int[] arrLevelRequire = { 0, 2, 4, 7, 10, 10 };

	public static List<UnitModel> lstUnitData = new List<UnitModel>();
	/// <summary>Unit ids picked for the next battle.</summary>
	public static List<int> lstUnit = new List<int>();
	/// <summary>Unit ids the current map forbids; refilled by the battle from its map.</summary>
	public static List<int> lstUnitBlock = new List<int>();
	public static bool slotAdd;
	public static int currentLevel;

	public static int levelMap;
	public static int diamon;
	public static int star;
	public static int stamina;
	/// <summary>
	/// Id of a unit just unlocked by level, to announce once on the map; -1 for none. Kept in
	/// memory only, as the notice clears it without saving.
	/// </summary>
	public static int newUnit = -1;

	public static void loadData()
	{
		levelMap = PlayerPrefs.GetInt("LevelMap", 0);
		diamon = PlayerPrefs.GetInt("Diamon", 100);
		star = PlayerPrefs.GetInt("Star", 0);
		stamina = PlayerPrefs.GetInt("Stamina", MAX_STAMINA);
		lstUnitBlock = new List<int>();
		lstUnitData = new List<UnitModel>();
		TextAsset unitAsset = Resources.Load<TextAsset>("Database/Unit");
		foreach (JSONNode e in JSON.Parse(unitAsset.text).AsArray)
		{
			JSONNode unlock = e["unlock"];
			UnitModel unit = new UnitModel();
			unit.id = e["id"].AsInt;
			unit.unitName = e["name"].Value;
			unit.unlock = new UnlockType();
			unit.unlock.mType = (UnlockType.TYPE)Enum.Parse(typeof(UnlockType.TYPE), unlock["type"].Value);
			unit.unlock.data = unlock["data"].AsInt;
			unit.isUnit = e["isUnit"].AsBool;
			unit.fly = e["fly"].AsBool;
			unit.sizeUnit = e["size"].AsInt;
			unit.defPoint = e["point"].AsInt;
			unit.pointUnit = unit.defPoint;
			unit.blinkPoint = e["blinkPoint"].AsInt;
			unit.canUpgrade = e["canUpgrade"].AsBool;
			JSONArray price = e["priceUpgrade"].AsArray;
			unit.priceUpgrade = new int[price.Count];
			for (int i = 0; i < price.Count; i++)
			{
				unit.priceUpgrade[i] = price[i].AsInt;
			}
			lstUnitData.Add(unit);
		}
	}

	public static void saveData()
	{
		PlayerPrefs.SetInt("LevelMap", levelMap);
		PlayerPrefs.SetInt("Diamon", diamon);
		PlayerPrefs.SetInt("Star", star);
		PlayerPrefs.SetInt("Stamina", stamina);
		PlayerPrefs.Save();
	}

	public static UnitModel getUnit(int id)
	{
		foreach (UnitModel unit in lstUnitData)
		{
			if (unit.id == id)
			{
				return unit;
			}
		}
		return null;
	}

	/// <summary>1 once the level is cleared, else 0.</summary>
	public static int getLevel(int level)
	{
		return PlayerPrefs.GetInt("Level" + level, 0);
	}

	public static int getLevelStar(int level)
	{
		return PlayerPrefs.GetInt("LevelStar" + level, 0);
	}

	/// <summary>Marks the level cleared and keeps its best star count.</summary>
	public static void clearLevel(int level, int countStar)
	{
		PlayerPrefs.SetInt("Level" + level, 1);
		if (countStar > getLevelStar(level))
			PlayerPrefs.SetInt("LevelStar" + level, countStar);
		PlayerPrefs.Save();
	}

	/// <summary>1 once the bonus of that star (1 to 3) of the level was taken.</summary>
	public static int getBonusStar(int level, int index)
	{
		return PlayerPrefs.GetInt("BonusStar" + level + "_" + index, 0);
	}

	/// <summary>Takes a star's bonus: one upgrade star and diamonBonus diamonds.</summary>
	public static void setBonusStar(int level, int index)
	{
		PlayerPrefs.SetInt("BonusStar" + level + "_" + index, 1);
		star++;
		diamon += diamonBonus;
		saveData();
	}

	public static int getLvUnit(int id)
	{
		return PlayerPrefs.GetInt("LvUnit" + id, 1);
	}

	public static void setLvUnit(int id, int level)
	{
		PlayerPrefs.SetInt("LvUnit" + id, level);
		PlayerPrefs.Save();
	}

	public static bool isUnlock(int id)
	{
		return PlayerPrefs.GetInt("Unlock" + id, 0) == 1;
	}

	public static void unlockUnit(int id)
	{
		PlayerPrefs.SetInt("Unlock" + id, 1);
		PlayerPrefs.Save();
	}

	/// <summary>Ticks of the last food refill; the next one comes STAMINA_CD seconds after it.</summary>
	public static long getLastTick()
	{
		return long.Parse(PlayerPrefs.GetString("LastTick", "0"));
	}

	/// <summary>
	/// Adds food. byTime: the food came from the refill clock, so it stops at MAX_STAMINA and the
	/// clock moves on by the periods used (to now once full). Bought food is not capped.
	/// </summary>
	public static void addStaminaTime(int value, bool byTime)
	{
		stamina += value;
		if (byTime)
		{
			long tick = getLastTick() + value * STAMINA_CD * TimeSpan.TicksPerSecond;
			if (stamina >= MAX_STAMINA)
			{
				stamina = MAX_STAMINA;
				tick = UnbiasedTime.Instance.Now().Ticks;
			}
			PlayerPrefs.SetString("LastTick", tick.ToString());
		}
		saveData();
	}

	/// <summary>0 while the free gold can be claimed, 1 once claimed.</summary>
	public static int getBonusFree()
	{
		return PlayerPrefs.GetInt("BonusFree", 0);
	}

	/// <summary>Claims the free gold and starts its FREE_GOLD_CD countdown.</summary>
	public static void setBonusFree()
	{
		PlayerPrefs.SetInt("BonusFree", 1);
		PlayerPrefs.SetString("LastTickFreeGold", UnbiasedTime.Instance.Now().Ticks.ToString());
		diamon += FREE_GOLD;
		saveData();
	}

	public static long getLastTickFreeGold()
	{
		return long.Parse(PlayerPrefs.GetString("LastTickFreeGold", "0"));
	}

	/// <summary>True once minutes have passed since saveShowAd(key).</summary>
	public static bool canShowAd(string key, int minutes)
	{
		DateTime last = new DateTime(long.Parse(PlayerPrefs.GetString(key, "0")));
		return weldarel.util.Util.calculatingTimePass(last) >= minutes * 60;
	}

	public static void saveShowAd(string key)
	{
		PlayerPrefs.SetString(key, UnbiasedTime.Instance.Now().Ticks.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>An ad after a battle, at most one every 3 minutes.</summary>
	public static bool showAd()
	{
		if (!canShowAd("TickLastAd", 3))
			return false;
		saveShowAd("TickLastAd");
		return true;
	}

	public static int getCountToRate()
	{
		return PlayerPrefs.GetInt("CountToRate", 0);
	}

	/// <summary>
	/// Sets the rate counter, or with add counts value more; -1 (rated or never) stays -1 when
	/// counting.
	/// </summary>
	public static void setCountToRate(int value, bool add = false)
	{
		int count = getCountToRate();
		if (add && count < 0)
			return;
		PlayerPrefs.SetInt("CountToRate", add ? count + value : value);
		PlayerPrefs.Save();
	}
}
