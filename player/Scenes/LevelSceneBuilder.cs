// Builds the LevelScene scene and registers the prefabs it loads: the objects, components and field
// values the level map's scripts look up or bind, with the buttons wired as the scene wires them;
// Shared makes what the battle scene uses too.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class LevelSceneBuilder
{
	public static void Register()
	{
		Application.RegisterScene("LevelScene", Build);
	}

	static void Build()
	{
		RegisterPrefabs();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 3.2f;

		RectTransform canvas = NewCanvas("Canvas", 0);
		LevelScene scene = new GameObject("Script").AddComponent<LevelScene>();

		// The map: 2272x1280 from the canvas's lower left; levels snake up it ten to a row.
		scene.content = Ui("content", canvas, 0, 0, 2272, 1280, Vector2.zero);
		scene.content.pivot = Vector2.zero;
		for (int n = 1; n <= 61; n++)
			LevelButton(scene.content, n);

		RectTransform board = Ui("InforBoard", canvas, 0, 285, 800, 60);
		InforBoard inforBoard = board.gameObject.AddComponent<InforBoard>();
		board.gameObject.AddComponent<Animator>();
		inforBoard.labelDiamon = Label("labelDiamon", board, -320, 0, "");
		Btn("btnShop", board, -250, 0, "+", () => scene.addPrefabToCanvasPopup("Prefabs/Panel/PopupShop"));
		inforBoard.labelStamina = Label("labelStamina", board, -130, 0, "");
		Btn("btnFood", board, -60, 0, "+", inforBoard.buyStamina);
		inforBoard.labelStar = Label("labelStar", board, 60, 0, "");
		Button freeGold = Btn("btnFreeGold", board, 250, 0, "Free gold", inforBoard.getBonus);
		inforBoard.labelFreeGold = Label("labelFreeGold", freeGold.transform, 0, -40, "");

		Btn("btnSetting", canvas, 510, 280, "Setting", scene.showSetting);
		scene.btnUpgrade = Btn("btnUpgrade", canvas, 510, -270, "Upgrade", scene.showUpgrade).gameObject;
		Btn("btnFreeGift", canvas, 510, -180, "Free gift", () =>
		{
			scene.showFreeGift();
			scene.addPrefabToCanvasPopup("Prefabs/Panel/PanelFreeGift").GetComponent<PanelFreeGift>().init();
		});
		scene.btnMoregame = Btn("btnMoregame", canvas, 510, -90, "More games", scene.moreGame).gameObject;

		// The upgrade panel: the unit list beside the unit popup.
		RectTransform upgrade = Stretch("contentUpgrade", canvas);
		upgrade.gameObject.AddComponent<Image>();
		scene.contentUpgrade = upgrade.gameObject;
		scene.contentUnit = Ui("contentUnit", upgrade, -280, 0, 500, 500);
		scene.contentUnit.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(100, 120);
		UnitPopup(upgrade);
		upgrade.gameObject.SetActive(false);

		RectTransform setting = Stretch("popupSetting", canvas);
		setting.gameObject.AddComponent<Image>();
		PopupSetting popupSetting = setting.gameObject.AddComponent<PopupSetting>();
		popupSetting.btnMusic = Ui("knobMusic", Btn("btnMusic", setting, 0, 80, "Music", popupSetting.musicClick).transform, 36, 0, 40, 40);
		popupSetting.btnSfx = Ui("knobSfx", Btn("btnSfx", setting, 0, 0, "Sound", popupSetting.sfxClick).transform, 36, 0, 40, 40);
		Btn("btnReset", setting, 0, -80, "Reset game", popupSetting.reset);
		Btn("btnCloseSetting", setting, 250, 200, "X", popupSetting.close);
		scene.popupSetting = setting.gameObject;
		setting.gameObject.SetActive(false);

		Stretch("Panel", NewCanvas("CanvasPopup", 5));

		Shared("background");
	}

	/// <summary>
	/// What the level map and the battle both use: the prefabs of the troop picker item, the toast,
	/// the loading label and the sound pool, and the objects kept across scenes, made once by the
	/// first scene (its music playing).
	/// </summary>
	internal static void Shared(string musicClip)
	{
		Resources.RegisterPrefab("Prefabs/LevelScene/UnitItem", () =>
		{
			RectTransform rt = Ui("UnitItem", null, 0, 0, 100, 120);
			UnitSelect unit = rt.gameObject.AddComponent<UnitSelect>();
			rt.gameObject.AddComponent<Button>().onClick.AddListener(unit.unitSelect);
			unit.icon = rt.gameObject.AddComponent<Image>();
			unit.focus = Hidden(Ui("focus", rt, 0, 0, 100, 120).gameObject.AddComponent<Image>());
			unit.imgLock = Hidden(Ui("imgLock", rt, 0, 0, 50, 50).gameObject.AddComponent<Image>());
			unit.point = Label("point", rt, 30, 40, "");
			unit.labelLv = Label("labelLv", rt, 0, -50, "");
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Scene/ToastMsg", () =>
		{
			RectTransform rt = NewCanvas("ToastMsg", 20);
			ToastMsg toast = rt.gameObject.AddComponent<ToastMsg>();
			toast.canvas = rt.GetComponent<Canvas>();
			toast.animmator = rt.gameObject.AddComponent<Animator>();
			toast.textUI = Label("toastText", rt, 0, -200, "");
			toast.layoutElement = toast.textUI.gameObject.AddComponent<LayoutElement>();
			toast.animmator.AddClip("Toast", 1, "eventDestroy"); // the Toast clip ends by removing the toast
			toast.animmator.Play("Toast");
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Scene/Loading", () => Label("Loading", null, 0, 0, "Loading...").gameObject);
		Resources.RegisterPrefab("Prefabs/Sound/SFXPool", () =>
		{
			GameObject go = new GameObject("SFXPool");
			go.AddComponent<SFXPool>().sourceClip = go.AddComponent<AudioSource>();
			return go;
		});
		if (GameObject.Find("CanvasLoading") == null)
		{
			RectTransform loading = NewCanvas("CanvasLoading", 10);
			LoadingScene loadingScene = loading.gameObject.AddComponent<LoadingScene>();
			loadingScene.loadingObj = Label("loadingObj", loading, 0, 0, "Loading...").gameObject;
			loadingScene.loadingObj.SetActive(false);
		}
		if (GameObject.Find("GGSoundManager") == null)
		{
			GameObject sound = new GameObject("GGSoundManager");
			AudioSource music = sound.AddComponent<AudioSource>();
			music.clip = Resources.Load<AudioClip>("Sounds/" + musicClip);
			music.loop = true;
			music.Play();
			GGSoundManagerEditor editor = sound.AddComponent<GGSoundManagerEditor>();
			editor.sourceAudio = music;
			editor.poolSFX = Resources.Load("Prefabs/Sound/SFXPool") as GameObject;
		}
	}

	static void LevelButton(RectTransform content, int n)
	{
		int row = (n - 1) / 10, col = (n - 1) % 10;
		if (row % 2 == 1)
			col = 9 - col;
		RectTransform rt = Ui("Level" + n, content, 150 + col * 220, 120 + row * 190, 100, 100, Vector2.zero);
		LevelItem item = rt.gameObject.AddComponent<LevelItem>();
		item.icon = rt.gameObject.AddComponent<Image>();
		rt.gameObject.AddComponent<Button>().onClick.AddListener(item.levelClicked);
		item.labelLevel = Label("labelLevel", rt, 0, 0, "");
		item.star = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			item.star[i] = Ui("star" + (i + 1), rt, -30 + 30 * i, -60, 30, 30).gameObject;
			Label("lit", item.star[i].transform, 0, 0, "\u2605").gameObject.SetActive(false);
			item.star[i].SetActive(false);
		}
		item.arrow = Label("arrow", rt, 0, 70, "\u25BC").gameObject;
		item.arrow.SetActive(false);
		rt.gameObject.SetActive(false);
	}

	static void UnitPopup(RectTransform parent)
	{
		RectTransform rt = Ui("PopupUpLevelHero", parent, 250, 0, 560, 560);
		PopupUpLevelHero popup = rt.gameObject.AddComponent<PopupUpLevelHero>();
		popup.icon = Ui("icon", rt, -200, 200, 100, 100).gameObject.AddComponent<Image>();
		popup.labelName = Label("labelName", rt, 0, 230, "");
		popup.labelType = Label("labelType", rt, 0, 190, "");
		popup.labelTarget = Label("labelTarget", Ui("rowTarget", rt, 0, 140, 400, 36), 0, 0, "");
		popup.labelHealth = Label("labelHealth", Ui("rowHealth", rt, 0, 100, 400, 36), 0, 0, "");
		popup.labelDamage = Label("labelDamage", Ui("rowDamage", rt, 0, 60, 400, 36), 0, 0, "");
		popup.labelMoveSpeed = Label("labelMoveSpeed", Ui("rowMoveSpeed", rt, 0, 20, 400, 36), 0, 0, "");
		popup.labelRange = Label("labelRange", Ui("rowRange", rt, 0, -20, 400, 36), 0, 0, "");
		popup.labelDesc = Label("labelDesc", Ui("rowDesc", rt, 0, -60, 400, 36), 0, 0, "");
		popup.btnUnlock = Btn("btnUnlock", rt, -120, -150, null, popup.unlockUnit).gameObject;
		popup.labelPrice = Label("labelPrice", popup.btnUnlock.transform, 0, 0, "");
		Button levelUp = Btn("btnLevelUp", rt, 120, -150, null, popup.levelUp);
		popup.btnUpgrade = levelUp.GetComponent<Image>();
		popup.labelUpgrade = Label("labelUpgrade", levelUp.transform, 0, 0, "");
		popup.labelStar = Label("labelStar", rt, 120, -200, "");
		popup.labelNote = Label("labelNote", rt, 0, -240, "");
		Btn("btnResetStar", rt, -120, -200, "Reset stars", popup.resetStar);
		Btn("btnCloseUpgrade", rt, 250, 250, "X", popup.closeParent);
	}

	static void RegisterPrefabs()
	{
		Resources.RegisterPrefab("Prefabs/Panel/PanelRate", () =>
		{
			RectTransform rt = Stretch("PanelRate", null);
			rt.gameObject.AddComponent<Image>();
			PanelRate rate = rt.gameObject.AddComponent<PanelRate>();
			Label("labelRate", rt, 0, 100, "Do you enjoy the game? Rate it!");
			Btn("btnRate", rt, -200, -100, "Rate", () => rate.onClick(0));
			Btn("btnLater", rt, 0, -100, "Later", () => rate.onClick(1));
			Btn("btnNever", rt, 200, -100, "Never", () => rate.onClick(2));
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Images/Icon/Unlock", () =>
		{
			RectTransform rt = Stretch("Unlock", null);
			rt.gameObject.AddComponent<Image>();
			UnlockUnit unlock = rt.gameObject.AddComponent<UnlockUnit>();
			unlock.iconHero = Ui("iconHero", rt, 0, 80, 100, 100).gameObject.AddComponent<Image>();
			unlock.txtLabel = Label("txtLabel", rt, 0, 0, "");
			Btn("btnAccept", rt, 0, -100, "OK", unlock.accept);
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Scene/BuyStamina", () =>
		{
			RectTransform rt = Stretch("BuyStamina", null);
			rt.gameObject.AddComponent<Image>();
			InforBoard board = rt.gameObject.AddComponent<InforBoard>();
			board.textShow = Label("textShow", rt, 0, 100, "");
			Btn("btnBuyFood", rt, -120, -50, "10 food: 50 diamonds", board.buy);
			board.btnFreeVideo = Btn("btnFreeVideo", rt, 120, -50, "Watch video: 1 food", board.getFreeStamina).gameObject;
			board.btnFreeVideo.SetActive(false);
			Btn("btnCloseFood", rt, 250, 150, "X", board.close);
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Tutorial/TutUpgrade", () =>
		{
			RectTransform rt = Stretch("TutUpgrade", null);
			TutorialScript tut = rt.gameObject.AddComponent<TutorialScript>();
			Label("labelTut", rt, 0, 0, "Your units can be upgraded now!");
			Btn("btnTutUpgrade", rt, 510, -270, "Upgrade", tut.showUpgrade);
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Panel/CellFreeGift", () =>
		{
			RectTransform rt = Ui("CellFreeGift", null, 0, 0, 700, 100);
			CellFreeGift cell = rt.gameObject.AddComponent<CellFreeGift>();
			cell.sprIcon = new Sprite[] { null, Resources.Load<Sprite>("Images/Icon/Invite"), Resources.Load<Sprite>("Images/Icon/Video") };
			cell.imgIcon = Ui("imgIcon", rt, -300, 0, 80, 80).gameObject.AddComponent<Image>();
			cell.txtName = Label("txtName", rt, -100, 20, "");
			cell.txtTime = Label("txtTime", rt, -100, -20, "");
			cell.txtBtn = Label("txtBtn", Btn("btnGift", rt, 270, 0, null, cell.onClick).transform, 0, 0, "");
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Panel/PanelFreeGift", () =>
		{
			RectTransform rt = Stretch("PanelFreeGift", null);
			rt.gameObject.AddComponent<Image>();
			PanelFreeGift gift = rt.gameObject.AddComponent<PanelFreeGift>();
			Label("labelFreeGift", rt, 0, 250, "Free gifts");
			RectTransform scroll = Ui("ScrollView", rt, 0, 0, 760, 400);
			ScrollRect scrollRect = scroll.gameObject.AddComponent<ScrollRect>();
			scrollRect.viewport = Ui("Viewport", scroll, 0, 0, 760, 400);
			scrollRect.content = Ui("lGoup", scrollRect.viewport, 0, 0, 760, 400);
			scrollRect.content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(700, 100);
			gift.lGoup = scrollRect.content.gameObject;
			EventTrigger.Entry beginDrag = new EventTrigger.Entry();
			beginDrag.eventID = EventTriggerType.BeginDrag;
			beginDrag.callback.AddListener(data => gift.OnBeginDrag());
			scroll.gameObject.AddComponent<EventTrigger>().triggers.Add(beginDrag);
			Btn("btnCloseGift", rt, 480, 250, "X", gift.onClose);
			return rt.gameObject;
		});
		Resources.RegisterPrefab("Prefabs/Panel/PopupShop", () =>
		{
			RectTransform rt = Stretch("PopupShop", null);
			rt.gameObject.AddComponent<Image>();
			PopupShop shop = rt.gameObject.AddComponent<PopupShop>();
			shop.lstProduct = new DiamonProduct[6];
			for (int i = 0; i < 6; i++)
			{
				int index = i;
				Button card = Btn("product" + i, rt, -300 + 300 * (i % 3), 100 - 220 * (i / 3), null, () => shop.buyDiamon(index));
				DiamonProduct product = card.gameObject.AddComponent<DiamonProduct>();
				product.labelDiamon = Label("productDiamon", card.transform, 0, 40, "");
				product.labelTitle = Label("productTitle", card.transform, 0, 0, "");
				product.labelPrice = Label("productPrice", card.transform, 0, -40, "");
				shop.lstProduct[i] = product;
			}
			Btn("btnCloseShop", rt, 500, 270, "X", shop.close);
			return rt.gameObject;
		});
	}

	internal static RectTransform NewCanvas(string name, int order)
	{
		GameObject go = new GameObject(name);
		RectTransform rt = go.AddComponent<RectTransform>();
		go.AddComponent<Canvas>().sortingOrder = order;
		CanvasScaler scaler = go.AddComponent<CanvasScaler>();
		scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		scaler.referenceResolution = new Vector2(1136, 640);
		return rt;
	}

	static RectTransform Ui(string name, Transform parent, float x, float y, float w, float h, Vector2? anchor = null)
	{
		RectTransform rt = new GameObject(name).AddComponent<RectTransform>();
		if (parent != null)
			rt.SetParent(parent, false);
		rt.anchorMin = rt.anchorMax = anchor ?? new Vector2(0.5f, 0.5f);
		rt.sizeDelta = new Vector2(w, h);
		rt.anchoredPosition = new Vector2(x, y);
		return rt;
	}

	static RectTransform Stretch(string name, Transform parent)
	{
		RectTransform rt = Ui(name, parent, 0, 0, 0, 0, Vector2.zero);
		rt.anchorMax = Vector2.one;
		return rt;
	}

	static Text Label(string name, Transform parent, float x, float y, string text)
	{
		Text t = Ui(name, parent, x, y, 240, 36).gameObject.AddComponent<Text>();
		t.text = text;
		t.raycastTarget = false;
		return t;
	}

	static Button Btn(string name, Transform parent, float x, float y, string caption, UnityAction onClick)
	{
		RectTransform rt = Ui(name, parent, x, y, 140, 60);
		rt.gameObject.AddComponent<Image>();
		Button button = rt.gameObject.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		if (caption != null)
			Label(name, rt, 0, 0, caption);
		return button;
	}

	static Image Hidden(Image image)
	{
		image.gameObject.SetActive(false);
		return image;
	}
}
