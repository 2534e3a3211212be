/*
 * Drives the siege battle through EngineLoop. Each fact resets the static world and loads
 * TestScene for a level, then clicks named buttons, sends pointer events at screen pixels or calls
 * game objects directly. Afterwards it checks BattleGame, UserModel and PlayerPrefs. Load, Pick
 * and Attack set the model and prefs before the scene loads, and Attack puts unit 2 in a slot and
 * starts the fight. Run and Step move time forward, so checks on the clock, stars and popups
 * depend on the seconds run between calls. Pixels assume a 1136 by 640 view centred on (568, 320).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The siege battle's scene: the jobs through the TestScene the player builds, then the
// rules they rest on. Levels 6 and 8 have no tutorials.
public class SiegeBattleTests : System.IDisposable
{
    // No script may throw on the way.
    public void Dispose()
    {
        // xUnit disposes each test's instance after its fact, so this check follows every fact and
        // fails it if EngineLoop recorded any error during it.
        Assert.Empty(EngineLoop.Errors.Select(e => e.Message));
    }

    /// <summary>
    /// Clears the world and prefs, then sets the level, the map progress (LevelMap, 10 unless
    /// given) and an empty troop list before the scene loads. The half-second run lets loading
    /// finish: the first fact checks that cntResLoaded has reached totalRes by then.
    /// </summary>
    static BattleGame Load(int level, int levelMap = 10)
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LevelMap", levelMap);
        UserModel.currentLevel = level;
        UserModel.lstUnit.Clear();
        // -1 here lets a win's unlock show: after winning level 8 the win fact expects 6.
        UserModel.newUnit = -1;
        SceneBuilders.RegisterAll();
        Application.LoadLevel("TestScene");
        EngineLoop.Run(0.5f);
        return GameObject.Find("Game").GetComponent<BattleGame>();
    }

    /// <summary>Opens the troop panel and taps the picker items of these unit ids.</summary>
    static void Pick(BattleGame game, params int[] ids)
    {
        // Clicks btnTroop only while the panel is hidden, so a second Pick does not click it
        // again.
        if (!game.panelTroop.activeSelf) EngineLoop.Click("btnTroop");
        // Items are tapped in the picker's child order, not in the order of ids, and
        // UserModel.lstUnit follows that order: picking every unit gives 2, 3, 11, 9, 6.
        foreach (UnitSelect item in game.contentUnit.GetComponentsInChildren<UnitSelect>())
            if (ids.Contains(item.unit.id)) item.unitSelect();
    }

    static BattleGame Attack(int level)
    {
        BattleGame game = Load(level);
        Pick(game, 2);
        EngineLoop.Click("btnAttack");
        return game;
    }

    /// <summary>
    /// Returns null while no end popup exists, so facts can assert that none has opened yet.
    /// </summary>
    static PopupEndGame EndPopup()
    {
        GameObject go = GameObject.Find("PanelEndGame(Clone)");
        return go == null ? null : go.GetComponent<PopupEndGame>();
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void SetupPlacesTheMapAndFillsTheSlotsFromThePicker()
    {
        BattleGame game = Load(3);
        // Level 3's enemies in lstUnit2 order: one 101 and two 105, the prisons the mission names.
        Assert.Equal(new[] { 101, 105, 105 }, game.lstUnit2.Select(u => u.id));
        Assert.Equal(2, game.mapGen.transform.childCount);
        Assert.Equal("Destroy Prisons", game.labelMission.text);
        Assert.Equal(game.loadingBattle.totalRes, game.loadingBattle.cntResLoaded);
        Assert.False(game.loadingBattle.gameObject.activeSelf);

        EngineLoop.Click("btnTroop");
        Assert.Equal(UserModel.lstUnitData.Count, game.contentUnit.transform.childCount);
        Pick(game, UserModel.lstUnitData.Select(u => u.id).ToArray());
        // The five default slots fill in picker order, so Cost4 shows the fifth unit's cost, 5.
        Assert.Equal(new[] { 2, 3, 11, 9, 6 }, UserModel.lstUnit);
        Assert.Equal("5", Text("Cost4"));
        // Clicking a filled slot removes its unit and shifts the rest left, so Cost0 now shows
        // unit 3's cost, 3.
        EngineLoop.Click("Slot0");
        Assert.Equal(new[] { 3, 11, 9, 6 }, UserModel.lstUnit);
        Assert.Equal("3", Text("Cost0"));

        // The sixth slot stays locked until bought. After the purchase, unit 2 refills slot 4 and
        // unit 12 takes slot 5, which shows cost 4.
        EngineLoop.Click("Lock5");
        EngineLoop.Click("btnBuySlot");
        Assert.True(UserModel.slotAdd);
        Assert.False(game.panelBuySlot.activeSelf);
        Pick(game, 2, 12);
        Assert.Equal(new[] { 3, 11, 9, 6, 2, 12 }, UserModel.lstUnit);
        Assert.Equal("4", Text("Cost5"));
    }

    [Fact]
    public void AttackNeedsAUnitThenRunsTheClockAndDropsSpendPoints()
    {
        BattleGame game = Load(6);
        EngineLoop.Click("btnTroop");
        // With no unit chosen, the attack is refused with a toast.
        EngineLoop.Click("btnAttack");
        Assert.Equal("Please chose unit", GameObject.Find("ToastMsg(Clone)").GetComponentInChildren<Text>().text);

        Pick(game, 2);
        EngineLoop.Click("btnAttack");
        // The 180-second clock, the one the time-up fact runs out, reads 02:58 here.
        EngineLoop.Run(1.5f);
        Assert.Equal("02:58", game.txtTime.text);
    }

    [Fact]
    public void DestroyingTheKingWinsWithStarsAndUnlocksTheNextLevel()
    {
        // signed in to the leaderboard as the level map does it
        GGSocial.login = false;
        SceneBuilders.RegisterAll();
        Application.LoadLevel("LevelScene");
        EngineLoop.Step();
        // LevelMap starts at 7 with level 8 played, so the win can move UserModel.levelMap on to
        // 8.
        BattleGame game = Load(8, 7);
        // pushScore starts at 100, so the growth can be bounded from below.
        PlayerPrefs.SetInt("pushScore", 100);
        Pick(game, 2);
        EngineLoop.Click("btnAttack");
        EngineLoop.Step();
        // Drops the picked unit below the centre in the player's area; the end popup later counts
        // one unit used.
        EngineLoop.Pointer("tap", 568, 130);
        // The king is found among the enemies by using the numeric value of MissionType.Clear_King
        // as a unit id.
        Unit king = game.lstUnit2.First(u => u.id == (int)AssemblyCSharp.MissionType.Clear_King);
        // A hit equal to its health destroys it; the 1.2 s run gives the end popup time to open.
        king.hit(king.health);
        EngineLoop.Run(1.2f);

        PopupEndGame end = EndPopup();
        Assert.True(end.objWin.activeSelf);
        // All stars white means three stars: with only seconds gone, far more than 90 s are left.
        Assert.All(end.star, s => Assert.Equal(Color.white, s.color));
        Assert.Equal("1", end.contentUse.GetComponentInChildren<Text>().text);
        Assert.Equal(1, UserModel.getLevel(8));
        Assert.Equal(8, UserModel.levelMap);
        Assert.Equal(6, UserModel.newUnit);
        // The buy facts show a 10-diamond price leaving 90, so this win adds 15 to the same 100.
        Assert.Equal(115, UserModel.diamon);
        // the leaderboard total grows by level x seconds left
        Assert.InRange(PlayerPrefs.GetInt("pushScore", 0), 100 + 8 * 179, 100 + 8 * 180);

        // btnEndHome brings back the level map one step later.
        EngineLoop.Click("btnEndHome");
        EngineLoop.Step();
        Assert.Equal("LevelScene", Application.loadedLevelName);
    }

    [Fact]
    public void CameraPansWithinTheBackgroundZoomsAndTapsShowABuilding()
    {
        BattleGame game = Load(6);
        // Pixel (568, 427) is 107 pixels, about 1.2 units, above the centre, where level 6 has a
        // laser tower. Tapping a building shows its range and its tip.
        EngineLoop.Pointer("tap", 568, 427);
        Assert.True(game.rangeObj.activeSelf);
        Assert.Equal("Laser Tower Lvl.1", game.tipDesc.GetComponent<UnitDesc>().labelLevel.text);
        // a tap on the tip closes it (the range stays: the field took no press)
        EngineLoop.Pointer("tap", 568, 480);
        Assert.False(game.tipDesc.transform.parent.gameObject.activeSelf);
        Assert.True(game.rangeObj.activeSelf);

        Transform cam = Camera.main.transform;
        // Pressing and moving drags the camera. A move 68 pixels left and 20 down pans it to
        // positive x and y and hides the range.
        EngineLoop.Pointer("press", 568, 320);
        EngineLoop.Pointer("move", 500, 300);
        EngineLoop.Step();
        Assert.True(cam.position.x > 0 && cam.position.y > 0);
        Assert.False(game.rangeObj.activeSelf);
        // A far overshoot is clamped at the background's corner.
        EngineLoop.Pointer("move", -3000, -3000);
        EngineLoop.Pointer("release", -3000, -3000);
        EngineLoop.Step();
        // the 18 x 12 background less half the 3.6-sized view
        Assert.Equal(2.61f, cam.position.x, 2);
        Assert.Equal(2.4f, cam.position.y, 2);

        CameraMove move = cam.GetComponent<CameraMove>();
        // Two pointers start 100 px apart, then pointer 1 drags to 200 px apart. Doubling the
        // spread halves the orthographic size from 3.6 to 1.8 over the next second.
        move.OnPointerDown(new PointerEventData(EventSystem.current) { pointerId = 0, position = new Vector2(500, 300) });
        move.OnPointerDown(new PointerEventData(EventSystem.current) { pointerId = 1, position = new Vector2(600, 300) });
        move.OnDrag(new PointerEventData(EventSystem.current) { pointerId = 1, position = new Vector2(700, 300) });
        EngineLoop.Run(1);
        Assert.Equal(1.8f, Camera.main.orthographicSize, 1);
        // Once the second pointer lifts, the size settles at 3.2 within a second.
        move.OnPointerUp(new PointerEventData(EventSystem.current) { pointerId = 1, position = new Vector2(700, 300) });
        EngineLoop.Run(1);
        Assert.Equal(3.2f, Camera.main.orthographicSize, 1);
    }

    [Fact]
    public void BattleTutorialsLeadTheFirstLevels()
    {
        BattleGame game = Load(1);
        // Level 1's tutorial opens after 3 s and leads through the troop panel, the soldier and
        // the attack with its own buttons.
        EngineLoop.Run(3);
        EngineLoop.Click("btnTutTroop");
        EngineLoop.Click("btnTutSoldier");
        Assert.Equal(new[] { 2 }, UserModel.lstUnit);
        EngineLoop.Click("btnTutAttack");
        Assert.NotNull(GameObject.Find("Tut1_3(Clone)"));
        Assert.NotNull(GameObject.Find("TutorialHand(Clone)"));
        // currentUnit 0 is the first slot, where the tutorial put the soldier.
        Assert.Equal(0, game.currentUnit);

        game = Load(5);
        EngineLoop.Run(3);
        // Level 5's tutorial shows the archer tower's range and tip, and its opening panel is gone
        // a step later.
        EngineLoop.Click("btnTutView");
        Assert.NotNull(GameObject.Find("Tut5_1(Clone)"));
        Assert.True(game.rangeObj.activeSelf);
        Assert.Equal("Archer Tower Lvl.1", game.tipDesc.GetComponent<UnitDesc>().labelLevel.text);
        EngineLoop.Step();
        Assert.Null(GameObject.Find("Tut5(Clone)"));

        // level 4: the clock stands still until the tutorial's two taps on the field drop troops
        game = Attack(4);
        EngineLoop.Step();
        string paused = game.txtTime.text;
        EngineLoop.Run(2);
        Assert.Equal(paused, game.txtTime.text);
        // The first tap does not start the clock; only after the second tap, with two units on the
        // field, does the time move.
        EngineLoop.Pointer("tap", 400, 130);
        EngineLoop.Run(2);
        Assert.Equal(paused, game.txtTime.text);
        EngineLoop.Pointer("tap", 700, 130);
        EngineLoop.Run(2);
        Assert.Equal(2, game.lstUnit1.Count);
        Assert.Null(GameObject.Find("Tut4(Clone)"));
        Assert.NotEqual(paused, game.txtTime.text);
    }

    [Fact]
    public void DropsInTheEnemyAreaArePushedToItsEdgeOrRefused()
    {
        // taps at world (-5.4, 0), (5.4, 0), (0, -1.9) and (0, 1): 640 pixels show 7.2 units
        BattleGame game = Attack(6);
        EngineLoop.Step();
        EngineLoop.Pointer("tap", 88, 320);
        // −5.4 lies inside the enemy area and is pushed out to its side at −5.5. Likewise, −1.9
        // below is pushed down to −2.
        Assert.Equal(-5.5f, game.lstUnit1.Last().transform.position.x);
        EngineLoop.Pointer("tap", 1048, 320);
        Assert.Equal(5.5f, game.lstUnit1.Last().transform.position.x);
        EngineLoop.Pointer("tap", 568, 151.2f);
        Assert.Equal(-2f, game.lstUnit1.Last().transform.position.y);
        EngineLoop.Pointer("tap", 568, 408.9f);
        // The tap at (0, 1) is refused, so three units stand. Three drops at 2 points each leave
        // 64.
        Assert.Equal(3, game.lstUnit1.Count);
        Assert.Equal(64, game.pointMe);
        // A refused drop shows the red zone and the drop hint.
        Assert.Equal("Show", game.redZone.GetComponent<Animator>().state);
        Assert.NotNull(GameObject.Find("Tut1_3(Clone)"));
    }

    [Fact]
    public void StarsFallWithTheClockAndTheEndPopupCountsThem()
    {
        BattleGame game = Attack(6);
        EngineLoop.FixedStep = 0.25f;
        // 90.5 s in, fewer than 90 s are left and the third star goes. 30 s later fewer than 60
        // are left and the second goes, with one staying.
        EngineLoop.Run(90.5f);
        Assert.False(game.star[2].gameObject.activeSelf);
        Assert.True(game.star[1].gameObject.activeSelf);
        EngineLoop.Run(30);
        Assert.False(game.star[1].gameObject.activeSelf);
        Assert.True(game.star[0].gameObject.activeSelf);

        // win takes seconds left: 90 still gives three stars, 89.9 gives two and 59.9 gives one.
        int[] stars = new[] { 90f, 89.9f, 59.9f }.Select(time =>
        {
            PopupEndGame end = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/BattleScene/PanelEndGame"))).GetComponent<PopupEndGame>();
            end.win(time);
            // The run lets the popup finish colouring its stars.
            EngineLoop.Run(1.25f);
            return end.star.Count(s => s.color == Color.white);
        }).ToArray();
        Assert.Equal(new[] { 3, 2, 1 }, stars);
    }

    [Fact]
    public void OutOfPointsLosesAfterThreeSecondsUnlessTheEnemyIsNearlyDown()
    {
        BattleGame game = Attack(6);
        // Out of points with the enemy whole, the loss comes after three seconds: none at 2.9 s,
        // lost at 3.1 s.
        game.pointMe = 0;
        EngineLoop.Run(2.9f);
        Assert.Null(EndPopup());
        EngineLoop.Run(0.2f);
        Assert.True(EndPopup().objLose.activeSelf);

        game = Attack(6);
        // With every enemy cut to 15% health, running out offers points for sale instead.
        foreach (Unit enemy in game.lstUnit2) enemy.hit(enemy.health * 0.85f);
        game.pointMe = 0;
        EngineLoop.Step();
        EngineLoop.Step();
        Assert.True(game.panelBuyPoint.activeSelf);
        Assert.Equal("10", Text("PricePoint"));
        // 10 diamonds buy 15 points and close the panel.
        EngineLoop.Click("btnBuyPoint");
        Assert.Equal(90, UserModel.diamon);
        Assert.Equal(15, game.pointMe);
        Assert.False(game.panelBuyPoint.activeSelf);
        // The offer comes only once: out of points again, the panel stays hidden and the loss
        // follows after three seconds.
        game.pointMe = 0;
        EngineLoop.Run(3.1f);
        Assert.False(game.panelBuyPoint.activeSelf);
        Assert.True(EndPopup().objLose.activeSelf);
    }

    [Fact]
    public void TimeUpSellsOneMinuteAndClosingItLoses()
    {
        BattleGame game = Attack(6);
        EngineLoop.FixedStep = 1;
        // After 181 one-second steps the clock has run out and the time-up panel offers a minute
        // for 10 diamonds.
        EngineLoop.Run(181);
        Assert.Equal("10", Text("PriceTime"));
        EngineLoop.Click("btnBuyTime");
        Assert.Equal(90, UserModel.diamon);
        // The bought minute reads 00:59 a second later. When it runs out there is no second offer
        // and the battle is lost.
        EngineLoop.Run(1);
        Assert.Equal("00:59", game.txtTime.text);
        EngineLoop.Run(59);
        Assert.Null(GameObject.Find("PanelTimeUp(Clone)"));
        Assert.True(EndPopup().objLose.activeSelf);

        Attack(6);
        EngineLoop.FixedStep = 1;
        EngineLoop.Run(180);
        // Closing the offer instead loses right away.
        EngineLoop.Click("btnTimeUpClose");
        Assert.True(EndPopup().objLose.activeSelf);
    }

    [Fact]
    public void ResetLosesInTheFirstMinuteAndAsksAfterIt()
    {
        Attack(6);
        // A reset in the first minute loses with no question.
        EngineLoop.Click("btnReset");
        Assert.True(EndPopup().objLose.activeSelf);

        Attack(6);
        EngineLoop.FixedStep = 1;
        // After 60 s, reset opens PopupReset. Closing it resumes the fight with no end popup,
        // while restart loses.
        EngineLoop.Run(60);
        EngineLoop.Click("btnReset");
        EngineLoop.Click("btnResetClose");
        EngineLoop.Step();
        Assert.Null(GameObject.Find("PopupReset(Clone)"));
        Assert.Null(EndPopup());
        EngineLoop.Click("btnReset");
        EngineLoop.Click("btnResetRestart");
        Assert.True(EndPopup().objLose.activeSelf);
    }

    [Fact]
    public void CheckTargetMatchesAttackersToUnitKinds()
    {
        BattleGame game = Load(6);
        Unit.TypeUnit[] kinds = { Unit.TypeUnit.Ground, Unit.TypeUnit.Air, Unit.TypeUnit.Building, Unit.TypeUnit.Trap, Unit.TypeUnit.Resource };
        // Row spells checkTarget's answers for one attacker type in the order of kinds, 1 meaning
        // it may attack. "10111" says Ground attackers take every kind but Air.
        string Row(Unit.TargetUnit target) => string.Concat(kinds.Select(k => game.checkTarget(target, k) ? "1" : "0"));
        Assert.Equal("10111", Row(Unit.TargetUnit.Ground));
        Assert.Equal("01000", Row(Unit.TargetUnit.Air));
        Assert.Equal("00100", Row(Unit.TargetUnit.Building));
        Assert.Equal("11000", Row(Unit.TargetUnit.Troop));
        Assert.Equal("11110", Row(Unit.TargetUnit.TroopBuilding));
    }

    // The buttons, the troops' and towers' blows and the arrows' landings reach the sound pool.
    [Fact]
    public void AFightPlaysClickAttackAndHitSounds()
    {
        GGSoundManager.onDestroy();
        Attack(8);
        // Five drops 50 pixels apart along y 130, a step apart; twenty seconds then let them fight
        // level 8's towers.
        for (int i = 0; i < 5; i++)
        {
            EngineLoop.Step();
            EngineLoop.Pointer("tap", 468 + 50 * i, 130);
        }
        EngineLoop.Run(20);
        // Each clip played shows up as a child named GGClip_ plus the clip's name under the
        // GGSoundManager object.
        Transform pool = GameObject.Find("GGSoundManager").transform;
        foreach (string clip in new[] { "click", "atk_sword", "atk_arrow", "hit_arrow" })
            Assert.NotNull(pool.FindChild("GGClip_" + clip));
    }
}
