// Builds the TestScene scene (the siege battle: object "Game" with BattleGame) and registers the
// prefabs it loads, with just the objects, components and field values the scripts look up or bind
// (the prefabs and kept objects the level map also uses come from LevelSceneBuilder.Shared).
// World units: the background is 18 x 12 around the origin, the enemy area (11 x 7) spans x -5.5..5.5
// and y -2..5, as BattleGame's edge pushes assume. Canvas units are screen pixels (1136 x 640).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UiParts;

/// <summary>
/// Build registers prefabs, settles the level, then makes the camera, the background, the Game
/// object with BattleGame and its fields, the battle canvas with its bars, slots and tip, the popup
/// canvas, and last Shared; many objects start inactive and are reachable only through BattleGame's
/// fields.
/// </summary>
public static class TestSceneBuilder
{
    public static void Register()
    {
        // Build is only handed over here and does not run until TestScene is loaded.
        Application.RegisterScene("TestScene", Build);
    }

    /// <summary>
    /// skills and hitSounds are parallel: RegisterPrefabs reads hitSounds at each index of skills,
    /// so both must keep the same length and order; Range_Boom2 and Air_rocket reuse hit_boom, and
    /// the two buffs get no SkillSound.
    /// </summary>
    static readonly string[] skills = { "Range_Arrow", "Range_Boom", "Rock_hit", "Range_Boom2", "Air_rocket", "Buff_healsolid", "Buff_Gun" };
    // The sound each flying shot plays when it lands (SkillSound.sound_hit); the buffs have none.
    static readonly string[] hitSounds = { "hit_arrow", "hit_boom", "hit_rock", "hit_boom", "hit_boom", null, null };

    static void Build()
    {
        // Prefabs come first, before the level is set and before any scene object is made.
        RegisterPrefabs();
        // The editor starts the scene on its own with the first level; the map sets the level otherwise.
        if (UserModel.currentLevel == 0) UserModel.currentLevel = 1;

        GameObject target = new GameObject("CameraTarget");
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        // The camera looks at the origin from z -10 with half-height 3.6 world units; CameraMove
        // gets the separate CameraTarget as target and the camera's own transform as moveCamera.
        cam.AddComponent<Camera>().orthographicSize = 3.6f;
        CameraMove move = cam.AddComponent<CameraMove>();
        move.target = target.transform;
        move.moveCamera = cam.transform;

        GameObject background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>();
        // The background collider is 18 x 12, the same world size every Grid gets, and CameraMove
        // keeps it as colliderBgr.
        move.colliderBgr = Box(background, new Vector2(18, 12));

        GameObject gameObj = new GameObject("Game");
        // GGPathfinding sits on the same object as BattleGame; the three grids differ only in node
        // radius, 0.2 for the ground map and 0.4 for the second ground and flying maps.
        gameObj.AddComponent<GGPathfinding>();
        BattleGame game = gameObj.AddComponent<BattleGame>();
        game.cameraMove = move;
        game.gridMap = Grid("GridMap", 0.2f);
        game.gridMapGround2 = Grid("GridMapGround2", 0.4f);
        game.gridMapFly = Grid("GridMapFly", 0.4f);
        game.areaEnemy = new GameObject("areaEnemy");
        // Centred at y 1.5 with height 7, the box spans 1.5 − 3.5 = -2 to 1.5 + 3.5 = 5.
        game.areaEnemy.transform.position = new Vector3(0, 1.5f);
        Box(game.areaEnemy, new Vector2(11, 7));
        UnitPrefabs.part(game.areaEnemy.transform, "Ground", Vector3.zero).AddComponent<SpriteRenderer>();
        // The enemy area, with its Ground sprite child, starts inactive.
        game.areaEnemy.SetActive(false);
        game.tempEnemy = new GameObject("tempEnemy");
        game.mapGen = new GameObject("mapGen");
        game.redZone = new GameObject("redZone");
        game.redZone.AddComponent<Animator>();
        game.rangeObj = new GameObject("rangeObj");
        game.rangeObj.AddComponent<SpriteRenderer>();
        game.rangeObj.SetActive(false);
        game.aniTarget = new GameObject("Target").AddComponent<Animator>();

        Transform canvas = NewCanvas("CanvasBattle", 0);
        // eventObj is the full-screen pointer catcher for the field: for press and release
        // BattleGame's handler is added before CameraMove's, in the order passed to Trigger, while
        // drags go to CameraMove alone.
        game.eventObj = Ui("eventObj", canvas, 0, 0, 0, 0, true);
        Raycast(game.eventObj);
        Trigger(game.eventObj, EventTriggerType.PointerDown, game.OnPointerDown, move.OnPointerDown);
        Trigger(game.eventObj, EventTriggerType.PointerUp, game.OnPointerUp, move.OnPointerUp);
        Trigger(game.eventObj, EventTriggerType.Drag, move.OnDrag);
        // Holds AreaDrag for BattleGame.endDrop; it covers nothing, so field presses reach eventObj.
        game.areaDrag = Ui("areaDrag", canvas, 0, 0, 0, 0);
        game.areaDrag.AddComponent<AreaDrag>();
        game.areaDrag.SetActive(false);

        game.labelMission = Label("labelMission", canvas, "", 0, 295, 400, 40);
        GameObject point = Ui("Point", canvas, -480, 295, 140, 40);
        point.AddComponent<Animator>();
        // The point counter sits inside a Point object that carries an Animator; txtTime and the
        // three stars share the Time object.
        game.txtPoint = Label("txtPoint", point.transform, "", 0, 0, 140, 40);
        GameObject time = Ui("Time", canvas, 470, 295, 160, 40);
        game.txtTime = Label("txtTime", time.transform, "", 0, 0, 100, 40);
        game.star = new Image[3];
        for (int i = 0; i < 3; i++) game.star[i] = Ui("Star" + i, time.transform, -40 + 40 * i, -40, 36, 36).AddComponent<Image>();
        game.toastGold = Ui("ToastGold", canvas, 0, 200, 300, 40).AddComponent<Animator>();
        GameObject reset = Button("btnReset", canvas, "Reset", 500, 200, 120, 50, game.reset);
        // Time and Reset are the play-phase objects and start hidden, while Troops and Home are
        // left visible.
        game.lstObjPlay = new GameObject[] { time, reset };
        foreach (GameObject go in game.lstObjPlay) go.SetActive(false);
        game.lstObjTroop = new GameObject[] { Button("btnTroop", canvas, "Troops", 480, -270, 140, 60, game.showTroop),
            Button("btnHome", canvas, "Home", -480, -270, 140, 60, game.quit) };

        // The troop panel is 1136 wide, the full canvas width, and blocks the pointer.
        game.panelTroop = Ui("PanelTroop", canvas, 0, 60, 1136, 460);
        Raycast(game.panelTroop);
        game.contentUnit = Ui("contentUnit", game.panelTroop.transform, -250, 0, 600, 440);
        // The ScrollRect scrolls contentUnit's own transform; its 100 x 120 grid cells match the
        // UnitItem prefab from Shared.
        game.contentUnit.AddComponent<ScrollRect>().content = (RectTransform)game.contentUnit.transform;
        game.contentUnit.AddComponent<GridLayoutGroup>().cellSize = new Vector2(100, 120);
        PopupUpLevelHero(game.panelTroop.transform);
        game.panelTroop.SetActive(false);

        game.contentUnitItem = Ui("CardBar", canvas, -60, -270, 680, 100);
        game.objFocus = Ui("objFocus", game.contentUnitItem.transform, 0, 0, 110, 110);
        // objFocus ignores raycasts so a tap on it still reaches the slot beneath.
        game.objFocus.AddComponent<Image>().raycastTarget = false;
        game.objFocus.SetActive(false);
        // There is one more slot than UserModel.MAX_UNIT; only the last one shows its Buy slot
        // button, which calls BattleGame.showBuy. Slot i sits at x -275 + 110 × i, so slot 0 is at
        // -275 and slot 5 at 275.
        game.btnUnit = new GameObject[UserModel.MAX_UNIT + 1];
        for (int i = 0; i < game.btnUnit.Length; i++)
        {
            GameObject slot = Ui("Slot" + i, game.contentUnitItem.transform, -275 + 110 * i, 0, 100, 100);
            UnitItem item = slot.AddComponent<UnitItem>();
            Raycast(slot);
            OnClick(slot, item.select);
            item.icon = Ui("Icon", slot.transform, 0, 0, 90, 90).AddComponent<Image>();
            // The icon ignores raycasts so taps land on the slot, whose click calls
            // UnitItem.select.
            item.icon.raycastTarget = false;
            item.labelPoint = Label("Cost" + i, slot.transform, "", 0, -35, 90, 30);
            item.imgLock = Button("Lock" + i, slot.transform, "Buy slot", 0, 0, 100, 100, game.showBuy);
            item.imgLock.SetActive(i == game.btnUnit.Length - 1);
            item.init(0, null);
            game.btnUnit[i] = slot;
            slot.SetActive(false);
        }
        game.contentUnitItem.SetActive(false);
        // Attack shares the Troops button's position (480, -270); Attack and View both start
        // hidden.
        game.lstObjView = new GameObject[] { Button("btnAttack", canvas, "Attack", 480, -270, 140, 60, game.btnAttack),
            Button("btnView", canvas, "View", 480, -190, 140, 60, game.showView) };
        foreach (GameObject go in game.lstObjView) go.SetActive(false);

        GameObject tip = Ui("TipDesc", canvas, 0, 0, 0, 0, true);
        game.tipDesc = Tip(tip.transform, "Tip");
        // ToolTipChild.initPos places the tip in canvas units from the bottom left corner. A tap on
        // the shown tip closes it: ToolTipChild.destroy runs the callback BattleGame gave it.
        ((RectTransform)game.tipDesc.transform).anchorMin = Vector2.zero;
        ((RectTransform)game.tipDesc.transform).anchorMax = Vector2.zero;
        Raycast(game.tipDesc.rectContent.gameObject);
        game.tipDesc.rectContent.gameObject.AddComponent<Button>().onClick.AddListener(game.tipDesc.destroy);
        tip.SetActive(false);

        Transform popup = NewCanvas("CanvasPopup", 10);
        Ui("Panel", popup, 0, 0, 0, 0, true);
        // Both buy popups share one layout: message above, price label at the centre, buy button
        // at x -90 and close at x 90; both start hidden.
        game.panelBuyPoint = Popup("PopupBuyPoint", popup, "The enemy is nearly down! Buy 15 points?");
        PopupBuyPoint buyPoint = game.panelBuyPoint.AddComponent<PopupBuyPoint>();
        buyPoint.labelPrice = Label("PricePoint", game.panelBuyPoint.transform, "", 0, 0, 200, 40);
        Button("btnBuyPoint", game.panelBuyPoint.transform, "Buy", -90, -80, 140, 50, buyPoint.buy);
        Button("btnBuyPointClose", game.panelBuyPoint.transform, "No", 90, -80, 140, 50, buyPoint.close);
        game.panelBuyPoint.SetActive(false);
        game.panelBuySlot = Popup("PopupBuyslot", popup, "Unlock one more troop slot?");
        PopupBuyslot buySlot = game.panelBuySlot.AddComponent<PopupBuyslot>();
        buySlot.labelPrice = Label("PriceSlot", game.panelBuySlot.transform, "", 0, 0, 200, 40);
        Button("btnBuySlot", game.panelBuySlot.transform, "Buy", -90, -80, 140, 50, buySlot.buy);
        Button("btnBuySlotClose", game.panelBuySlot.transform, "Close", 90, -80, 140, 50, buySlot.close);
        game.panelBuySlot.SetActive(false);

        // The battle's loading screen lies on the popup canvas, blocks the pointer and, unlike the
        // popups, is left active.
        GameObject loading = Ui("LoadingBattle", popup, 0, 0, 0, 0, true);
        Raycast(loading);
        game.loadingBattle = loading.AddComponent<LoadingBattle>();
        game.loadingBattle.txtPercent = Label("txtPercent", loading.transform, "", 0, 0, 200, 40);

        // Shared runs last; Sounds/bgbattle is loaded only when no GGSoundManager is found, as
        // when TestScene is the first scene loaded.
        LevelSceneBuilder.Shared("bgbattle");
    }

    static void RegisterPrefabs()
    {
        // UnitPrefabs.Register adds the unit prefabs before the skills.
        UnitPrefabs.Register();
        for (int i = 0; i < skills.Length; i++)
        {
            // name and hit are copied on each pass because the lambda may run after the loop ends,
            // when i equals skills.Length and reading skills[i] or hitSounds[i] would be out of
            // range.
            string name = skills[i], hit = hitSounds[i];
            Resources.RegisterPrefab("Prefabs/BattleScene/Skill/" + name, () =>
            {
                GameObject go = new GameObject(name);
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<Animator>().AddClip("Hit", 0.3f, "done"); // the Hit clip ends by hiding the shot
                go.AddComponent<GGArrow>();
                go.AddComponent<GGAnimation>();
                // Only shots with a hit sound get SkillSound; the buffs' null leaves it off.
                if (hit != null) go.AddComponent<SkillSound>().sound_hit = hit;
                return go;
            });
        }
        // The end panel's builder is the PanelEndGame method below, passed directly.
        Resources.RegisterPrefab("Prefabs/BattleScene/PanelEndGame", PanelEndGame);
        Resources.RegisterPrefab("Prefabs/BattleScene/PanelTimeUp", () =>
        {
            GameObject go = Popup("PanelTimeUp", null, "Time up! Add 60 seconds?");
            PanelTimeUp panel = go.AddComponent<PanelTimeUp>();
            // PanelTimeUp keeps its own Animator as ani; Give up calls hide.
            panel.ani = go.AddComponent<Animator>();
            panel.labelPrice = Label("PriceTime", go.transform, "", 0, 0, 200, 40);
            Button("btnBuyTime", go.transform, "Buy time", -90, -80, 140, 50, panel.buyTime);
            Button("btnTimeUpClose", go.transform, "Give up", 90, -80, 140, 50, panel.hide);
            return go;
        });
        Resources.RegisterPrefab("Prefabs/BattleScene/TipGold", () =>
        {
            GameObject go = Ui("TipGold", null, 0, 0, 0, 0, true);
            ToolTipChild tip = Tip(go.transform, "Gold");
            ManaFly fly = go.AddComponent<ManaFly>();
            // ManaFly gets the Gold tip's RectTransform, not the TipGold root's.
            fly.rectTransform = (RectTransform)tip.transform;
            return go;
        });
        Resources.RegisterPrefab("Prefabs/BattleScene/UnitUse", () =>
        {
            GameObject go = Ui("UnitUse", null, 0, 0, 60, 60);
            go.AddComponent<Image>();
            Label("UnitUseCount", go.transform, "", 0, -25, 60, 20);
            return go;
        });
        Resources.RegisterPrefab("Prefabs/Scene/PopupReset", () =>
        {
            GameObject go = Popup("PopupReset", null, "Restart this battle? It counts as a loss.");
            PopupResetGame reset = go.AddComponent<PopupResetGame>();
            // Restart, Quit and Close sit 160 units apart.
            Button("btnResetRestart", go.transform, "Restart", -160, -80, 140, 50, reset.resetGame);
            Button("btnResetQuit", go.transform, "Quit", 0, -80, 140, 50, reset.quitGame);
            Button("btnResetClose", go.transform, "Close", 160, -80, 140, 50, reset.close);
            return go;
        });

        // Each action argument receives the TutorialScript made inside the prefab and returns the
        // method its button calls, since that script exists only once the prefab is built; a null
        // button gives a hint dismissed by touch.
        Tutorial("Tut1", "Destroy the King Tower to win. First choose your troops.", "btnTutTroop", "Troops", t => t.showTroop);
        // The Soldier step calls choseTroop with 2.
        Tutorial("Tut1_1", "Pick the Soldier.", "btnTutSoldier", "Soldier", t => () => t.choseTroop(2));
        Tutorial("Tut1_2", "Now attack!", "btnTutAttack", "Attack", t => t.battle);
        Tutorial("Tut1_3", "Drop troops outside the red zone: tap the field below the enemy.", null, null, null);
        Tutorial("Tut2", "Hidden traps hurt troops that walk over them.", null, null, null);
        Tutorial("Tut3", "Destroy the prisons to free the captives.", null, null, null);
        Tutorial("Tut4", "Tap the field twice to drop two troops.", "btnTutDrop", "Drop here", t =>
        {
            // Each step's clip ends by pausing the battle until its tap; the second tap is Tut4_Step2's.
            Animator ani = t.GetComponent<Animator>();
            // This factory runs inside the prefab builder after its Animator is added, so
            // GetComponent finds it; both clips have length 0.
            ani.AddClip("Tut4", 0, "pauseGame");
            ani.AddClip("Tut4_Step2", 0, "pauseGame");
            ani.Play("Tut4");
            // The returned action reads the state at tap time: Tut4_Step2 sends the second troop
            // request, any other state the first.
            return () => { if (ani.state == "Tut4_Step2") t.requestTroopLv4_2(); else t.requestTroopLv4_1(); };
        }, true);
        Tutorial("Tut5", "Tap an enemy building to see its range and strength.", "btnTutView", "View", t => t.viewEnemy);
        Tutorial("Tut5_1", "Keep your troops out of the towers' range.", null, null, null);
        foreach (string hand in new[] { "TutorialHand", "TutorialHand1", "TutorialHand2" })
        {
            string name = hand;
            Resources.RegisterPrefab("Prefabs/Tutorial/" + name, () =>
            {
                GameObject go = new GameObject(name);
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<Animator>();
                return go;
            });
        }
    }

    /// <summary>A tutorial step: its text, and either a button calling the step's method or, without
    /// one, a hint any touch dismisses (the button stands in for the step's animated target; a
    /// whole-screen one takes a tap anywhere on the field).</summary>
    static void Tutorial(string name, string text, string button, string caption, Func<TutorialScript, UnityAction> action, bool wholeScreen = false)
    {
        Resources.RegisterPrefab("Prefabs/Tutorial/" + name, () =>
        {
            GameObject go = Ui(name, null, 0, 0, 0, 0, true);
            TutorialScript script = go.AddComponent<TutorialScript>();
            go.AddComponent<Animator>();
            Label(name + "Text", go.transform, text, 0, 150, 700, 60);
            // Without a button the script is marked touchDestroy and no raycast is added; with
            // one, the object blocks the pointer and action(script) is called here, after the
            // Animator exists.
            if (button == null) script.touchDestroy = true;
            else
            {
                Raycast(go);
                GameObject target = Button(button, go.transform, caption, 0, 60, 200, 60, action(script));
                if (wholeScreen)
                {
                    // Anchors 0 to 1 with zero sizeDelta and position make the button's rect equal
                    // its parent's, so the 200 x 60 size and y 60 given above no longer apply.
                    RectTransform rt = (RectTransform)target.transform;
                    rt.anchorMin = Vector2.zero;
                    rt.anchorMax = Vector2.one;
                    rt.sizeDelta = Vector2.zero;
                    rt.anchoredPosition = Vector2.zero;
                }
            }
            return go;
        });
    }

    /// <summary>
    /// With a null message Popup adds no label; the Win and Lose groups each carry their own title
    /// and both leave the builder active. The stars start dim grey (0.3) and sit in the Win group
    /// with the bonus bar, whose Image is Filled; contentUse and the Replay and Map buttons hang
    /// from the root, outside both groups.
    /// </summary>
    static GameObject PanelEndGame()
    {
        GameObject go = Popup("PanelEndGame", null, null);
        PopupEndGame end = go.AddComponent<PopupEndGame>();
        end.objWin = Ui("Win", go.transform, 0, 0, 0, 0, true);
        Label("WinText", end.objWin.transform, "Victory!", 0, 200, 400, 50);
        end.objLose = Ui("Lose", go.transform, 0, 0, 0, 0, true);
        Label("LoseText", end.objLose.transform, "Defeat", 0, 200, 400, 50);
        end.star = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            end.star[i] = Ui("EndStar" + i, end.objWin.transform, -80 + 80 * i, 130, 70, 70).AddComponent<Image>();
            end.star[i].color = new Color(0.3f, 0.3f, 0.3f);
        }
        GameObject bonus = Ui("Bonus", end.objWin.transform, 0, 50, 300, 40);
        end.bgBonus = bonus.AddComponent<Image>();
        end.bgBonus.type = Image.Type.Filled;
        end.labelBonus = Label("labelBonus", bonus.transform, "", 0, 0, 300, 40);
        end.contentUse = Ui("contentUse", go.transform, 0, -30, 600, 70);
        Button("btnEndReplay", go.transform, "Replay", -90, -150, 140, 50, end.reset);
        Button("btnEndHome", go.transform, "Map", 90, -150, 140, 50, end.quit);
        return go;
    }

    /// <summary>
    /// A smaller form of LevelSceneBuilder.UnitPopup for the troop panel: the same PopupUpLevelHero
    /// name, type, stat and unlock fields, but no level-up, star, note, reset or close controls.
    /// Row makes a 400 x 30 row with its label; rows step 30 units, with y -60 left empty between
    /// damage and speed.
    /// </summary>
    static void PopupUpLevelHero(Transform parent)
    {
        GameObject go = Ui("PopupUpLevelHero", parent, 300, 0, 420, 440);
        PopupUpLevelHero popup = go.AddComponent<PopupUpLevelHero>();
        popup.icon = Ui("HeroIcon", go.transform, 0, 160, 100, 100).AddComponent<Image>();
        Text Row(string name, int y)
        {
            return Label(name, Ui(name + "Row", go.transform, 0, y, 400, 30).transform, "", 0, 0, 400, 30);
        }
        popup.labelName = Row("HeroName", 90);
        popup.labelType = Row("HeroType", 60);
        popup.labelTarget = Row("HeroTarget", 30);
        popup.labelHealth = Row("HeroHealth", 0);
        popup.labelDamage = Row("HeroDamage", -30);
        popup.labelMoveSpeed = Row("HeroSpeed", -90);
        popup.labelRange = Row("HeroRange", -120);
        popup.labelDesc = Row("HeroDesc", -150);
        popup.btnUnlock = Button("btnUnlock", go.transform, "Unlock", 0, -195, 160, 50, popup.unlockUnit);
        // The price label sits inside the unlock button, 20 units below its centre.
        popup.labelPrice = Label("UnlockPrice", popup.btnUnlock.transform, "", 0, -20, 160, 20);
    }

    // ----- helpers -----

    static BoxCollider2D Box(GameObject go, Vector2 size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        return box;
    }

    /// <summary>
    /// Every grid covers 18 x 12 world units, matching the background collider; only nodeRadius
    /// changes.
    /// </summary>
    static Grid Grid(string name, float node)
    {
        Grid grid = new GameObject(name).AddComponent<Grid>();
        grid.gridWorldSize = new Vector2(18, 12);
        grid.nodeRadius = node;
        return grid;
    }

    /// <summary>A full-screen popup that blocks the pointer, with its message.</summary>
    static GameObject Popup(string name, Transform parent, string message)
    {
        GameObject go = Ui(name, parent, 0, 0, 0, 0, true);
        Raycast(go);
        // A null message leaves the popup without a text label, which PanelEndGame relies on.
        if (message != null) Label(name + "Text", go.transform, message, 0, 100, 600, 60);
        return go;
    }

    /// <summary>A description tip: ToolTipChild and UnitDesc with the content rect and its labels.</summary>
    static ToolTipChild Tip(Transform parent, string name)
    {
        // ToolTipChild and UnitDesc share one object; the 240 x 120 content holds four 30-unit
        // rows centred at 45, 15, -15 and -45, which fill its height exactly.
        GameObject go = Ui(name, parent, 0, 0, 0, 0);
        ToolTipChild tip = go.AddComponent<ToolTipChild>();
        UnitDesc desc = go.AddComponent<UnitDesc>();
        tip.rectContent = (RectTransform)Ui(name + "Content", go.transform, 0, 0, 240, 120).transform;
        desc.labelName = Label(name + "Name", tip.rectContent, "", 0, 45, 240, 30);
        desc.labelLevel = Label(name + "Level", tip.rectContent, "", 0, 15, 240, 30);
        desc.labelHealth = Label(name + "Health", tip.rectContent, "", 0, -15, 240, 30);
        desc.labelDamage = Label(name + "Damage", tip.rectContent, "", 0, -45, 240, 30);
        return tip;
    }

    static void Trigger(GameObject go, EventTriggerType type, params UnityAction<BaseEventData>[] calls)
    {
        // An existing EventTrigger is reused, so every Trigger call on one object adds an entry to
        // the same component; the listeners in calls are added in the order given.
        EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        foreach (UnityAction<BaseEventData> call in calls) entry.callback.AddListener(call);
        trigger.triggers.Add(entry);
    }
}
