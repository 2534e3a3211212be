/*
 * A selectable unit tile: init sets its icon, point text and lock state from the model, and Update
 * keeps the lock, focus and level label in step with UserModel each frame. unitSelect opens the
 * detail popup for the unit and, in TestScene, may add it to the chosen list.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel.util;
public class UnitSelect : MonoBehaviour
{
	public UnitModel unit;
	public Image icon;
	public Image focus;
	public Image imgLock;
	public Text point;

	public Text labelLv;

	public bool blockUnit;

	// Use this for initialization
	void Start ()
	{}
	
	// Update is called once per frame
	void Update ()
	{
		// A blocked tile is freed once a diamond-priced unit has been bought and is not in the
		// block list; level-locked tiles stay blocked here.
		if (blockUnit == true) {
				UnlockType unlock = unit.unlock;
				if (unlock.mType == UnlockType.TYPE.DIAMON && UserModel.isUnlock (unit.id) && !UserModel.lstUnitBlock.Contains (unit.id)) {
						this.imgLock.gameObject.SetActive (false);
						blockUnit = false;
				}
				
				if (blockUnit == true) {
						focus.gameObject.SetActive (true);
						labelLv.gameObject.SetActive (false);
				} else {
						focus.gameObject.SetActive (false);
						labelLv.gameObject.SetActive (true);
				}
		} else {
				if(imgLock.gameObject.activeSelf)
				{

						focus.gameObject.SetActive(true);
				}
				// For unblocked tiles, focus is on only in TestScene and only for units already in
				// the chosen list.
				if(!UserModel.lstUnit.Contains(unit.id) || !Application.loadedLevelName.Equals("TestScene"))
				{
						focus.gameObject.SetActive(false);
				}
				else
				{
						focus.gameObject.SetActive(true);
				}
		}
		// Read every frame so a level-up in the popup shows at once.
		labelLv.text = "Level " + UserModel.getLvUnit (unit.id);
				
	}

	public void init (UnitModel model)
	{
			unit = model;
			icon.sprite = Util.createSpriteIconHero (unit.id);
			UnlockType unlock = unit.unlock;
			
			// Checks run in order: block list first, then level unlock, then diamond unlock; none
			// of them clears a lock set earlier.
			if (UserModel.lstUnitBlock.Contains (unit.id)) {
					this.imgLock.gameObject.SetActive (true);
					blockUnit = true;
			} else 
			if (unlock.mType == UnlockType.TYPE.LEVEL) {
					int levelUnlock = unlock.data;
					if (levelUnlock > UserModel.levelMap) {
							this.imgLock.gameObject.SetActive (true);
					blockUnit = true;
					}
			}
			else 
				if (unlock.mType == UnlockType.TYPE.DIAMON) {
					if (!UserModel.isUnlock (unit.id)) {
							this.imgLock.gameObject.SetActive (true);
						blockUnit = true;
					}
			}
			
			point.text = "" + model.defPoint;
	}

	public void unitSelect ()
	{
			UnityEngine.GameObject.Find ("PopupUpLevelHero").GetComponent<PopupUpLevelHero> ().init (this.unit.id);
			// An already chosen unit only refreshes the popup.
			if (UserModel.lstUnit.Contains (this.unit.id)) {
			} else 
					if (Application.loadedLevelName.Equals ("TestScene")) {
							// One extra slot is allowed when slotAdd is set: with MAX_UNIT 4, a
							// fifth unit fits only with slotAdd.
							if (UserModel.lstUnit.Count < UserModel.MAX_UNIT || (UserModel.slotAdd && UserModel.lstUnit.Count < UserModel.MAX_UNIT + 1)) {
									if (!blockUnit && !UserModel.lstUnitBlock.Contains (unit.id)) {
											UserModel.lstUnit.Add (this.unit.id);

											// update ui
											BattleGame battleGame = UnityEngine.GameObject.Find ("Game").GetComponent<BattleGame> ();
											battleGame.choseUnit ();
											focus.gameObject.SetActive (true);
									}
							}
					}
	}
}
