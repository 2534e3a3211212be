/*
 * Runs one battle level. Start builds the unit picker and loads the map JSON for
 * UserModel.currentLevel. It places scenery and enemy units, then leaves everything paused with
 * endGame set. The player picks a lineup in the troop panel, and btnAttack turns it into lstCard,
 * resumes the units and starts the clock. Taps and long presses then flow through OnPointerDown,
 * Update and OnPointerUp into requestUnit, which spends pointMe and spawns from the object pools
 * via initPlayer. Each frame, Update applies queued lstAction damage, counts down timeGame, checks
 * the mission goal and the out-of-points loss, and ends the battle through win, lose or the buy
 * panels.
 */
using AssemblyCSharp;
using weldarel;
using weldarel.util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BattleGame : ADownload
{
	public ToolTipChild tipDesc;

	public GameObject rangeObj;

	public LoadingBattle loadingBattle;

	public GameObject[] btnUnit;

	public GameObject areaDrag;

	public Text txtPoint;

	public Text txtTime;

	/// <summary>
	/// Deploy points the player can still spend. It is set from the map's "point" value, lowered by
	/// each drop in requestUnit and raised by showGold and buyPoint.
	/// </summary>
	public int pointMe;

	private string logBattle;

	public GameObject eventObj;

	public GameObject tempEnemy;

	public GameObject areaEnemy;

	public GameObject contentUnitItem;

	public Grid gridMap;

	public Grid gridMapGround2;

	public Grid gridMapFly;

	public CameraMove cameraMove;

	public GameObject mapGen;

	public GameObject[] lstObjView;

	public GameObject[] lstObjPlay;

	public GameObject[] lstObjTroop;

	public GameObject redZone;

	public GameObject contentUnit;

	public GameObject panelTroop;

	public GameObject panelBuyPoint;

	public GameObject panelBuySlot;

	public GameObject objFocus;

	public Animator aniTarget;

	public Animator toastGold;

	public Image[] star;

	/// <summary>
	/// Timed damage waiting to be applied. Update adds Time.deltaTime to each entry's tmpTime,
	/// applies the entry once tmpTime reaches time, and then removes it.
	/// </summary>
	public List<GGActionGame> lstAction = new List<GGActionGame>();

	/// <summary>
	/// Object pools keyed like getPrefabName: keys below 1000 are unit prefabs and keys from 1001
	/// up are skill effects. Inactive entries are free for reuse.
	/// </summary>
	public Dictionary<int, List<GameObject>> lstPool = new Dictionary<int, List<GameObject>>();

	/// <summary>
	/// Player-side units. initPlayer adds to it when team1 is true, and removeUnit, removeTeam and
	/// addTeam change it. lstUnit2 is the enemy side.
	/// </summary>
	public List<Unit> lstUnit1 = new List<Unit>();

	public List<Unit> lstUnit2 = new List<Unit>();

	/// <summary>
	/// Index of the selected card in both lstCard and btnUnit, or -1 when no card is selected. Many
	/// methods index lstCard with it directly, so they need it to be a valid index.
	/// </summary>
	public int currentUnit = -1;

	/// <summary>
	/// Seconds left in the battle. Update lowers it while endGame is false, addTime adds 60, and
	/// its value at a win scales the pushed score.
	/// </summary>
	private float timeGame = 180f;

	private int pointAdd = 1;

	public int pointTotal = 60;

	private int maxPoint = 30;

	/// <summary>
	/// Set once the point top-up from buyPoint has been granted. It allows one top-up per battle
	/// and stops the low-HP offer in Update from repeating.
	/// </summary>
	private bool goldBuy;

	/// <summary>
	/// Set once extra time has been bought. A second time-out then goes straight to lose instead of
	/// showing the time-up panel.
	/// </summary>
	private bool timeBuy;

	/// <summary>
	/// Unpaused seconds spent in the out-of-points state. Update resets it to 0 whenever that state
	/// ends.
	/// </summary>
	private float tmpTimeLose;

	/// <summary>
	/// True while the battle is stopped. Update then only refreshes the point label, and
	/// requestUnit and selectUnit return early. It is true from Start until btnAttack.
	/// </summary>
	private bool endGame;

	/// <summary>
	/// Battle cards built by btnAttack in lineup order, so card i belongs to button i. requestUnit
	/// raises their pointUnit after each drop.
	/// </summary>
	private List<UnitModel> lstCard = new List<UnitModel>();

	/// <summary>
	/// Number of drops per card id during this battle, counted in requestUnit.
	/// </summary>
	public Dictionary<int, int> lstUnitUse = new Dictionary<int, int>();

	/// <summary>
	/// Goal checked by Update. Start overwrites it with the map's "mission" value.
	/// </summary>
	public MissionType mission = MissionType.Clear_King;

	public Text labelDiamon;

	/// <summary>
	/// Cost of the cheapest card in the lineup, set in btnAttack. When pointMe falls below it, no
	/// card can be afforded.
	/// </summary>
	private int minPointLose;

	public Text labelMission;

	/// <summary>
	/// Sum of maxHp of the enemy units created in Start. It is the base for percentHpLeft.
	/// </summary>
	private float totalHpEnemy;

	/// <summary>
	/// Time.time at the last press while a card was selected. OnPointerUp uses it to accept only
	/// releases within one second.
	/// </summary>
	private float timeTouch;

	/// <summary>
	/// World position of the pointer at press, with z forced to 0. It is compared against the
	/// current position for both the tap and the long-press tests.
	/// </summary>
	private Vector3 lastPosMouse;

	private float t;

	/// <summary>
	/// How long the pointer has stayed within 0.2 units of the press point. After 0.5 seconds, the
	/// press counts as a long press.
	/// </summary>
	private float timeMouse;

	/// <summary>
	/// Id of the pointer that is down, or -99 when none is. Update reads -99 as no press.
	/// </summary>
	private int pointerId = -99;

	/// <summary>
	/// Units currently highlighted by a spell's aiming circle. Their focus flag is cleared before
	/// the list is replaced or dropped.
	/// </summary>
	private List<Unit> lstUnitFocus = new List<Unit>();

	private bool autoDrop;

	/// <summary>
	/// True while a spell card is being aimed after a long press.
	/// </summary>
	private bool useSpell;

	/// <summary>
	/// Pooled spell object taken for aiming. Its Unit gives the range data, and it is deactivated
	/// to return it to the pool when aiming ends.
	/// </summary>
	private GameObject clone;

	/// <summary>
	/// Fills the unit picker, preloads pools, loads the level map and ends paused. Nothing moves
	/// until btnAttack or resumeGame clears endGame.
	/// </summary>
	private void Start()
	{
		// The first-time tutorial is scheduled 3.3 seconds in, after the scene has been built.
		base.Invoke("showTutorial", 3.3f);
		GGSoundManager.getInstance().resumeMusic();
		UserModel.loadData();
		// Starts the pool coroutines. When they finish they hide the loading screen and call
		// runBattle.
		preLoadResources();
		// Units locked by level or by diamonds are held back in lockedIndexes and added after the
		// unlocked ones, so locked items come last in the picker.
		List<int> lockedIndexes = new List<int>();
		for (int i = 0; i < UserModel.lstUnitData.Count; i++)
		{
			UnlockType unlockType = UserModel.lstUnitData[i].unlock;
			if (unlockType.mType == UnlockType.TYPE.LEVEL)
			{
				int unlockLevel = unlockType.data;
				if (unlockLevel > UserModel.levelMap)
				{
					lockedIndexes.Add(i);
				}
				else
				{
					UnityEngine.Object itemPrefab = Resources.Load("Prefabs/LevelScene/UnitItem");
					GameObject item = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
					item.transform.parent = this.contentUnit.transform;
					item.transform.localScale = Vector3.one;
					item.GetComponent<UnitSelect>().init(UserModel.lstUnitData[i]);
					item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
				}
			}
			else if (unlockType.mType == UnlockType.TYPE.DIAMON)
			{
				if (!UserModel.isUnlock(UserModel.lstUnitData[i].id))
				{
					lockedIndexes.Add(i);
				}
				else
				{
					UnityEngine.Object itemPrefab = Resources.Load("Prefabs/LevelScene/UnitItem");
					GameObject item = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
					item.transform.parent = this.contentUnit.transform;
					item.transform.localScale = Vector3.one;
					item.GetComponent<UnitSelect>().init(UserModel.lstUnitData[i]);
					item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
				}
			}
		}
		for (int j = 0; j < lockedIndexes.Count; j++)
		{
			UnityEngine.Object itemPrefab = Resources.Load("Prefabs/LevelScene/UnitItem");
			GameObject item = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
			item.transform.parent = this.contentUnit.transform;
			item.transform.localScale = Vector3.one;
			item.GetComponent<UnitSelect>().init(UserModel.lstUnitData[lockedIndexes[j]]);
			item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		}
		// When the description tooltip is destroyed, its callback runs hideDesc so the tooltip's
		// parent is hidden as well.
		this.tipDesc.destroyCB = new CallFunc(new CallFunc.CallBack2(this.hideDesc), string.Empty);
		Transform groundParent = this.areaEnemy.transform.FindChild("Ground");
		// Map data is loaded only for levels above 0. Otherwise pointTotal and mission keep their
		// field defaults.
		if (UserModel.currentLevel > 0)
		{
			TextAsset textAsset = Resources.Load("Database/Map/" + UserModel.currentLevel) as TextAsset;
			SimpleJSON.JSONNode mapData = SimpleJSON.JSON.Parse(textAsset.text);
			SimpleJSON.JSONArray objects = mapData["Objects"].AsArray;
			string backgroundName = mapData["background"].Value;
			GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = Util.createSprite("Images/BattleScene/Background/" + backgroundName);
			this.pointTotal = mapData["point"].AsInt;
			this.mission = (MissionType)mapData["mission"].AsInt;
			SimpleJSON.JSONArray blockUnits = mapData["blockUnit"].AsArray;
			for (int k = 0; k < blockUnits.Count; k++)
			{
				UserModel.lstUnitBlock.Add(blockUnits[k].AsInt);
			}
			for (int l = 0; l < objects.Count; l++)
			{
				int objectId = objects[l]["id"].AsInt;
				float posX = objects[l]["posX"].AsFloat;
				float posY = objects[l]["posY"].AsFloat;
				int level = objects[l]["level"].AsInt;
				// A level of -1 marks scenery rather than an enemy. Its id picks the Object
				// prefab, and id -1 goes under areaEnemy's Ground child while all others go under
				// mapGen.
				if (level == -1)
				{
					UnityEngine.Object objectPrefab = Resources.Load("Prefabs/Object/Object" + objectId);
					GameObject sceneryObject = UnityEngine.Object.Instantiate(objectPrefab) as GameObject;
					sceneryObject.transform.localScale = Vector3.one;
					if (objectId == -1)
					{
						sceneryObject.transform.parent = groundParent;
					}
					else
					{
						sceneryObject.transform.parent = this.mapGen.transform;
					}
					sceneryObject.transform.position = new Vector3(posX, posY);
					float scaleX = objects[l]["scaleX"].AsFloat;
					float scaleY = objects[l]["scaleY"].AsFloat;
					sceneryObject.transform.localScale = new Vector3(scaleX, scaleY, 1f);
					ObjectBlock block = sceneryObject.GetComponent<ObjectBlock>();
					if (block != null)
					{
						block.createColider();
					}
				}
				else
				{
					// Enemy units start at the map's level. Spells return null from initPlayer, so
					// they add no HP to totalHpEnemy.
					Unit unit = this.initPlayer(false, objectId, new Vector3(posX, posY), level);
					if (unit != null)
					{
						this.totalHpEnemy += unit.maxHp;
					}
				}
			}
		}
		if (this.mission == MissionType.Clear_All)
		{
			this.labelMission.text = "Destroy all enemies";
		}
		else if (this.mission == MissionType.Clear_King)
		{
			this.labelMission.text = "Destroy King Tower";
		}
		else if (this.mission == MissionType.Clear_Resource)
		{
			this.labelMission.text = "Destroy Prisons";
		}
		this.timeBuy = false;
		this.goldBuy = false;
		UserModel.slotAdd = false;
		// The full point budget is granted here, before the player picks a lineup.
		this.pointMe = this.pointTotal;
		// Battle begins stopped. btnAttack later clears endGame and re-enables units.
		this.endGame = true;
		this.pauseAll();
	}

	/// <summary>
	/// Returns the enemy HP still left as a percentage of the starting total.
	/// Example: 300 of 1000 left gives 30. If totalHpEnemy is 0, this divides by zero.
	/// </summary>
	public float percentHpLeft()
	{
		float hpLeft = 0f;
		for (int i = 0; i < this.lstUnit2.Count; i++)
		{
			hpLeft += this.lstUnit2[i].health;
		}
		return hpLeft / this.totalHpEnemy * 100f;
	}

	/// <summary>
	/// Sets endGame and disables every unit on both sides, which stops their Unity updates.
	/// resumeGame reverses both steps.
	/// </summary>
	public void pauseGame()
	{
		this.endGame = true;
		this.pauseAll();
	}

	public void resumeGame()
	{
		this.endGame = false;
		this.resumeAll();
	}

	/// <summary>
	/// Removes each listed unit from lstUnit1 when team1 is true, otherwise from lstUnit2. Units
	/// not in the list are ignored by List.Remove.
	/// </summary>
	public void removeTeam(bool team1, List<Unit> lstUnitRemove)
	{
		List<Unit> team = this.lstUnit1;
		if (!team1)
		{
			team = this.lstUnit2;
		}
		for (int i = 0; i < lstUnitRemove.Count; i++)
		{
			team.Remove(lstUnitRemove[i]);
		}
	}

	public void addTeam(bool team1, List<Unit> lstUnitAdd)
	{
		List<Unit> team = this.lstUnit1;
		if (!team1)
		{
			team = this.lstUnit2;
		}
		for (int i = 0; i < lstUnitAdd.Count; i++)
		{
			team.Add(lstUnitAdd[i]);
		}
	}

	/// <summary>
	/// Switches from the troop panel to the map view: view objects and unit buttons are hidden and
	/// the troop objects are shown.
	/// </summary>
	public void showView()
	{
		this.panelTroop.SetActive(false);
		for (int i = 0; i < this.lstObjView.Length; i++)
		{
			this.lstObjView[i].SetActive(false);
		}
		for (int j = 0; j < this.btnUnit.Length; j++)
		{
			this.btnUnit[j].SetActive(false);
		}
		for (int k = 0; k < this.lstObjTroop.Length; k++)
		{
			this.lstObjTroop[k].SetActive(true);
		}
		this.contentUnitItem.SetActive(false);
	}

	/// <summary>
	/// Opens the lineup panel. It first credits stamina regenerated since the last saved tick. For
	/// example, with 600 seconds passed, STAMINA_CD 300, stamina 3 and MAX_STAMINA 5, the sum is 5,
	/// which is not above the max, so 2 is passed on. With stamina 4 the sum is 6 and 5 is passed
	/// on.
	/// </summary>
	public void showTroop()
	{
		if (UserModel.stamina < UserModel.MAX_STAMINA)
		{
			long lastTick = UserModel.getLastTick();
			DateTime beginDate = new DateTime(lastTick);
			long secondsPassed = Util.calculatingTimePass(beginDate);
			// staminaToAdd is the total after regen. Past MAX_STAMINA it is clamped to the maximum;
			// otherwise it becomes just the number of points regenerated. Either way it is passed
			// to addStaminaTime.
			int staminaToAdd = (int)secondsPassed / UserModel.STAMINA_CD + UserModel.stamina;
			if (staminaToAdd > UserModel.MAX_STAMINA)
			{
				staminaToAdd = UserModel.MAX_STAMINA;
			}
			else
			{
				staminaToAdd = (int)secondsPassed / UserModel.STAMINA_CD;
			}
			if (staminaToAdd > 0)
			{
				UserModel.addStaminaTime(staminaToAdd, true);
			}
		}
		this.hideRange();
		this.hideDesc(null);
		this.panelTroop.SetActive(true);
		for (int i = 0; i < this.lstObjTroop.Length; i++)
		{
			this.lstObjTroop[i].SetActive(false);
		}
		for (int j = 0; j < this.lstObjView.Length; j++)
		{
			this.lstObjView[j].SetActive(true);
		}
		for (int k = 0; k < this.btnUnit.Length; k++)
		{
			this.btnUnit[k].SetActive(true);
		}
		this.contentUnitItem.SetActive(true);
		// The point label is shown at once here, because Update also writes it every frame.
		this.txtPoint.text = string.Empty + this.pointMe;
		TutorialManager.showTroop(this);
		// With a saved lineup, the slot buttons are redrawn and one button is activated per chosen
		// unit.
		if (UserModel.lstUnit.Count > 0)
		{
			this.choseUnit();
			for (int l = 0; l < UserModel.lstUnit.Count; l++)
			{
				this.btnUnit[l].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Redraws the slot buttons from UserModel.lstUnit. Slots are first cleared; the last slot is
	/// left alone unless the extra slot was bought. Each chosen id then fills the next button with
	/// its UnitModel, or with null if the id is not in lstUnitData.
	/// </summary>
	public void choseUnit()
	{
		TutorialManager.choseTroop(this);
		int slotsToClear = this.btnUnit.Length;
		if (!UserModel.slotAdd)
		{
			slotsToClear--;
		}
		for (int i = 0; i < slotsToClear; i++)
		{
			this.btnUnit[i].GetComponent<UnitItem>().init(0, null);
		}
		int chosenIndex = 0;
		for (int j = 0; j < this.btnUnit.Length; j++)
		{
			if (chosenIndex == UserModel.lstUnit.Count)
			{
				break;
			}
			UnitModel dataShow = null;
			for (int k = 0; k < UserModel.lstUnitData.Count; k++)
			{
				if (UserModel.lstUnitData[k].id == UserModel.lstUnit[chosenIndex])
				{
					dataShow = UserModel.lstUnitData[k];
					break;
				}
			}
			this.btnUnit[j].GetComponent<UnitItem>().init(j, dataShow);
			chosenIndex++;
		}
	}

	/// <summary>
	/// Starts the battle. It needs at least one chosen unit. It logs a LevelStart analytics event,
	/// resumes units, hides empty slots and charges priceSlot diamonds if the extra slot was
	/// bought. It also builds lstCard in lineup order and selects card 0.
	/// </summary>
	public void btnAttack()
	{
		if (UserModel.lstUnit.Count == 0)
		{
			this.toastMsg("Please chose unit", ToastMsg.NORMAL_TIME);
		}
		else
		{
			UserModel.setCountToRate(1, true);
			Analytics.CustomEvent("LevelStart", new Dictionary<string, object>
			{
				{
					"level",
					UserModel.currentLevel
				}
			});
			TutorialManager.attack(this);
			this.redZone.GetComponent<Animator>().Play("Show");
			this.endGame = false;
			this.resumeAll();
			for (int i = 0; i < this.lstObjView.Length; i++)
			{
				this.lstObjView[i].SetActive(false);
			}
			for (int j = 0; j < this.lstObjTroop.Length; j++)
			{
				this.lstObjTroop[j].SetActive(false);
			}
			// Buttons whose icon is not active hold no unit and are hidden for the battle.
			for (int k = 0; k < this.btnUnit.Length; k++)
			{
				if (!this.btnUnit[k].GetComponent<UnitItem>().icon.IsActive())
				{
					this.btnUnit[k].SetActive(false);
				}
			}
			for (int l = 0; l < this.lstObjPlay.Length; l++)
			{
				this.lstObjPlay[l].SetActive(true);
			}
			if (!UserModel.slotAdd)
			{
				this.btnUnit[this.btnUnit.Length - 1].SetActive(false);
			}
			else
			{
				UserModel.diamon -= UserModel.priceSlot;
				UserModel.saveData();
			}
			this.panelTroop.SetActive(false);
			// Cards follow lineup order so that button index, lstCard index and currentUnit all
			// agree.
			for (int m = 0; m < UserModel.lstUnit.Count; m++)
			{
				for (int n = 0; n < UserModel.lstUnitData.Count; n++)
				{
					if (UserModel.lstUnitData[n].id == UserModel.lstUnit[m])
					{
						this.lstCard.Add(UserModel.lstUnitData[n]);
						break;
					}
				}
			}
			// endGame was cleared above, so selectUnit gets past its early return and selects the
			// first card.
			this.selectUnit(0);
			// minPointLose ends as the smallest pointUnit among the chosen units. For costs 5, 3
			// and 8 it becomes 3.
			this.minPointLose = UserModel.getUnit(UserModel.lstUnit[0]).pointUnit;
			for (int i = 0; i < UserModel.lstUnit.Count; i++)
			{
				if (this.minPointLose > UserModel.getUnit(UserModel.lstUnit[i]).pointUnit)
				{
					this.minPointLose = UserModel.getUnit(UserModel.lstUnit[i]).pointUnit;
				}
			}
			GameObject.Find("Main Camera").GetComponent<CameraMove>().zoomin();
		}
	}

	public void showTutorial()
	{
		TutorialManager.showTutorialFirst(this);
	}

	public void showBuy()
	{
		this.panelBuySlot.SetActive(true);
	}

	/// <summary>
	/// Works only while the slot panel is open. It marks the extra slot as bought and unlocks the
	/// last button. Diamonds are charged later, in btnAttack.
	/// </summary>
	public void buySlot()
	{
		if (this.panelBuySlot.activeSelf)
		{
			UserModel.slotAdd = true;
			this.btnUnit[this.btnUnit.Length - 1].GetComponent<UnitItem>().unlock();
		}
	}

	/// <summary>
	/// The first call opens the point panel. A call while the panel is shown grants 15 points once
	/// per battle and resumes play.
	/// </summary>
	public void buyPoint()
	{
		if (this.panelBuyPoint.activeSelf)
		{
			if (!this.goldBuy)
			{
				this.pointMe += 15;
				this.goldBuy = true;
				this.endGame = false;
				this.resumeAll();
			}
		}
		else
		{
			this.panelBuyPoint.SetActive(true);
		}
	}

	/// <summary>
	/// With 120 seconds or less left, a reset popup is shown. With more time left, the battle is
	/// paused and lost at once.
	/// </summary>
	public void reset()
	{
		if (this.timeGame <= 120f)
		{
			this.addPrefabToCanvasPopup("Prefabs/Scene/PopupReset");
		}
		else
		{
			this.pauseGame();
			this.lose();
		}
	}

	public void quit()
	{
		GGSoundManager.getInstance().resumeMusic();
		this.LoadScene("LevelScene");
	}

	/// <summary>
	/// Buys 60 extra seconds once per battle for priceTime diamonds and resumes play. If diamonds
	/// are short, the shop opens instead.
	/// </summary>
	public void addTime()
	{
		if (!this.timeBuy)
		{
			if (UserModel.priceTime <= UserModel.diamon)
			{
				UserModel.diamon -= UserModel.priceTime;
				this.timeGame += 60f;
				this.timeBuy = true;
				this.endGame = false;
				this.resumeAll();
				UserModel.saveData();
			}
			else
			{
				this.showShop();
			}
		}
	}

	/// <summary>
	/// Shows the win panel, grants one stamina and pushes a score of level times seconds left. For
	/// example, level 5 with 100.4 seconds left gives 502. On the first clear of a new level,
	/// levelMap is raised and the first unit unlocked at that level is stored in newUnit.
	/// </summary>
	public void win()
	{
		UnityEngine.Object panelPrefab = Resources.Load("Prefabs/BattleScene/PanelEndGame");
		GameObject panel = UnityEngine.Object.Instantiate(panelPrefab) as GameObject;
		panel.transform.SetParent(GameObject.Find("CanvasPopup").transform);
		panel.transform.localScale = Vector3.one;
		panel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		panel.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		panel.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		panel.GetComponent<PopupEndGame>().win(this.timeGame);
		UserModel.addStaminaTime(1, true);
		GGSocial.pushScore((int)((float)UserModel.currentLevel * this.timeGame), this);
		if (UserModel.currentLevel > UserModel.levelMap)
		{
			UserModel.levelMap = UserModel.currentLevel;
			for (int i = 0; i < UserModel.lstUnitData.Count; i++)
			{
				UnlockType unlockType = UserModel.lstUnitData[i].unlock;
				if (unlockType.mType == UnlockType.TYPE.LEVEL)
				{
					int unlockLevel = unlockType.data;
					if (unlockLevel == UserModel.levelMap)
					{
						UserModel.newUnit = UserModel.lstUnitData[i].id;
						break;
					}
				}
			}
		}
		UserModel.saveData();
		if (UserModel.showAd())
		{
			this.ShowAd();
		}
	}

	public void ShowAd()
	{
		if (UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show();
		}
	}

	/// <summary>
	/// Stops music, plays the lose sound and shows the end panel in its lose state, with an ad when
	/// UserModel.showAd allows it.
	/// </summary>
	public void lose()
	{
		GGSoundManager.getInstance().pauseMusic();
		GGSoundManager.getInstance().playSFX("lose_new");
		UnityEngine.Object panelPrefab = Resources.Load("Prefabs/BattleScene/PanelEndGame");
		GameObject panel = UnityEngine.Object.Instantiate(panelPrefab) as GameObject;
		panel.transform.SetParent(GameObject.Find("CanvasPopup").transform);
		panel.transform.localScale = Vector3.one;
		panel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		panel.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		panel.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		panel.GetComponent<PopupEndGame>().lose();
		if (UserModel.showAd())
		{
			this.ShowAd();
		}
	}

	/// <summary>
	/// Opens the tooltip at position with the unit's name and level. The health and damage lines
	/// are left empty when the value is not above 0.
	/// </summary>
	public void showDesc(Vector3 position, Unit unit)
	{
		this.tipDesc.transform.parent.gameObject.SetActive(true);
		this.tipDesc.initPos(position);
		UnitDesc desc = this.tipDesc.GetComponent<UnitDesc>();
		desc.labelName.text = string.Empty;
		desc.labelLevel.text = unit.UnitName + " Lvl." + unit.level;
		if (unit.maxHp > 0f)
		{
			desc.labelHealth.text = "Health: " + unit.maxHp;
		}
		else
		{
			desc.labelHealth.text = string.Empty;
		}
		if (unit.damage > 0f)
		{
			desc.labelDamage.text = "Damage: " + unit.damage;
		}
		else
		{
			desc.labelDamage.text = string.Empty;
		}
		TutorialManager.viewEnemy(this);
	}

	public void hideDesc(object obj)
	{
		this.tipDesc.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads the isUnit flag of card id, which is an lstCard index rather than a unit id. Other
	/// code uses it to tell troop cards from spell cards.
	/// </summary>
	public bool isUnit(int id)
	{
		return this.lstCard[id].isUnit;
	}

	/// <summary>
	/// Checks whether a card may land at (x, y). Spell cards always pass. Flying cards check
	/// gridMapFly, size-1 cards check gridMap, and larger cards check gridMapGround2.
	/// </summary>
	private bool isBlankNode(int cardIndex, float x, float y)
	{
		if (!this.lstCard[cardIndex].isUnit)
		{
			return true;
		}
		if (this.lstCard[cardIndex].fly)
		{
			return this.gridMapFly.NodeFromWorldPoint(new Vector3(x, y)).walkable;
		}
		Node node = null;
		if (this.lstCard[cardIndex].sizeUnit == 1)
		{
			node = this.gridMap.NodeFromWorldPoint(new Vector3(x, y));
		}
		else
		{
			node = this.gridMapGround2.NodeFromWorldPoint(new Vector3(x, y));
		}
		return node.walkable;
	}

	/// <summary>
	/// Tries to drop the selected card at (x, y). Troops aimed inside areaEnemy's box are moved
	/// just past its edge when near the left (x &lt; -5.3), right (x &gt; 5.3) or bottom (y &lt;
	/// -1.8) border; other points inside are refused. For example, (-5.4, 0) is placed at (-5.5,
	/// 0). Spells skip this test.
	/// </summary>
	public void requestUnit(float x, float y)
	{
		if (this.endGame)
		{
			return;
		}
		bool canPlace = true;
		if (this.isUnit(this.currentUnit))
		{
			if (this.areaEnemy.GetComponent<BoxCollider2D>().bounds.Contains(new Vector3(x, y)))
			{
				if (x < -5.3f)
				{
					x = -5.5f;
					canPlace = true;
				}
				else if (x > 5.3f)
				{
					x = 5.5f;
					canPlace = true;
				}
				else if (y < -1.8f)
				{
					y = -2f;
					canPlace = true;
				}
				else
				{
					canPlace = false;
				}
			}
		}
		if (canPlace)
		{
			if (this.isBlankNode(this.currentUnit, x, y))
			{
				// The current price is paid, then the card gets dearer by blinkPoint. With
				// pointUnit 10 and blinkPoint 2, this drop costs 10 and the next costs 12.
				this.pointMe -= this.lstCard[this.currentUnit].pointUnit;
				this.lstCard[this.currentUnit].pointUnit += this.lstCard[this.currentUnit].blinkPoint;
				if (this.lstUnitUse.ContainsKey(this.lstCard[this.currentUnit].id))
				{
					this.lstUnitUse[this.lstCard[this.currentUnit].id]++;
				}
				else
				{
					this.lstUnitUse.Add(this.lstCard[this.currentUnit].id, 1);
				}
				// The unit spawns at the player's saved level for that card id.
				this.initPlayer(true, this.lstCard[this.currentUnit].id, new Vector3(x, y), UserModel.getLvUnit(this.lstCard[this.currentUnit].id));
			}
			else
			{
				this.redZone.GetComponent<Animator>().Play("Show", -1, 0f);
			}
		}
		else
		{
			TutorialManager.deployError(this);
			this.redZone.GetComponent<Animator>().Play("Show", -1, 0f);
		}
	}

	/// <summary>
	/// Refunds points for the selected card. A troop card returns its current pointUnit. A spell
	/// card returns pointUnit minus blinkPoint and lowers pointUnit by blinkPoint, which undoes the
	/// raise from requestUnit. With 12 and 2 it refunds 10 and the price goes back to 10.
	/// </summary>
	public void restoreLastUsePoint()
	{
		if (this.isUnit(this.currentUnit))
		{
			this.pointMe += this.lstCard[this.currentUnit].pointUnit;
		}
		else
		{
			this.pointMe += this.lstCard[this.currentUnit].pointUnit - this.lstCard[this.currentUnit].blinkPoint;
			this.lstCard[this.currentUnit].pointUnit -= this.lstCard[this.currentUnit].blinkPoint;
		}
	}

	public bool canDropUnit()
	{
		return this.lstCard[this.currentUnit].pointUnit <= this.pointMe;
	}

	/// <summary>
	/// Returns true if any unit in the chosen list has health above 0. team1 true checks lstUnit1.
	/// </summary>
	public bool hasEnemy(bool team1)
	{
		List<Unit> team = this.lstUnit1;
		if (!team1)
		{
			team = this.lstUnit2;
		}
		for (int i = 0; i < team.Count; i++)
		{
			if (team[i].health > 0f)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A unit can be attacked only while alive and not invisible.
	/// </summary>
	public bool canAtk(Unit unit)
	{
		return unit.health > 0f && !unit.invisible;
	}

	/// <summary>
	/// Picks a target for a healer. The first pass looks for wounded, living, targetable units. If
	/// none is found, a second pass takes any living, targetable unit. Distance is measured minus
	/// the target's rangeBody. For example, a unit 5 away with rangeBody 2 scores 3 and beats one 4
	/// away with rangeBody 0.5, which scores 3.5. Invisibility is not checked here.
	/// </summary>
	public Unit getUnitNearestHealer(bool team1, Unit unitAtk, Unit block = null)
	{
		List<Unit> team = this.lstUnit1;
		if (!team1)
		{
			team = this.lstUnit2;
		}
		Unit result = null;
		float nearestDistance = 9999f;
		int count = team.Count;
		for (int i = 0; i < count; i++)
		{
			Unit unit = team[i];
			if (block != null && unit == block)
			{
				continue;
			}
			if (unit.health > 0f && unit.health < unit.maxHp)
			{
				if (this.checkTarget(unitAtk.unitTarget, unit.unitType))
				{
					float distance = Vector3.Distance(unitAtk.transform.position, unit.transform.position) - unit.rangeBody;
					if (distance < nearestDistance)
					{
						result = unit;
						nearestDistance = distance;
					}
				}
			}
		}
		if (result == null)
		{
			for (int j = 0; j < count; j++)
			{
				Unit unit = team[j];
				if (block != null && unit == block)
				{
					break;
				}
				if (unit.health > 0f)
				{
					if (this.checkTarget(unitAtk.unitTarget, unit.unitType))
					{
						float distance = Vector3.Distance(unitAtk.transform.position, unit.transform.position) - unit.rangeBody;
						if (distance < nearestDistance)
						{
							result = unit;
							nearestDistance = distance;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the closest attackable unit that unitAtk may target, scored as distance minus
	/// rangeBody. Attackers with a minRange skip units for which Util.checkCollider reports a hit
	/// against that inner circle. It returns null if none qualify.
	/// </summary>
	public Unit getUnitNearest(bool team1, Unit unitAtk, Unit block = null)
	{
		List<Unit> team = this.lstUnit1;
		if (!team1)
		{
			team = this.lstUnit2;
		}
		Unit result = null;
		float nearestDistance = 9999f;
		int count = team.Count;
		for (int i = 0; i < count; i++)
		{
			// When block is reached, the scan stops, so units after it in the list are not
			// considered.
			Unit unit = team[i];
			if (block != null && unit == block)
			{
				break;
			}
			if (this.canAtk(unit))
			{
				bool canTarget = this.checkTarget(unitAtk.unitTarget, unit.unitType);
				if (canTarget)
				{
					float distance = Vector3.Distance(unitAtk.transform.position, unit.transform.position) - unit.rangeBody;
					if (distance < nearestDistance)
					{
						if (unitAtk.minRange > 0f)
						{
							if (Util.checkCollider(unit.transform.position + unit.offsetBody, unit.rangeBody, unitAtk.transform.position + unitAtk.offsetBody, unitAtk.minRange))
							{
								canTarget = false;
							}
						}
						if (canTarget)
						{
							result = unit;
							nearestDistance = distance;
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// On release, an aimed spell is cast at the pointer. Otherwise a tap lands a drop only if the
	/// pointer moved less than 0.1 world units since press, within a second of it.
	/// </summary>
	public void OnPointerUp(BaseEventData eventData)
	{
		if (this.currentUnit != -1)
		{
			PointerEventData pointerEventData = eventData as PointerEventData;
			this.autoDrop = false;
			this.cameraMove.enabled = true;
			if (this.useSpell)
			{
				for (int i = 0; i < this.lstUnitFocus.Count; i++)
				{
					this.lstUnitFocus[i].focus = false;
					this.lstUnitFocus[i].effectColor();
				}
				if (this.canDropUnit())
				{
					Vector3 pointerPos = Input.mousePosition;
					pointerPos = Camera.main.ScreenToWorldPoint(pointerPos);
					pointerPos.z = 0f;
					this.requestUnit(pointerPos.x, pointerPos.y);
				}
				else
				{
					this.toastGold.Play("ToastGold");
				}
				this.useSpell = false;
				this.clone.SetActive(false);
				this.clone = null;
			}
			else if (this.pointerId == pointerEventData.pointerId && Time.time - this.timeTouch <= 1f)
			{
				Vector3 pointerPos = Input.mousePosition;
				pointerPos = Camera.main.ScreenToWorldPoint(pointerPos);
				pointerPos.z = 0f;
				if (Vector3.Distance(this.lastPosMouse, pointerPos) < 0.1f)
				{
					if (this.canDropUnit())
					{
						this.requestUnit(pointerPos.x, pointerPos.y);
					}
					else
					{
						this.toastGold.Play("ToastGold");
					}
				}
			}
			if (this.rangeObj.activeSelf)
			{
				this.hideRange();
			}
		}
		this.pointerId = -99;
	}

	public void OnPointerDown(BaseEventData eventData)
	{
		PointerEventData pointerEventData = eventData as PointerEventData;
		this.pointerId = pointerEventData.pointerId;
		if (this.currentUnit != -1)
		{
			this.timeTouch = Time.time;
			this.timeMouse = 0f;
			Vector3 mousePosition = Input.mousePosition;
			this.lastPosMouse = Camera.main.ScreenToWorldPoint(mousePosition);
			this.lastPosMouse.z = 0f;
		}
	}

	public void selectUnit(int slotId)
	{
		if (this.panelTroop.activeSelf)
		{
			UserModel.lstUnit.RemoveAt(slotId);
			this.choseUnit();
		}
		if (this.endGame)
		{
			return;
		}
		if (slotId != this.currentUnit)
		{
			this.hideRange();
			this.resetUnit();
			this.areaDrag.SetActive(true);
			this.currentUnit = slotId;
			this.objFocus.SetActive(true);
			this.objFocus.transform.position = this.btnUnit[this.currentUnit].transform.position;
			if (this.isUnit(this.currentUnit))
			{
				this.areaEnemy.SetActive(true);
			}
			else
			{
				this.areaEnemy.SetActive(false);
			}
		}
	}

	public void showGold(int point, Vector3 pos)
	{
		this.pointMe += point;
		UnityEngine.Object tipPrefab = Resources.Load("Prefabs/BattleScene/TipGold");
		GameObject tip = UnityEngine.Object.Instantiate(tipPrefab) as GameObject;
		tip.transform.SetParent(GameObject.Find("CanvasPopup").transform.FindChild("Panel"));
		tip.transform.localScale = Vector3.one;
		tip.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		tip.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		tip.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		ToolTipChild tooltip = tip.GetComponentInChildren<ToolTipChild>();
		tooltip.initPos(pos);
		tip.GetComponent<ManaFly>().move(tooltip.GetComponent<RectTransform>().anchoredPosition, new Vector2(4f, 93f), 0.3f);
		tip.GetComponentInChildren<UnitDesc>().labelName.text = string.Empty;
	}

	/// <summary>
	/// Takes a free pooled object for the selected card's id. getObjPool activates it.
	/// </summary>
	public GameObject getCurrentUnit()
	{
		return this.getObjPool(this.lstCard[this.currentUnit].id);
	}

	public void endDrop()
	{
		if (this.currentUnit != -1)
		{
			this.areaDrag.GetComponentInChildren<AreaDrag>().reset();
			this.resetUnit();
			this.areaEnemy.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the selection: the focus marker is hidden if a card was selected, the drag area is
	/// turned off and eventObj is re-enabled.
	/// </summary>
	public void resetUnit()
	{
		if (this.currentUnit != -1)
		{
			this.objFocus.SetActive(false);
		}
		this.currentUnit = -1;
		this.areaDrag.SetActive(false);
		this.eventObj.SetActive(true);
	}

	public void removeUnit(Unit unit)
	{
		if (unit.team1)
		{
			this.lstUnit1.Remove(unit);
		}
		else
		{
			this.lstUnit2.Remove(unit);
		}
	}

	/// <summary>
	/// Decides whether a target kind may hit a unit type. Ground attackers skip Air units. Air
	/// attackers hit only Air units, and Building attackers hit only Buildings. Troop attackers
	/// skip Buildings, Traps and Resources, and TroopBuilding attackers skip Resources. Any other
	/// pair is allowed.
	/// </summary>
	public bool checkTarget(Unit.TargetUnit target, Unit.TypeUnit unitType)
	{
		bool result = true;
		if (target == Unit.TargetUnit.Ground && unitType == Unit.TypeUnit.Air)
		{
			result = false;
		}
		if (target == Unit.TargetUnit.Air && unitType != Unit.TypeUnit.Air)
		{
			result = false;
		}
		if (target == Unit.TargetUnit.Building && unitType != Unit.TypeUnit.Building)
		{
			result = false;
		}
		if (target == Unit.TargetUnit.Troop && (unitType == Unit.TypeUnit.Building || unitType == Unit.TypeUnit.Trap || unitType == Unit.TypeUnit.Resource))
		{
			result = false;
		}
		if (target == Unit.TargetUnit.TroopBuilding && unitType == Unit.TypeUnit.Resource)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns an array copy of the chosen team, so callers can loop over it even if the list
	/// changes.
	/// </summary>
	public Unit[] getUnit(bool team1)
	{
		Unit[] units = this.lstUnit1.ToArray();
		if (!team1)
		{
			units = this.lstUnit2.ToArray();
		}
		return units;
	}

	/// <summary>
	/// The target animation moves and replays only when the position changes, so repeated pings on
	/// one spot do not restart it.
	/// </summary>
	public void pingTarget(Vector3 pos)
	{
		if (pos != this.aniTarget.transform.position)
		{
			this.aniTarget.transform.position = pos;
			this.aniTarget.Play("Target");
		}
	}

	/// <summary>
	/// Sorts a copy of the opposing list by center distance to unitAtk, using pairwise swaps. It
	/// then returns the nearest attackable, targetable unit within rangeFocus that also passes
	/// Util.checkCollider against rangeFocus and, when minRange is above 0, fails it against
	/// minRange. It returns null if none qualify.
	/// </summary>
	public Unit getUnitCanAtk(bool team1, Unit unitAtk)
	{
		Unit[] units = this.lstUnit1.ToArray();
		if (!team1)
		{
			units = this.lstUnit2.ToArray();
		}
		for (int i = 0; i < units.Length - 1; i++)
		{
			for (int j = i + 1; j < units.Length; j++)
			{
				float distanceI = Vector3.Distance(unitAtk.transform.position, units[i].transform.position);
				float distanceJ = Vector3.Distance(unitAtk.transform.position, units[j].transform.position);
				if (distanceI > distanceJ)
				{
					Unit swap = units[i];
					units[i] = units[j];
					units[j] = swap;
				}
			}
		}
		for (int k = 0; k < units.Length; k++)
		{
			Unit unit = units[k];
			if (this.canAtk(unit))
			{
				float distance = Vector3.Distance(units[k].transform.position, unitAtk.transform.position);
				if (this.checkTarget(unitAtk.unitTarget, unit.unitType) && distance <= unitAtk.rangeFocus)
				{
					if (Util.checkCollider(unit.transform.position + unit.offsetBody, unit.rangeBody, unitAtk.transform.position + unitAtk.offsetBody, unitAtk.rangeFocus))
					{
						if (unitAtk.minRange > 0f)
						{
							if (!Util.checkCollider(unit.transform.position + unit.offsetBody, unit.rangeBody, unitAtk.transform.position + unitAtk.offsetBody, unitAtk.minRange))
							{
								return unit;
							}
						}
						else
						{
							return unit;
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Collects living, visible units of the chosen team whose body passes Util.checkCollider
	/// against a circle of radius range at (x, y). Building targeting is widened here so that
	/// Ground units count as well.
	/// </summary>
	public List<Unit> getUnitsInbound(bool team1, float x, float y, float range, Unit.TargetUnit unitTarget)
	{
		Unit[] units = this.lstUnit1.ToArray();
		if (!team1)
		{
			units = this.lstUnit2.ToArray();
		}
		List<Unit> result = new List<Unit>();
		for (int i = 0; i < units.Length; i++)
		{
			Unit unit = units[i];
			bool canTarget = this.checkTarget(unitTarget, unit.unitType);
			if (unitTarget == Unit.TargetUnit.Building && unit.unitType == Unit.TypeUnit.Ground)
			{
				canTarget = true;
			}
			bool inRange = Util.checkCollider(new Vector3(x, y), range, unit.transform.position + unit.offsetBody, unit.rangeBody);
			if (canTarget && inRange && this.canAtk(units[i]))
			{
				result.Add(unit);
			}
		}
		return result;
	}

	/// <summary>
	/// Registers every Unit child of tempEnemy as an enemy at its GGSorting level and builds
	/// colliders for ObjectBlock children. It is called once all pools are loaded.
	/// </summary>
	public void runBattle()
	{
		GameObject enemyRoot = this.tempEnemy;
		for (int i = 0; i < enemyRoot.transform.childCount; i++)
		{
			if (enemyRoot.transform.GetChild(i).GetComponent<Unit>() != null)
			{
				this.initPlayerEnemy(enemyRoot.transform.GetChild(i).GetComponent<Unit>(), enemyRoot.transform.GetChild(i).GetComponent<GGSorting>().level);
			}
			else
			{
				ObjectBlock block = enemyRoot.transform.GetChild(i).GetComponent<ObjectBlock>();
				if (block != null)
				{
					block.createColider();
				}
			}
		}
	}

	/// <summary>
	/// Fills the pool for key with count inactive copies and counts each copy in
	/// loadingBattle.cntResLoaded. The first yield delays the work, so preLoadResources has already
	/// set totalRes by the time any copy is counted. The coroutine that brings the count to
	/// totalRes closes the loading screen and starts runBattle.
	/// </summary>
	public IEnumerator addObjPool(int key, int count)
	{
		yield return new WaitForSeconds(Time.deltaTime);
		List<GameObject> lstPoolTmp = null;
		string prefabs = this.getPrefabName(key);
		if (!this.lstPool.ContainsKey(key))
		{
			lstPoolTmp = new List<GameObject>();
			this.lstPool.Add(key, lstPoolTmp);
		}
		else
		{
			lstPoolTmp = this.lstPool[key];
		}
		UnityEngine.Object asset = Resources.Load(prefabs);
		int i = 0;
		while (i < count)
		{
			GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
			go.transform.localScale = Vector3.one;
			go.SetActive(false);
			lstPoolTmp.Add(go);
			this.loadingBattle.cntResLoaded++;
			i++;
		}
		if (this.loadingBattle.cntResLoaded == this.loadingBattle.totalRes)
		{
			this.loadingBattle.gameObject.SetActive(false);
			this.runBattle();
		}
		yield break;
	}

	/// <summary>
	/// Returns the first inactive object in key's pool, activating it. If there is none, it
	/// instantiates a new one from getPrefabName and adds it to the pool. A missing pool is created
	/// empty first.
	/// </summary>
	public GameObject getObjPool(int key)
	{
		GameObject newObject = null;
		string prefabs = this.getPrefabName(key);
		List<GameObject> pool = null;
		if (!this.lstPool.ContainsKey(key))
		{
			pool = new List<GameObject>();
			this.lstPool.Add(key, pool);
		}
		else
		{
			pool = this.lstPool[key];
		}
		for (int i = 0; i < pool.Count; i++)
		{
			if (!pool[i].activeSelf)
			{
				pool[i].SetActive(true);
				return pool[i];
			}
		}
		if (newObject == null)
		{
			UnityEngine.Object prefab = Resources.Load(prefabs);
			newObject = (UnityEngine.Object.Instantiate(prefab) as GameObject);
			newObject.transform.localScale = Vector3.one;
			pool.Add(newObject);
		}
		return newObject;
	}

	/// <summary>
	/// Maps a pool key to a Resources path. Keys below 1000 give "Prefabs/Unit/Unit" plus the key.
	/// Keys 1001 to 1007 give skill effect prefabs, and other keys from 1000 up match no branch.
	/// </summary>
	public string getPrefabName(int key)
	{
		string result = string.Empty;
		if (key < 1000)
		{
			result = "Prefabs/Unit/Unit" + key;
		}
		else
		{
			key -= 1000;
			if (key == 1)
			{
				result = "Prefabs/BattleScene/Skill/Range_Arrow";
			}
			if (key == 2)
			{
				result = "Prefabs/BattleScene/Skill/Range_Boom";
			}
			if (key == 3)
			{
				result = "Prefabs/BattleScene/Skill/Rock_hit";
			}
			if (key == 4)
			{
				result = "Prefabs/BattleScene/Skill/Range_Boom2";
			}
			if (key == 5)
			{
				result = "Prefabs/BattleScene/Skill/Air_rocket";
			}
			if (key == 6)
			{
				result = "Prefabs/BattleScene/Skill/Buff_healsolid";
			}
			if (key == 7)
			{
				result = "Prefabs/BattleScene/Skill/Buff_Gun";
			}
		}
		return result;
	}

	/// <summary>
	/// totalRes starts at 12 for the three skill pools of 4, then grows by each unit pool's count:
	/// 12 + 5 + 5 + 5 + 3 = 30, which equals the number of objects the coroutines create.
	/// </summary>
	public void preLoadResources()
	{
		int totalRes = 12;
		base.StartCoroutine(this.addObjPool(1001, 4));
		base.StartCoroutine(this.addObjPool(1002, 4));
		base.StartCoroutine(this.addObjPool(1003, 4));
		base.StartCoroutine(this.addObjPool(2, 5));
		totalRes += 5;
		base.StartCoroutine(this.addObjPool(3, 5));
		totalRes += 5;
		base.StartCoroutine(this.addObjPool(9, 5));
		totalRes += 5;
		base.StartCoroutine(this.addObjPool(6, 3));
		totalRes += 3;
		this.loadingBattle.totalRes = totalRes;
	}

	/// <summary>
	/// Registers an existing scene unit as an enemy: its data is initialised for team 2, it is set
	/// running and added to lstUnit2.
	/// </summary>
	public void initPlayerEnemy(Unit unit, int level)
	{
		unit.initData(false);
		unit.run = true;
		this.lstUnit2.Add(unit);
		if (unit is Spell)
		{
			((Spell)unit).isDone = false;
			((Spell)unit).team1 = true;
		}
	}

	/// <summary>
	/// Sets a node's walkable flag on the grid that matches the unit: Air units use gridMapFly,
	/// size-1 units use gridMap and others use gridMapGround2. A null node is ignored.
	/// </summary>
	public void updateGrid(Unit mUnit, Node nodeObj, bool walkable)
	{
		if (nodeObj != null)
		{
			if (mUnit.unitType == Unit.TypeUnit.Air)
			{
				this.gridMapFly.setNode(nodeObj.gridX, nodeObj.gridY, walkable);
			}
			else if (mUnit.sizeUnit == 1)
			{
				this.gridMap.setNode(nodeObj.gridX, nodeObj.gridY, walkable);
			}
			else
			{
				this.gridMapGround2.setNode(nodeObj.gridX, nodeObj.gridY, walkable);
			}
		}
	}

	/// <summary>
	/// Finds the unit's node on the same grid choice as updateGrid and returns the result of
	/// ShallowCopy on it.
	/// </summary>
	public Node getNodeFromPosition(Unit mUnit)
	{
		if (mUnit.unitType == Unit.TypeUnit.Air)
		{
			return this.gridMapFly.NodeFromWorldPoint(mUnit.transform.position).ShallowCopy();
		}
		if (mUnit.sizeUnit == 1)
		{
			return this.gridMap.NodeFromWorldPoint(mUnit.transform.position).ShallowCopy();
		}
		return this.gridMapGround2.NodeFromWorldPoint(mUnit.transform.position).ShallowCopy();
	}

	/// <summary>
	/// Spawns a pooled object at pos. Objects tagged Spell play their Ball animation, reset isDone,
	/// take the level and return null. Other objects have their Unit initialised for the given
	/// side, added to lstUnit1 or lstUnit2, leveled and returned.
	/// </summary>
	public Unit initPlayer(bool team1, int heroId, Vector3 pos, int level)
	{
		GameObject objPool = this.getObjPool(heroId);
		objPool.transform.position = pos;
		if (objPool.tag.Equals("Spell"))
		{
			Animator animator = objPool.GetComponent<Animator>();
			if (animator != null)
			{
				animator.Play("Ball");
			}
			Spell spell = objPool.GetComponent<Spell>();
			spell.isDone = false;
			spell.setLevel(level);
		}
		else
		{
			Unit unit = objPool.GetComponentInChildren<Unit>();
			unit.initData(team1);
			unit.run = true;
			if (team1)
			{
				this.lstUnit1.Add(unit);
			}
			else
			{
				this.lstUnit2.Add(unit);
			}
			unit.setLevel(level);
			objPool.SetActive(true);
			return unit;
		}
		objPool.SetActive(true);
		return null;
	}

	/// <summary>
	/// Clears the previous highlights, then highlights the units inside the aiming circle at
	/// rangeObj's position. The circle uses the clone's rangeFocus, unitTarget and team1.
	/// </summary>
	public void showFocus()
	{
		Unit unit = this.clone.GetComponent<Unit>();
		for (int i = 0; i < this.lstUnitFocus.Count; i++)
		{
			this.lstUnitFocus[i].focus = false;
			this.lstUnitFocus[i].effectColor();
		}
		this.lstUnitFocus = this.getUnitsInbound(unit.team1, this.rangeObj.transform.position.x, this.rangeObj.transform.position.y, unit.rangeFocus, unit.unitTarget);
		for (int j = 0; j < this.lstUnitFocus.Count; j++)
		{
			if (this.lstUnitFocus[j].health > 0f)
			{
				this.lstUnitFocus[j].focus = true;
				this.lstUnitFocus[j].effectColor();
			}
			else
			{
				this.lstUnitFocus[j].focus = false;
				this.lstUnitFocus[j].effectColor();
			}
		}
	}

	public void pauseAll()
	{
		for (int i = 0; i < this.lstUnit1.Count; i++)
		{
			this.lstUnit1[i].enabled = false;
		}
		for (int j = 0; j < this.lstUnit2.Count; j++)
		{
			this.lstUnit2[j].enabled = false;
		}
	}

	public void resumeAll()
	{
		for (int i = 0; i < this.lstUnit1.Count; i++)
		{
			this.lstUnit1[i].enabled = true;
		}
		for (int j = 0; j < this.lstUnit2.Count; j++)
		{
			this.lstUnit2[j].enabled = true;
		}
	}

	/// <summary>
	/// The point label is refreshed even while paused, so purchases show at once. Everything after
	/// the endGame check runs only during play.
	/// </summary>
	private void Update()
	{
		this.txtPoint.text = string.Empty + this.pointMe;
		if (this.endGame)
		{
			return;
		}
		if (this.pointerId != -99)
		{
			Vector3 mousePosition = Input.mousePosition;
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
			mousePosition.z = 0f;
			// While a spell is aimed, the circle follows the pointer and refocuses only when it
			// moves. Dragging to within 50 pixels of the screen bottom cancels the aim and returns
			// the clone to the pool.
			if (this.rangeObj.activeSelf && this.useSpell)
			{
				if (this.rangeObj.transform.position != mousePosition)
				{
					this.rangeObj.transform.position = mousePosition;
					this.showFocus();
				}
				if (Input.mousePosition.y <= 50f)
				{
					for (int i = 0; i < this.lstUnitFocus.Count; i++)
					{
						this.lstUnitFocus[i].focus = false;
						this.lstUnitFocus[i].effectColor();
					}
					this.hideRange();
					this.useSpell = false;
					this.clone.SetActive(false);
					this.clone = null;
				}
			}
			else if (Vector3.Distance(mousePosition, this.lastPosMouse) < 0.2f)
			{
				this.timeMouse += Time.deltaTime;
				if (this.timeMouse > 0.5f && this.currentUnit != -1)
				{
					this.cameraMove.enabled = false;
					if (!this.isUnit(this.currentUnit))
					{
						this.useSpell = true;
						this.clone = this.getCurrentUnit();
						this.showRange(mousePosition, this.clone.GetComponent<Unit>());
						this.showFocus();
					}
				}
			}
		}
		this.timeGame -= Time.deltaTime;
		this.txtTime.text = string.Empty + Util.calculatingTimeDisplay((long)this.timeGame, "mm/ss", string.Empty, string.Empty, string.Empty);
		// Stars are lost as time runs down: the third below 90 seconds and the second below 60.
		if (this.timeGame < 90f)
		{
			this.star[2].gameObject.SetActive(false);
		}
		if (this.timeGame < 60f)
		{
			this.star[1].gameObject.SetActive(false);
		}
		if (this.timeGame <= 0f)
		{
			this.endGame = true;
			this.pauseAll();
			// The first time-out shows the time-up panel. After extra time has been bought, a
			// second time-out is a loss.
			if (!this.timeBuy)
			{
				UnityEngine.Object panelPrefab = Resources.Load("Prefabs/BattleScene/PanelTimeUp");
				GameObject panel = UnityEngine.Object.Instantiate(panelPrefab) as GameObject;
				panel.transform.SetParent(GameObject.Find("CanvasPopup").transform);
				panel.transform.localScale = Vector3.one;
				panel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
				panel.GetComponent<RectTransform>().offsetMax = Vector2.zero;
				panel.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			}
			else
			{
				this.lose();
			}
		}
		else
		{
			// missionMet starts true and any living enemy that still blocks the goal clears
			// it. An empty lstUnit2 therefore counts as a win.
			bool missionMet = true;
			if (this.mission == MissionType.Clear_All)
			{
				for (int j = 0; j < this.lstUnit2.Count; j++)
				{
					if (this.lstUnit2[j].health > 0f)
					{
						missionMet = false;
						break;
					}
				}
			}
			else if (this.mission == MissionType.Clear_Resource)
			{
				for (int k = 0; k < this.lstUnit2.Count; k++)
				{
					if (this.lstUnit2[k].health > 0f && this.lstUnit2[k].unitType == Unit.TypeUnit.Resource)
					{
						missionMet = false;
						break;
					}
				}
			}
			else
			{
				// Any other mission value is read as a unit id. The goal is met once no living
				// enemy has an id equal to (int)mission.
				for (int l = 0; l < this.lstUnit2.Count; l++)
				{
					if (this.lstUnit2[l].id == (int)this.mission && this.lstUnit2[l].health > 0f)
					{
						missionMet = false;
						break;
					}
				}
			}
			if (missionMet)
			{
				this.endGame = true;
				this.pauseAll();
				this.win();
				GGSoundManager.getInstance().pauseMusic();
				GGSoundManager.getInstance().playSFX("win_new");
			}
			else
			{
				this.t += Time.deltaTime;
				if (this.t > 1f)
				{
					this.t = 0f;
				}
				// Each due action is applied once, then removed. m is stepped back after RemoveAt
				// so the entry that moves into slot m is not skipped.
				for (int m = 0; m < this.lstAction.Count; m++)
				{
					GGActionGame action = this.lstAction[m];
					action.tmpTime += Time.deltaTime;
					if (action.tmpTime >= action.time)
					{
						if (action is GGDamageTarget)
						{
							GGDamageTarget damageTarget = (GGDamageTarget)action;
							// Single-target damage lands only if its target is still in one of the
							// team lists.
							if (this.lstUnit1.Contains(damageTarget.data) || this.lstUnit2.Contains(damageTarget.data))
							{
								damageTarget.data.hit(damageTarget.damage);
								if (damageTarget.effect.effectId == Effect.EffectType.RemovePoison)
								{
									damageTarget.data.removeEffect(Effect.EffectType.Poison);
								}
								else if (damageTarget.effect.effectId == Effect.EffectType.Freeze)
								{
									damageTarget.data.addEffect(damageTarget.effect);
								}
								else if (damageTarget.effect.effectId == Effect.EffectType.Rage)
								{
									damageTarget.data.addEffect(damageTarget.effect);
								}
								else if (damageTarget.effect.effectId == Effect.EffectType.Haste)
								{
									damageTarget.data.addEffect(damageTarget.effect);
								}
								else if (damageTarget.effect.effectId == Effect.EffectType.Immortal)
								{
									damageTarget.data.addEffect(damageTarget.effect);
								}
								else if (damageTarget.effect.effectId == Effect.EffectType.Invisible)
								{
									damageTarget.data.setInvisible();
								}
							}
						}
						else if (action is GGDamageRadius)
						{
							GGDamageRadius damageRadius = (GGDamageRadius)action;
							Vector3 center = damageRadius.pos;
							// Area damage centres on its target's current position when it has
							// one, otherwise on the stored pos, and hits the team opposite
							// damageRadius.team1.
							if (damageRadius.target != null)
							{
								center = damageRadius.target.transform.position;
							}
							List<Unit> unitsInbound = this.getUnitsInbound(!damageRadius.team1, center.x, center.y, damageRadius.damgeRadius, damageRadius.unitTarget);
							for (int n = 0; n < unitsInbound.Count; n++)
							{
								bool canTarget = this.checkTarget(damageRadius.unitTarget, unitsInbound[n].unitType);
								if (damageRadius.unitTarget == Unit.TargetUnit.Building && unitsInbound[n].unitType == Unit.TypeUnit.Ground)
								{
									canTarget = true;
								}
								if (this.canAtk(unitsInbound[n]) && canTarget)
								{
									unitsInbound[n].hit(damageRadius.damage);
									if (damageRadius.effect.effectId != Effect.EffectType.None)
									{
										unitsInbound[n].addEffect(damageRadius.effect);
									}
								}
							}
						}
						this.lstAction.RemoveAt(m);
						m--;
					}
				}
				// The player is out of options when no actions are pending, no card is affordable
				// and no player units are left. With enemy HP at 20% or less and no top-up used
				// yet, the game pauses and offers points instead of losing.
				if (this.lstAction.Count == 0 && this.pointMe < this.minPointLose && this.lstUnit1.Count == 0)
				{
					if (!this.goldBuy && this.percentHpLeft() <= 20f)
					{
						this.endGame = true;
						this.pauseAll();
						this.buyPoint();
					}
					else
					{
						// The loss waits 3 seconds of unpaused play so effects can finish first.
						this.tmpTimeLose += Time.deltaTime;
						if (this.tmpTimeLose > 3f)
						{
							this.endGame = true;
							this.pauseAll();
							this.lose();
						}
					}
				}
				else
				{
					this.tmpTimeLose = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Shows the range circle at pos, scaled to twice rangeFocus. For example, rangeFocus 1.5 gives
	/// scale 3. The sprite changes only for minRange 0 or 1.2; other values keep the last sprite.
	/// </summary>
	public void showRange(Vector3 pos, Unit data)
	{
		if (data.minRange == 0f)
		{
			this.rangeObj.GetComponent<SpriteRenderer>().sprite = Util.createSprite("Images/BattleScene/rangfocus");
		}
		else if (data.minRange == 1.2f)
		{
			this.rangeObj.GetComponent<SpriteRenderer>().sprite = Util.createSprite("Images/BattleScene/rangfocus1.2");
		}
		this.rangeObj.SetActive(true);
		this.rangeObj.transform.position = pos;
		this.rangeObj.transform.localScale = new Vector3(data.rangeFocus * 2f, data.rangeFocus * 2f, 1f);
	}

	public void hideRange()
	{
		this.rangeObj.SetActive(false);
	}
}
