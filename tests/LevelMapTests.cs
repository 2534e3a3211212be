/*
 * Drives the level map scene and its popups through EngineLoop clicks and steps, checking both the
 * on-screen labels and the saved state in PlayerPrefs and the static UserModel. The constructor
 * wipes prefs, statics and the FB_FRIENDS variable before every test. Tests then seed state
 * through PlayerPrefs, mostly with Cleared, before Load builds the scene from it. Each click is
 * followed by one engine step so the UI reflects its result, and the video and gift tests branch
 * on whether a network is available.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using weldarel.model;
using weldarel.util;
using Xunit;
using Object = UnityEngine.Object;

// The level map: the jobs through the LevelScene the player builds, then the rules of the
// saved game state they rest on (food refill, upgrade price and requirement, unlock gating).
public class LevelMapTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this resets everything the scene reads at
	/// load: prefs, the sound manager, login, the static unit list, the new unit, the current level
	/// and the registered scene builders.
	/// </summary>
	public LevelMapTests()
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		GGSoundManager.onDestroy();
		GGSocial.login = false;
		UserModel.lstUnit.Clear();
		UserModel.newUnit = -1;
		UserModel.currentLevel = 0;
		// Clearing the variable keeps invited friends from carrying over into
		// FreeGiftsPayForInvitesAndVideosThenCountDown.
		Environment.SetEnvironmentVariable("FB_FRIENDS", null);
		SceneBuilders.RegisterAll();
	}

	// No script threw along the way (the engine prints such exceptions and goes on).
	public void Dispose() { Assert.Empty(EngineLoop.Errors); }

	static void Load()
	{
		Application.LoadLevel("LevelScene");
		EngineLoop.Run(0.1f);
	}

	static void Click(string name)
	{
		EngineLoop.Click(name);
		// One step lets the click's handlers and any popup it spawns run before the test reads the
		// UI.
		EngineLoop.Step();
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	/// <summary>
	/// Matches any live toast by its exact text, so a toast left by an earlier click in the same
	/// test also counts.
	/// </summary>
	static bool Toasted(string msg) { return Object.FindObjectsOfType<ToastMsg>().Any(t => t.textUI.text == msg); }

	// A video is shown only with a network interface up; offline it toasts this and pays nothing.
	const string Offline = "Your device is not connected! Connect to a network and try again!";

	static UnitSelect[] UnitList() { return GameObject.Find("contentUnit").GetComponentsInChildren<UnitSelect>(); }

	static void SelectUnit(int id)
	{
		// Invokes the button of the list entry with that unit id, as a click would.
		UnitList().First(u => u.unit.id == id).GetComponent<Button>().onClick.Invoke();
		EngineLoop.Step();
	}

	/// <summary>
	/// Marks levels 1 to stars.Length cleared with the given stars and sets map progress; for
	/// example, Cleared(3, 3, 2, 1) clears levels 1 to 3 with 3, 2 and 1 stars.
	/// </summary>
	static void Cleared(int levelMap, params int[] stars)
	{
		PlayerPrefs.SetInt("LevelMap", levelMap);
		for (int i = 0; i < stars.Length; i++)
		{
			PlayerPrefs.SetInt("Level" + (i + 1), 1);
			PlayerPrefs.SetInt("LevelStar" + (i + 1), stars[i]);
		}
	}

	[Fact]
	public void MapShowsClearedLevelsStarsCurrentMarkerBoardAndUnitsLockedLast()
	{
		Cleared(3, 3, 2, 1);
		PlayerPrefs.SetInt("Diamon", 120);
		PlayerPrefs.SetInt("Star", 6);
		Load();
		Transform content = GameObject.Find("content").transform;
		// With LevelMap 3 the first ten level items are shown and the eleventh is hidden.
		Assert.True(Enumerable.Range(1, 10).All(n => content.Find("Level" + n).gameObject.activeSelf));
		Assert.False(content.Find("Level11").gameObject.activeSelf);
		LevelItem level1 = content.Find("Level1").GetComponent<LevelItem>(), level4 = content.Find("Level4").GetComponent<LevelItem>();
		Assert.Equal("clear", level1.icon.sprite.name);
		Assert.Equal(new[] { 3, 2, 1, 0 }, new[] { 1, 2, 3, 4 }.Select(n => content.Find("Level" + n).GetComponentsInChildren<Text>().Count(t => t.name == "lit")));
		// Level 4, the first level not cleared, is marked current and drawn at 1.2 scale.
		Assert.Equal("current", level4.icon.sprite.name);
		Assert.Equal(1.2f, level4.transform.localScale.x);
		Assert.Equal(new[] { "120", "20", "6" }, new[] { Text("labelDiamon"), Text("labelStamina"), Text("labelStar") });

		Click("btnUpgrade");
		UnitSelect[] units = UnitList();
		// Units 2 and 3 come first and unlocked, and the rest of the 21 follow with their lock
		// shown.
		Assert.Equal(new[] { 2, 3 }, units.Take(2).Select(u => u.unit.id));
		Assert.Equal(21, units.Length);
		Assert.All(units.Skip(2), u => Assert.True(u.imgLock.gameObject.activeSelf));
		Assert.False(units[0].imgLock.gameObject.activeSelf);
		Assert.Equal("Level 1", units[0].labelLv.text);
	}

	[Fact]
	public void LevelOneLoadsTheBattleAndALockedLevelToasts()
	{
		Load();
		Click("Level3");
		// On a fresh save level 3 lies beyond the current level, so clicking it only toasts.
		Assert.True(Toasted("Complete your current level first"));
		Click("Level1");
		EngineLoop.Run(0.2f);
		// Level 1 loads the battle scene and records the chosen level.
		Assert.Equal("TestScene", Application.loadedLevelName);
		Assert.Equal(1, UserModel.currentLevel);
	}

	[Fact]
	public void SoundTogglesMoveTheirKnobsAndSurviveARestartAndResetWipesProgress()
	{
		Cleared(3, 3, 3, 3);
		PlayerPrefs.SetInt("Stamina", 2);
		Load();
		Click("btnSetting");
		Click("btnMusic");
		Click("btnSfx");
		PopupSetting setting = GameObject.Find("popupSetting").GetComponent<PopupSetting>();
		// A toggle that is off puts its knob at x = -36.
		Assert.Equal(-36, setting.btnMusic.anchoredPosition.x);
		Assert.True(GameObject.Find("GGSoundManager").GetComponent<AudioSource>().mute);

		// Destroying the sound manager and resetting the engine without clearing PlayerPrefs
		// stands for a restart; both knobs come back off, so the settings were saved.
		GGSoundManager.onDestroy();
		EngineLoop.Reset();
		Load();
		Click("btnSetting");
		setting = GameObject.Find("popupSetting").GetComponent<PopupSetting>();
		Assert.Equal(new[] { -36f, -36f }, new[] { setting.btnMusic.anchoredPosition.x, setting.btnSfx.anchoredPosition.x });

		Click("btnReset");
		EngineLoop.Run(0.1f);
		// Reset restores 100 diamonds and 20 food and sets progress to 0, which makes level 1
		// current again.
		Assert.Equal(new[] { "100", "20" }, new[] { Text("labelDiamon"), Text("labelStamina") });
		Assert.Equal(0, UserModel.levelMap);
		Assert.Equal("current", GameObject.Find("Level1").GetComponent<LevelItem>().icon.sprite.name);

		// music still off: a lost battle silences the track, and Music on brings it back
		Click("Level1");
		EngineLoop.Run(0.2f);
		// Picking unit 2 and attacking, then resetting and going home, brings a finished battle
		// back to the map.
		Click("btnTroop");
		SelectUnit(2);
		Click("btnAttack");
		Click("btnReset");
		Click("btnEndHome");
		EngineLoop.Run(0.2f);
		Click("btnSetting");
		Click("btnMusic");
		AudioSource music = GameObject.Find("GGSoundManager").GetComponent<AudioSource>();
		// Turning music back on restores full volume and unmutes.
		Assert.Equal(new[] { 1f, 0f }, new[] { music.volume, music.mute ? 1f : 0f });
	}

	[Fact]
	public void UnitPopupShowsStatsLevelsUpUnlocksAndRefundsStars()
	{
		Cleared(2, 3, 3);
		foreach (string bonus in new[] { "1_1", "1_2", "1_3", "2_1", "2_2", "2_3" })
			PlayerPrefs.SetInt("BonusStar" + bonus, 1);
		PlayerPrefs.SetInt("Star", 6);
		PlayerPrefs.SetInt("Diamon", 450);
		Load();
		Click("btnUpgrade");
		// Soldier at level 1 shows 80 health, 14 damage and an upgrade price of 2 stars.
		Assert.Equal(new[] { "Soldier Lv.1", "80", "14", "2" }, new[] { Text("labelName"), Text("labelHealth"), Text("labelDamage"), Text("labelUpgrade") });

		// Paying 2 of the 6 stars raises health from 80 to 88 and the next price to 4. The second
		// try fails because only 2 levels are cleared.
		Click("btnLevelUp");
		Assert.True(Toasted("Success"));
		Assert.Equal(new[] { "Soldier Lv.2", "88", "4" }, new[] { Text("labelName"), Text("labelHealth"), Text("labelUpgrade") });
		Assert.Equal(4, UserModel.star);
		Click("btnLevelUp");
		Assert.True(Toasted("Clear level 4 to upgrade this unit"));

		SelectUnit(37);
		Assert.Equal(new[] { "Golem Lv.1", "400" }, new[] { Text("labelName"), Text("labelPrice") });
		// Golem costs 400 of the 450 diamonds, leaving 50, and shows 800 health once unlocked.
		Click("btnUnlock");
		Assert.True(UserModel.isUnlock(37));
		Assert.Equal(50, PlayerPrefs.GetInt("Diamon", 0));
		Assert.Equal("800", Text("labelHealth"));

		// Resetting stars refunds the 2 spent, back to 6, and returns Soldier to level 1.
		Click("btnResetStar");
		Assert.Equal(6, UserModel.star);
		Assert.Equal(1, UserModel.getLvUnit(2));
	}

	[Fact]
	public void RatePanelComesAt25AndItsButtonsSetTheCount()
	{
		PlayerPrefs.SetInt("CountToRate", 25);
		Load();
		// At a count of 25 the rate panel opens on load. Later sets the count to 0 and closes the
		// panel, while Rate sets it to -1.
		Click("btnLater");
		Assert.Equal(0, UserModel.getCountToRate());
		Assert.Null(GameObject.Find("PanelRate(Clone)"));

		PlayerPrefs.SetInt("CountToRate", 25);
		Load();
		Click("btnRate");
		Assert.Equal(-1, UserModel.getCountToRate());
	}

	[Fact]
	public void UnlockNoticeShowsTheNewUnitOnce()
	{
		Cleared(1, 3);
		UserModel.newUnit = 3;
		Load();
		Assert.Equal("You've unlocked Archer", Text("txtLabel"));
		// The notice uses up newUnit at load, so the next load shows nothing.
		Assert.Equal(-1, UserModel.newUnit);
		Click("btnAccept");
		Assert.Null(GameObject.Find("Unlock(Clone)"));
		Load();
		Assert.Null(GameObject.Find("Unlock(Clone)"));
	}

	[Fact]
	public void FoodBoardBuysFoodGivesFoodForAVideoAndFreeGoldWithItsCountdown()
	{
		PlayerPrefs.SetInt("Stamina", 5);
		PlayerPrefs.SetInt("Diamon", 120);
		PlayerPrefs.SetString("LastTick", DateTime.Now.Ticks.ToString());
		Load();
		Click("btnFood");
		Assert.Equal("Want to get some food?", Text("textShow"));
		// Buying food turns 120 diamonds into 70 and 5 food into 15. The video adds one more food
		// only when online.
		Click("btnBuyFood");
		Click("btnFreeVideo");
		if (Util.CheckForInternetConnection())
		{
			Assert.Equal(new[] { 16, 70 }, new[] { UserModel.stamina, UserModel.diamon });
			Assert.Null(GameObject.Find("BuyStamina(Clone)"));
		}
		else
		{
			Assert.True(Toasted(Offline));
			Assert.Equal(new[] { 15, 70 }, new[] { UserModel.stamina, UserModel.diamon });
		}

		Click("btnFreeGold");
		// The second click falls within the cooldown, so only 10 diamonds arrive (70 to 80), and
		// the label starts counting down from four hours.
		Click("btnFreeGold");
		Assert.Equal(80, UserModel.diamon);
		Assert.Contains(Text("labelFreeGold"), new[] { "04:00:00", "03:59:59" });
		// Moving the last free-gold time back by one full cooldown clears the label after a step
		// and lets the next click pay 10 again.
		PlayerPrefs.SetString("LastTickFreeGold", DateTime.Now.AddSeconds(-UserModel.FREE_GOLD_CD).Ticks.ToString());
		EngineLoop.Step();
		Assert.Equal("", Text("labelFreeGold"));
		Click("btnFreeGold");
		Assert.Equal(90, UserModel.diamon);
	}

	[Fact]
	public void FreeGiftsPayForInvitesAndVideosThenCountDown()
	{
		Load();
		Click("btnFreeGift");
		CellFreeGift[] cells = GameObject.Find("lGoup").GetComponentsInChildren<CellFreeGift>();
		cells[0].onClick();
		// With no friends set, inviting counts nothing.
		Assert.Equal("0/10", cells[0].txtBtn.text);
		// Friends already invited do not count twice; the tenth pays.
		Environment.SetEnvironmentVariable("FB_FRIENDS", "a1,a2,a3,a4,a5,a6");
		cells[0].onClick();
		cells[0].onClick();
		EngineLoop.Step();
		// Inviting the same six friends twice still counts 6.
		Assert.Equal("6/10", cells[0].txtBtn.text);
		Environment.SetEnvironmentVariable("FB_FRIENDS", string.Join(",", Enumerable.Range(1, 12).Select(i => "a" + i)));
		// Twelve distinct friends take the count past 10, so this invite adds MissionInvite.GOLD
		// to the starting 100 diamonds.
		cells[0].onClick();
		Click("btnGift");
		// Offline the video toasts and pays nothing, so only the invite reward is checked.
		if (!Util.CheckForInternetConnection())
		{
			Assert.True(Toasted(Offline));
			Assert.Equal(100 + MissionInvite.GOLD, UserModel.diamon);
			return;
		}
		Assert.Equal(100 + MissionInvite.GOLD + MissionVideo.GOLD, UserModel.diamon);
		// Once both missions have paid, their buttons hide and the video mission counts down from
		// just under twelve hours.
		Assert.Equal(new[] { false, false }, cells.Select(c => c.txtBtn.transform.parent.gameObject.activeSelf));
		Assert.Contains("11h 59m", cells[1].txtTime.text);

		// Backdating the video by one hour lowers getTime by 3600 seconds, within a second, and
		// turns the label to 10h 59m.
		MiniModel.Instance.missionVideo.lastTicks = DateTime.Now.AddHours(-1).Ticks;
		EngineLoop.Step();
		Assert.InRange(MiniModel.Instance.missionVideo.getTime(), MissionVideo.COUNT_DOWN - 3601, MissionVideo.COUNT_DOWN - 3600);
		Assert.Contains("10h 59m", cells[1].txtTime.text);
	}

	[Fact]
	public void ShopListsSixPacksAndAnUnpaidPurchaseToasts()
	{
		Load();
		Click("btnShop");
		EngineLoop.Step();
		PopupShop shop = GameObject.Find("PopupShop(Clone)").GetComponent<PopupShop>();
		Assert.Equal(new[] { "80", "500", "1200", "2500", "6500", "14000" }, shop.lstProduct.Select(p => p.labelDiamon.text));
		// The purchase is not paid, so it toasts an error and the 100 diamonds stay.
		Click("product1");
		Assert.True(Toasted("There's error while purchasing, please try again"));
		Assert.Equal(100, UserModel.diamon);
	}

	[Fact]
	public void UpgradeHintComesOnceAtARequiredLevel()
	{
		// Progress equal to the second required level brings the upgrade tutorial. After its click
		// opens the upgrade view, a reload does not show it again.
		Cleared(UserModel.arrLevelRequire[1], 3, 3);
		Load();
		Click("btnTutUpgrade");
		Assert.True(GameObject.Find("contentUpgrade").activeSelf);
		EngineLoop.Step();
		Load();
		Assert.Null(GameObject.Find("TutUpgrade(Clone)"));
	}

	[Fact]
	public void FoodRefillsOnePerCooldownUpToTheMaximumAndCountsDownAtZero()
	{
		// Food last ticked three cooldowns and 100 seconds ago, so 5 becomes 8. The last tick
		// moves forward by exactly three cooldowns, which keeps the 100 leftover seconds toward
		// the next refill.
		long last = DateTime.Now.AddSeconds(-3 * UserModel.STAMINA_CD - 100).Ticks;
		PlayerPrefs.SetInt("Stamina", 5);
		PlayerPrefs.SetString("LastTick", last.ToString());
		Load();
		Assert.Equal(8, UserModel.stamina);
		Assert.Equal(last + 3 * UserModel.STAMINA_CD * TimeSpan.TicksPerSecond, UserModel.getLastTick());

		// A day of elapsed time refills food only up to MAX_STAMINA.
		PlayerPrefs.SetString("LastTick", DateTime.Now.AddDays(-1).Ticks.ToString());
		EngineLoop.Step();
		Assert.Equal(UserModel.MAX_STAMINA, UserModel.stamina);

		PlayerPrefs.SetInt("Stamina", 0);
		PlayerPrefs.SetString("LastTick", DateTime.Now.AddSeconds(-60).Ticks.ToString());
		Load();
		// At 0 food the label shows the time left to the next refill instead of a count; a minute
		// has already passed.
		Assert.Contains(Text("labelStamina"), new[] { "04:00", "03:59" });
	}

	[Fact]
	public void UpgradeNeedsStarsAndTheRequiredLevelAndStopsAtFive()
	{
		// Level 10 is cleared but no stars are held, so Soldier cannot level up.
		Cleared(10);
		PlayerPrefs.SetInt("LvUnit3", 5);
		Load();
		Click("btnUpgrade");
		Click("btnLevelUp");
		Assert.True(Toasted("Not enough star"));
		Assert.Equal(1, UserModel.getLvUnit(2));

		SelectUnit(3);
		// Archer at level 5 shows Max and a grayed button, and a click only toasts.
		Assert.Equal("Max", Text("labelUpgrade"));
		Assert.Equal("button_grayscale", GameObject.Find("btnLevelUp").GetComponent<Image>().sprite.name);
		Click("btnLevelUp");
		Assert.True(Toasted("Level max"));

		SelectUnit(12);
		Assert.Equal(new[] { "4", "Total heal 120 HP" }, new[] { Text("labelHealth"), Text("labelDesc") });
	}

	[Fact]
	public void LevelAndDiamondLocksGateUnitsUntilMetOrPaid()
	{
		Cleared(3, 1, 1, 1);
		PlayerPrefs.SetInt("Diamon", 100);
		Load();
		Click("btnUpgrade");
		SelectUnit(11);
		// Unit 11 needs level 4 cleared, which LevelMap 3 lacks, so it shows its requirement, has
		// no level-up button and is blocked in the list.
		Assert.Equal("Unlock when clear level 4", Text("labelDesc"));
		Assert.Null(GameObject.Find("btnLevelUp"));
		Assert.True(UnitList().First(u => u.unit.id == 11).blockUnit);

		SelectUnit(33);
		Click("btnUnlock");
		// With only 100 diamonds, unlocking unit 33 fails and takes nothing.
		Assert.False(UserModel.isUnlock(33));
		Assert.Equal(100, UserModel.diamon);

		PlayerPrefs.SetInt("LevelMap", 4);
		PlayerPrefs.SetInt("Unlock33", 1);
		Load();
		Click("btnUpgrade");
		// Once level 4 is reached and unit 33 is unlocked, units 11 and 33 join the front of the
		// list after units 2 and 3, all unblocked.
		Assert.Equal(new[] { 2, 3, 11, 33 }, UnitList().Take(4).Select(u => u.unit.id));
		Assert.All(UnitList().Take(4), u => Assert.False(u.blockUnit));
	}
}
