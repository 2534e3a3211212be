// Builds the LevelScene scene and registers the prefabs it loads: the objects, components and field
// values the level map's scripts look up or bind, with the buttons wired as the scene wires them;
// Shared makes what the battle scene uses too.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UiParts;

/// <summary>
/// Build makes the map scene in a fixed order: its own prefabs first, then camera, canvas, level
/// buttons, info board, side buttons, the hidden upgrade and setting panels and the popup canvas,
/// and last Shared, which TestSceneBuilder also calls with its own music name.
/// </summary>
public static class LevelSceneBuilder
{
	public static void Register()
	{
		// Build is only handed over here under the name LevelScene, the scene Program loads when
		// no name is given on the command line; it does not run at this point.
		Application.RegisterScene("LevelScene", Build);
	}

	static void Build()
	{
		// The builder lambdas passed here are not run at this point; the buttons below reach them
		// through paths such as Prefabs/Panel/PopupShop.
		RegisterPrefabs();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 3.2f;

		RectTransform canvas = NewCanvas("Canvas", 0);
		LevelScene scene = new GameObject("Script").AddComponent<LevelScene>();

		// The map: 2272x1280 from the canvas's lower left; levels snake up it ten to a row.
		scene.content = (RectTransform)Ui("content", canvas, 0, 0, 2272, 1280).transform;
		// With anchors and pivot at zero, the content's origin is its own lower-left corner, and
		// LevelButton measures each button from that same corner.
		scene.content.anchorMin = scene.content.anchorMax = scene.content.pivot = Vector2.zero;
		// Sixty-one levels fill six full rows of ten and put level 61 alone at the start of a
		// seventh: row 6, column 0, so x 150 and y 120 + 6 × 190 = 1260.
		for (int n = 1; n <= 61; n++)
			LevelButton(scene.content, n);

		Transform board = Ui("InforBoard", canvas, 0, 285, 800, 60).transform;
		InforBoard inforBoard = board.gameObject.AddComponent<InforBoard>();
		board.gameObject.AddComponent<Animator>();
		inforBoard.labelDiamon = Label("labelDiamon", board, "", -320, 0);
		// The shop, like the free gift panel below, is built from the path RegisterPrefabs
		// registers and placed by LevelScene.addPrefabToCanvasPopup.
		Button("btnShop", board, "+", -250, 0, 140, 60, () => scene.addPrefabToCanvasPopup("Prefabs/Panel/PopupShop"));
		inforBoard.labelStamina = Label("labelStamina", board, "", -130, 0);
		// Stamina goes through this map board's InforBoard; the BuyStamina prefab registered below
		// carries a second InforBoard with its own textShow, buy and close wiring.
		Button("btnFood", board, "+", -60, 0, 140, 60, inforBoard.buyStamina);
		inforBoard.labelStar = Label("labelStar", board, "", 60, 0);
		GameObject freeGold = Button("btnFreeGold", board, "Free gold", 250, 0, 140, 60, inforBoard.getBonus);
		// The free gold counter is a child of its button, 40 units below the button's centre.
		inforBoard.labelFreeGold = Label("labelFreeGold", freeGold.transform, "", 0, -40);

		Button("btnSetting", canvas, "Setting", 510, 280, 140, 60, scene.showSetting);
		// Only btnUpgrade and btnMoregame are kept on LevelScene; the setting and free gift
		// buttons are wired here and not stored.
		scene.btnUpgrade = Button("btnUpgrade", canvas, "Upgrade", 510, -270, 140, 60, scene.showUpgrade);
		Button("btnFreeGift", canvas, "Free gift", 510, -180, 140, 60, () =>
		{
			// showFreeGift runs before the panel is loaded; init is then called on the
			// PanelFreeGift of the object addPrefabToCanvasPopup returns, so that object must
			// carry the component, as its registered builder gives it.
			scene.showFreeGift();
			scene.addPrefabToCanvasPopup("Prefabs/Panel/PanelFreeGift").GetComponent<PanelFreeGift>().init();
		});
		scene.btnMoregame = Button("btnMoregame", canvas, "More games", 510, -90, 140, 60, scene.moreGame);

		// The upgrade panel: the unit list beside the unit popup.
		GameObject upgrade = Ui("contentUpgrade", canvas, 0, 0, 0, 0, true);
		upgrade.AddComponent<Image>();
		scene.contentUpgrade = upgrade;
		// The unit list sits left at x -280 and the unit popup right at x 250 inside the same
		// panel.
		scene.contentUnit = (RectTransform)Ui("contentUnit", upgrade.transform, -280, 0, 500, 500).transform;
		// The 100 x 120 cells match the size of the UnitItem prefab that Shared registers, so each
		// item fills one cell.
		scene.contentUnit.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(100, 120);
		UnitPopup(upgrade.transform);
		// The panel is hidden only after all its children exist; the setting popup below is
		// handled the same way.
		upgrade.SetActive(false);

		GameObject setting = Ui("popupSetting", canvas, 0, 0, 0, 0, true);
		setting.AddComponent<Image>();
		PopupSetting popupSetting = setting.AddComponent<PopupSetting>();
		// PopupSetting.btnMusic holds the 40 x 40 knob placed 36 units right of the button's
		// centre, not the button itself; the click still goes to the button, which calls
		// musicClick. The Sound button and its knob are laid out the same way.
		popupSetting.btnMusic = (RectTransform)Ui("knobMusic", Button("btnMusic", setting.transform, "Music", 0, 80, 140, 60, popupSetting.musicClick).transform, 36, 0, 40, 40).transform;
		popupSetting.btnSfx = (RectTransform)Ui("knobSfx", Button("btnSfx", setting.transform, "Sound", 0, 0, 140, 60, popupSetting.sfxClick).transform, 36, 0, 40, 40).transform;
		Button("btnReset", setting.transform, "Reset game", 0, -80, 140, 60, popupSetting.reset);
		Button("btnCloseSetting", setting.transform, "X", 250, 200, 140, 60, popupSetting.close);
		scene.popupSetting = setting;
		setting.SetActive(false);

		// CanvasPopup gets 5 as its second argument against the main canvas's 0; Shared's loading
		// canvas uses 10 and each toast 20.
		Ui("Panel", NewCanvas("CanvasPopup", 5), 0, 0, 0, 0, true);

		// Shared comes last and loads Sounds/background for the music, but only when no
		// GGSoundManager exists yet.
		Shared("background");
	}

	/// <summary>
	/// What the level map and the battle both use: the prefabs of the troop picker item, the toast,
	/// the loading label and the sound pool, and the objects kept across scenes, made once by the
	/// first scene (its music playing).
	/// </summary>
	internal static void Shared(string musicClip)
	{
		// RegisterPrefab is called for these paths on every call of Shared, so once per scene
		// build; the UnitItem builder returns a 100 x 120 item whose own click calls
		// UnitSelect.unitSelect.
		Resources.RegisterPrefab("Prefabs/LevelScene/UnitItem", () =>
		{
			GameObject go = Ui("UnitItem", null, 0, 0, 100, 120);
			UnitSelect unit = go.AddComponent<UnitSelect>();
			OnClick(go, unit.unitSelect);
			unit.icon = go.AddComponent<Image>();
			// Hidden deactivates the image's object and hands the same Image back, so focus and
			// the lock start hidden yet stay assigned.
			unit.focus = Hidden(Ui("focus", go.transform, 0, 0, 100, 120).AddComponent<Image>());
			unit.imgLock = Hidden(Ui("imgLock", go.transform, 0, 0, 50, 50).AddComponent<Image>());
			unit.point = Label("point", go.transform, "", 30, 40);
			unit.labelLv = Label("labelLv", go.transform, "", 0, -50);
			return go;
		});
		Resources.RegisterPrefab("Prefabs/Scene/ToastMsg", () =>
		{
			RectTransform rt = NewCanvas("ToastMsg", 20);
			ToastMsg toast = rt.gameObject.AddComponent<ToastMsg>();
			toast.canvas = rt.GetComponent<Canvas>();
			toast.animmator = rt.gameObject.AddComponent<Animator>();
			// Program.Frames reads this label's text after every frame and prints it whenever a
			// toast appears or its text changes, so textUI must be set on every toast.
			toast.textUI = Label("toastText", rt, "", 0, -200);
			toast.layoutElement = toast.textUI.gameObject.AddComponent<LayoutElement>();
			toast.animmator.AddClip("Toast", 1, "eventDestroy"); // the Toast clip ends by removing the toast
			// Play is called inside the builder, so each new toast has its Toast clip started
			// before it is returned.
			toast.animmator.Play("Toast");
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Scene/Loading", () => Label("Loading", null, "Loading...", 0, 0).gameObject);
		Resources.RegisterPrefab("Prefabs/Sound/SFXPool", () =>
		{
			GameObject go = new GameObject("SFXPool");
			// The pool's sourceClip is the AudioSource on its own object.
			go.AddComponent<SFXPool>().sourceClip = go.AddComponent<AudioSource>();
			return go;
		});
		// These Find checks keep a single CanvasLoading and a single GGSoundManager when a later
		// scene calls Shared while the earlier scene's objects still exist; in that case the later
		// scene's musicClip is not used.
		if (GameObject.Find("CanvasLoading") == null)
		{
			RectTransform loading = NewCanvas("CanvasLoading", 10);
			LoadingScene loadingScene = loading.gameObject.AddComponent<LoadingScene>();
			loadingScene.loadingObj = Label("loadingObj", loading, "Loading...", 0, 0).gameObject;
			loadingScene.loadingObj.SetActive(false);
		}
		if (GameObject.Find("GGSoundManager") == null)
		{
			GameObject sound = new GameObject("GGSoundManager");
			AudioSource music = sound.AddComponent<AudioSource>();
			// The clip path is Sounds/ plus the argument: Sounds/background from the map,
			// Sounds/bgbattle from TestScene.
			music.clip = Resources.Load<AudioClip>("Sounds/" + musicClip);
			music.loop = true;
			music.Play();
			GGSoundManagerEditor editor = sound.AddComponent<GGSoundManagerEditor>();
			editor.sourceAudio = music;
			// This load depends on the SFXPool registration a few lines up having run first; as
			// GameObject yields null if what loads is not a GameObject.
			editor.poolSFX = Resources.Load("Prefabs/Sound/SFXPool") as GameObject;
		}
	}

	static void LevelButton(RectTransform content, int n)
	{
		// Levels are placed ten to a row and every odd row runs right to left: level 10 is row 0,
		// column 9 at x 2130, and level 11 is row 1, column 0 flipped to 9, so it sits at (2130,
		// 310) straight above level 10; level 20 comes back to x 150.
		int row = (n - 1) / 10, col = (n - 1) % 10;
		if (row % 2 == 1)
			col = 9 - col;
		GameObject go = Ui("Level" + n, content, 150 + col * 220, 120 + row * 190, 100, 100);
		RectTransform rt = (RectTransform)go.transform;
		// Zero anchors make the position given to Ui count from the content's lower-left corner.
		rt.anchorMin = rt.anchorMax = Vector2.zero;
		LevelItem item = go.AddComponent<LevelItem>();
		item.icon = go.AddComponent<Image>();
		OnClick(go, item.levelClicked);
		item.labelLevel = Label("labelLevel", rt, "", 0, 0);
		// Three star slots sit 30 units apart below the icon; each has a lit star child, and both
		// the slot and that child start hidden.
		item.star = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			item.star[i] = Ui("star" + (i + 1), rt, -30 + 30 * i, -60, 30, 30);
			Label("lit", item.star[i].transform, "\u2605", 0, 0).gameObject.SetActive(false);
			item.star[i].SetActive(false);
		}
		item.arrow = Label("arrow", rt, "\u25BC", 0, 70).gameObject;
		item.arrow.SetActive(false);
		// All 61 buttons leave the builder inactive; nothing in this file shows them.
		go.SetActive(false);
	}

	/// <summary>
	/// Builds the unit detail popup inside the upgrade panel; each stat is a label inside its own
	/// 400 x 36 row, rows 40 units apart from y 140 down to y -60.
	/// </summary>
	static void UnitPopup(Transform parent)
	{
		GameObject go = Ui("PopupUpLevelHero", parent, 250, 0, 560, 560);
		Transform rt = go.transform;
		PopupUpLevelHero popup = go.AddComponent<PopupUpLevelHero>();
		popup.icon = Ui("icon", rt, -200, 200, 100, 100).AddComponent<Image>();
		popup.labelName = Label("labelName", rt, "", 0, 230);
		popup.labelType = Label("labelType", rt, "", 0, 190);
		popup.labelTarget = Label("labelTarget", Ui("rowTarget", rt, 0, 140, 400, 36).transform, "", 0, 0);
		popup.labelHealth = Label("labelHealth", Ui("rowHealth", rt, 0, 100, 400, 36).transform, "", 0, 0);
		popup.labelDamage = Label("labelDamage", Ui("rowDamage", rt, 0, 60, 400, 36).transform, "", 0, 0);
		popup.labelMoveSpeed = Label("labelMoveSpeed", Ui("rowMoveSpeed", rt, 0, 20, 400, 36).transform, "", 0, 0);
		popup.labelRange = Label("labelRange", Ui("rowRange", rt, 0, -20, 400, 36).transform, "", 0, 0);
		popup.labelDesc = Label("labelDesc", Ui("rowDesc", rt, 0, -60, 400, 36).transform, "", 0, 0);
		popup.btnUnlock = Button("btnUnlock", rt, null, -120, -150, 140, 60, popup.unlockUnit);
		popup.labelPrice = Label("labelPrice", popup.btnUnlock.transform, "", 0, 0);
		GameObject levelUp = Button("btnLevelUp", rt, null, 120, -150, 140, 60, popup.levelUp);
		// For the level-up button the popup keeps its Image as btnUpgrade, while for unlock it
		// keeps the whole GameObject as btnUnlock.
		popup.btnUpgrade = levelUp.GetComponent<Image>();
		popup.labelUpgrade = Label("labelUpgrade", levelUp.transform, "", 0, 0);
		popup.labelStar = Label("labelStar", rt, "", 120, -200);
		popup.labelNote = Label("labelNote", rt, "", 0, -240);
		Button("btnResetStar", rt, "Reset stars", -120, -200, 140, 60, popup.resetStar);
		Button("btnCloseUpgrade", rt, "X", 250, 250, 140, 60, popup.closeParent);
	}

	static void RegisterPrefabs()
	{
		Resources.RegisterPrefab("Prefabs/Panel/PanelRate", () =>
		{
			GameObject go = Ui("PanelRate", null, 0, 0, 0, 0, true);
			go.AddComponent<Image>();
			PanelRate rate = go.AddComponent<PanelRate>();
			Label("labelRate", go.transform, "Do you enjoy the game? Rate it!", 0, 100);
			// The three choices reach PanelRate.onClick as 0 for Rate, 1 for Later and 2 for
			// Never.
			Button("btnRate", go.transform, "Rate", -200, -100, 140, 60, () => rate.onClick(0));
			Button("btnLater", go.transform, "Later", 0, -100, 140, 60, () => rate.onClick(1));
			Button("btnNever", go.transform, "Never", 200, -100, 140, 60, () => rate.onClick(2));
			return go;
		});
		Resources.RegisterPrefab("Images/Icon/Unlock", () =>
		{
			GameObject go = Ui("Unlock", null, 0, 0, 0, 0, true);
			go.AddComponent<Image>();
			UnlockUnit unlock = go.AddComponent<UnlockUnit>();
			unlock.iconHero = Ui("iconHero", go.transform, 0, 80, 100, 100).AddComponent<Image>();
			unlock.txtLabel = Label("txtLabel", go.transform, "", 0, 0);
			Button("btnAccept", go.transform, "OK", 0, -100, 140, 60, unlock.accept);
			return go;
		});
		Resources.RegisterPrefab("Prefabs/Scene/BuyStamina", () =>
		{
			GameObject go = Ui("BuyStamina", null, 0, 0, 0, 0, true);
			go.AddComponent<Image>();
			InforBoard board = go.AddComponent<InforBoard>();
			board.textShow = Label("textShow", go.transform, "", 0, 100);
			Button("btnBuyFood", go.transform, "10 food: 50 diamonds", -120, -50, 140, 60, board.buy);
			board.btnFreeVideo = Button("btnFreeVideo", go.transform, "Watch video: 1 food", 120, -50, 140, 60, board.getFreeStamina);
			// The video offer starts hidden, so at first only the paid button and the close button
			// show.
			board.btnFreeVideo.SetActive(false);
			Button("btnCloseFood", go.transform, "X", 250, 150, 140, 60, board.close);
			return go;
		});
		Resources.RegisterPrefab("Prefabs/Tutorial/TutUpgrade", () =>
		{
			GameObject go = Ui("TutUpgrade", null, 0, 0, 0, 0, true);
			TutorialScript tut = go.AddComponent<TutorialScript>();
			Label("labelTut", go.transform, "Your units can be upgraded now!", 0, 0);
			// The tutorial's Upgrade button sits at (510, -270), the same spot as the map's
			// btnUpgrade.
			Button("btnTutUpgrade", go.transform, "Upgrade", 510, -270, 140, 60, tut.showUpgrade);
			return go;
		});
		Resources.RegisterPrefab("Prefabs/Panel/CellFreeGift", () =>
		{
			GameObject go = Ui("CellFreeGift", null, 0, 0, 700, 100);
			CellFreeGift cell = go.AddComponent<CellFreeGift>();
			// Entry 0 is left null; entries 1 and 2 are the Invite and Video icons.
			cell.sprIcon = new Sprite[] { null, Resources.Load<Sprite>("Images/Icon/Invite"), Resources.Load<Sprite>("Images/Icon/Video") };
			cell.imgIcon = Ui("imgIcon", go.transform, -300, 0, 80, 80).AddComponent<Image>();
			cell.txtName = Label("txtName", go.transform, "", -100, 20);
			cell.txtTime = Label("txtTime", go.transform, "", -100, -20);
			cell.txtBtn = Label("txtBtn", Button("btnGift", go.transform, null, 270, 0, 140, 60, cell.onClick).transform, "", 0, 0);
			return go;
		});
		Resources.RegisterPrefab("Prefabs/Panel/PanelFreeGift", () =>
		{
			GameObject go = Ui("PanelFreeGift", null, 0, 0, 0, 0, true);
			go.AddComponent<Image>();
			PanelFreeGift gift = go.AddComponent<PanelFreeGift>();
			Label("labelFreeGift", go.transform, "Free gifts", 0, 250);
			GameObject scroll = Ui("ScrollView", go.transform, 0, 0, 760, 400);
			ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
			scrollRect.viewport = (RectTransform)Ui("Viewport", scroll.transform, 0, 0, 760, 400).transform;
			scrollRect.content = (RectTransform)Ui("lGoup", scrollRect.viewport, 0, 0, 760, 400).transform;
			// The 700 x 100 cells match the CellFreeGift prefab's size, one cell per gift row.
			scrollRect.content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(700, 100);
			gift.lGoup = scrollRect.content.gameObject;
			EventTrigger.Entry beginDrag = new EventTrigger.Entry();
			beginDrag.eventID = EventTriggerType.BeginDrag;
			// The listener drops the event data and only calls OnBeginDrag.
			beginDrag.callback.AddListener(data => gift.OnBeginDrag());
			scroll.AddComponent<EventTrigger>().triggers.Add(beginDrag);
			Button("btnCloseGift", go.transform, "X", 480, 250, 140, 60, gift.onClose);
			return go;
		});
		Resources.RegisterPrefab("Prefabs/Panel/PopupShop", () =>
		{
			GameObject go = Ui("PopupShop", null, 0, 0, 0, 0, true);
			go.AddComponent<Image>();
			PopupShop shop = go.AddComponent<PopupShop>();
			shop.lstProduct = new DiamonProduct[6];
			for (int i = 0; i < 6; i++)
			{
				// The copy gives each button's lambda its own index; capturing i would leave every
				// button with the loop's final value, 6.
				int index = i;
				// Six cards in a 3 x 2 grid: column i % 3 gives x -300, 0 or 300 and row i / 3
				// gives y 100 or -120, so card 4 sits at (0, -120).
				GameObject card = Button("product" + i, go.transform, null, -300 + 300 * (i % 3), 100 - 220 * (i / 3), 140, 60, () => shop.buyDiamon(index));
				DiamonProduct product = card.AddComponent<DiamonProduct>();
				product.labelDiamon = Label("productDiamon", card.transform, "", 0, 40);
				product.labelTitle = Label("productTitle", card.transform, "", 0, 0);
				product.labelPrice = Label("productPrice", card.transform, "", 0, -40);
				shop.lstProduct[i] = product;
			}
			Button("btnCloseShop", go.transform, "X", 500, 270, 140, 60, shop.close);
			return go;
		});
	}

	static Image Hidden(Image image)
	{
		image.gameObject.SetActive(false);
		return image;
	}
}
