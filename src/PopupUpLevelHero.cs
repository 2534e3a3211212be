/*
 * Fills a reusable unit-detail popup for one unit id: texts, health and damage scaled by the
 * stored unit level, a description, and unlock or upgrade controls, all read from the static
 * UserModel. init is the one refresh point; unlockUnit, levelUp and resetStar change UserModel,
 * save it and then call init again so the shown values follow. The current unit and its level are
 * set only by init, so every other method assumes init has already run. The star total is
 * refreshed separately each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel.util;
public class PopupUpLevelHero : ADownload
{
    public Image icon;
    public Text labelName, labelType, labelTarget, labelHealth, labelDamage, labelArea, labelMoveSpeed, labelRange, labelDesc;
    public GameObject btnUnlock;

    public Text labelPrice;
    public Text labelUpgrade;
    public Text labelStar;
    public Text labelNote;
	public Image btnUpgrade;
	/// <summary>
	/// Set by init; unlockUnit, levelUp and resetStar read its id, unlock data and upgrade prices.
	/// </summary>
	UnitModel unit;
	/// <summary>
	/// Also indexes priceUpgrade and arrLevelRequire, which is why those reads are guarded by level
	/// below 5.
	/// </summary>
	int level;
	// Use this for initialization
	void Start ()
	{
			
			// The popup opens on unit id 2 so every label has content before any unit is picked.
			init(2);
	}
	
	// Update is called once per frame
	void Update ()
	{
			if (labelStar != null) {
					// Refreshed every frame so the total follows spending in levelUp or the
					// recount in resetStar.
					labelStar.text = "" + UserModel.star;
			}
	}

    public void resetStar()
    {
        // Resets stored levels of ids 0 to 39 to 1, then rebuilds the star total from the three
        // bonus-star flags of every cleared map, so stars spent on upgrades are counted again. For
        // example two cleared maps with flags 1,1,0 and 1,0,0 give 3 stars.
        for(int i=0;i<40;i++)
        UserModel.setLvUnit(i, 1);
        UserModel.star = 0;
        for (int i = 1; i <= UserModel.levelMap; i++)
        {
            if (UserModel.getBonusStar(i, 1) == 1) UserModel.star++;
            if(UserModel.getBonusStar(i, 2) == 1) UserModel.star++;
            if (UserModel.getBonusStar(i, 3) == 1) UserModel.star++;
        }
        UserModel.saveData();
        init(unit.id);
    }
	public void unlockUnit()
	{
			UnlockType unlock = unit.unlock;

			// Here unlock.data is the diamond price; with 120 diamonds and a price of 100, 20
			// remain and the unit is unlocked. Without enough diamonds nothing is spent and the
			// shop is shown instead.
			if (UserModel.diamon >= unlock.data) {
					UserModel.diamon -= unlock.data;
					UserModel.saveData ();
					UserModel.unlockUnit (unit.id);
					init(unit.id);
			} else {
					showShop ();
			}
	}

	public void close()
	{
			this.gameObject.SetActive (false);
	}

	public int getGoldUp ()
	{
			// Linear cost: level 1 gives 100, level 3 gives 300.
			return 100 + 100 * (level - 1);
	}

	public void init (int unitId)
	{	 
			this.unit = UserModel.getUnit (unitId);
			icon.sprite = Util.createSpriteIconHero (unitId);
		level = UserModel.getLvUnit(unitId);
		
			// Fallback stats for ids whose branch below sets none, such as 34.
			float _health = 80, _damage = 14;
			// Every stat panel is turned back on first because the popup is reused and earlier
			// calls may have hidden some of them.
			labelDamage.transform.parent.gameObject.SetActive(true);
			labelHealth.transform.parent.gameObject.SetActive(true);
			labelTarget.transform.parent.gameObject.SetActive(true);
			labelRange.transform.parent.gameObject.SetActive(true);
			labelMoveSpeed.transform.parent.gameObject.SetActive(true);
			labelDesc.transform.parent.gameObject.SetActive(false);
			btnUnlock.gameObject.SetActive (false);
		// This first chain sets the fixed texts per unit id; spell branches skip target, range and
		// speed texts because the later chain or hideAllWithOutDesc hides those panels.
		if(unitId == 2) // Solider
		{
			labelName.text = "Soldier";
			labelType.text = "Type: Troop";
			labelTarget.text = "Ground";
			labelRange.text = "2";
			labelMoveSpeed.text = "6";
		}
		else if(unitId == 3) // Archer
		{
			labelName.text = "Archer";
			labelType.text = "Type: Troop";
			labelTarget.text = "Ground & Fly";
			labelRange.text = "15";
			labelMoveSpeed.text = "5";

			_health = 28;_damage = 16;
		}
		else if(unitId == 9) // Catapult
		{
			labelName.text = "Catapult";
			labelType.text = "Type: Troop";
			labelTarget.text = "Building";
			labelRange.text = "25";
			labelMoveSpeed.text = "3";
			
			_health = 150;_damage = 40;
		}
		else if(unitId == 10) // Dragon
		{
			labelName.text = "Dragon";
			labelType.text = "Type: Troop";
			labelTarget.text = "Ground & Fly";
			labelRange.text = "2";
			labelMoveSpeed.text = "6";
			
			_health = 400;_damage = 28;
		}
		else if(unitId == 11) // Knight
		{
			labelName.text = "Knight";
			labelType.text = "Type: Troop";
			labelTarget.text = "Ground";
			labelRange.text = "4";
			labelMoveSpeed.text = "3.3";
			
			_health = 600;_damage = 28;
		}
		else if(unitId == 13) // Boomer
		{
			labelName.text = "Boomer";
			labelType.text = "Type: Troop";
			labelTarget.text = "Ground";
			labelRange.text = "13";
			labelMoveSpeed.text = "8";
			
			_health = 28; _damage = 40;
		}
		else if(unitId == 14) // Destroyer
		{
			labelName.text = "Destroyer";
			labelType.text = "Type: Troop";
			labelTarget.text = "Building";
			labelRange.text = "3";
			labelMoveSpeed.text = "8";
			
			_health = 15; _damage = 100;
		}
		else if(unitId == 24) // Balloon
		{
			labelName.text = "Ballon";
			labelType.text = "Type: Troop";
			labelTarget.text = "Building";
			labelRange.text = "18";
			labelMoveSpeed.text = "1";
			
			_health = 100; _damage = 40;
		} 
		else if(unitId == 6) // Fireball
		{
			labelName.text = "Fire Ball";
			labelType.text = "Type: Spell";
			
			_health = 0;_damage = 100;
		}
		else if(unitId == 12) // Heal
		{
			labelName.text = "Heal";
			labelType.text = "Type: Spell";
			
			_health = 4;_damage = 0;
		}
		else if(unitId == 20) // Ice
		{
			labelName.text = "Freeze";
			labelType.text = "Type: Spell";
			
			_health = 0;_damage = 5;
		}
		else if(unitId == 21) // Rage
		{
			labelName.text = "Rage";
			labelType.text = "Type: Spell";
			
			_health = 50;_damage = 30;
		}
		else if(unitId == 22) // Haste
		{
			labelName.text = "Haste";
			labelType.text = "Type: Spell";
			
			// For Haste the damage slot carries the value later shown as a move-speed bonus.
			_health = 0;_damage = 0.25f;
		}
		else if(unitId == 30) // Immortal
		{
			labelName.text = "Immortal";
			labelType.text = "Type: Spell";
			
			_health = 0;_damage = 5;
		}
		else if(unitId == 32) // Zombie
		{
			labelName.text = "Zombie";
			labelType.text = "Type: Spell";
			
			_health = 28;_damage = 14;
			
			labelTarget.text = "Ground";
			labelRange.text = "2";
			labelMoveSpeed.text = "6";
			
		}
		else if(unitId == 33) // Healer
		{
			labelName.text = "Healer";
			labelType.text = "Type: Troop";
			
			_health = 28;_damage = 14;
			
			labelTarget.text = "Ground & Fly";
			labelRange.text = "6";
			labelMoveSpeed.text = "6";
			
		}
		else if(unitId == 34) // Charm
		{
			labelName.text = "Charm";
			labelType.text = "Type: Spell";
			
		}
		else if(unitId == 37) // Golem
		{
			labelName.text = "Golem";
			labelType.text = "Type: Troop";
			labelTarget.text = "Building";
			labelRange.text = "3";
			labelMoveSpeed.text = "2";
			
			_health = 800;_damage = 40;
			
			labelDesc.text = "When destroyed explosively two tiny";
			labelDesc.transform.parent.gameObject.SetActive(true);
		}
		else if(unitId == 39) // Shadow
		{
			labelName.text = "Shadow";
			labelType.text = "Type: Troop";
			labelTarget.text = "Ground";
			labelRange.text = "2";
			labelMoveSpeed.text = "6";
			
			_health = 80;_damage = 20;
			
			labelDesc.text = "Effect: Invisible";
			labelDesc.transform.parent.gameObject.SetActive(true);
		}
		
		// Value at level L is base * (1 + (L-1) * scaleLv).
		// For example, with base 80, level 3 and scaleLv 0.1, this gives 96.
		float health = _health + _health * ((level - 1) * UserModel.scaleLv);
		float damage = _damage + _damage * ((level - 1) * UserModel.scaleLv);
		

		
		float healthNext = _health + _health * (level * UserModel.scaleLv);
		float damageNext = _damage + _damage * (level * UserModel.scaleLv);
		
		// Shown as raw floats, so base damage 14 at level 3 with scaleLv 0.1 prints 16.8.
		labelHealth.text = "" + health;
		labelDamage.text = "" + damage;
		
		// This second chain runs once the scaled values are known and overrides panel visibility
		// and some texts per unit, so its SetActive calls win over the resets above.
		if (unitId == 6)
		{
			// fire ball
			labelDamage.transform.parent.gameObject.SetActive(true);
			labelHealth.transform.parent.gameObject.SetActive(false);
			labelTarget.transform.parent.gameObject.SetActive(false);
			labelRange.transform.parent.gameObject.SetActive(false);
			labelMoveSpeed.transform.parent.gameObject.SetActive(false);
		}
		else if(unitId == 12)
		{
			// Heal's scaled health value is multiplied by 30 for the total; at level 1 with base 4
			// the text reads Total heal 120 HP.
			labelDesc.text = "Total heal " + health*30 + " HP";
			labelDesc.transform.parent.gameObject.SetActive(true);
			
			// heal
			labelDamage.transform.parent.gameObject.SetActive(false);
			labelHealth.transform.parent.gameObject.SetActive(true);
			labelTarget.transform.parent.gameObject.SetActive(false);
			labelRange.transform.parent.gameObject.SetActive(false);
			labelMoveSpeed.transform.parent.gameObject.SetActive(false);
		}
		else if(unitId == 20)
		{
			// The Freeze duration is the scaled damage value, 5 seconds at level 1; the damage
			// text set next stays out of view because its panel is hidden below.
			labelDesc.text = "Disables enemy : " + damage + "s";
			
			labelDamage.text = "+" + damage + "   %";
			
			labelDesc.transform.parent.gameObject.SetActive(true);

			labelDamage.transform.parent.gameObject.SetActive(false);
			labelHealth.transform.parent.gameObject.SetActive(false);
			labelTarget.transform.parent.gameObject.SetActive(false);
			labelRange.transform.parent.gameObject.SetActive(false);
			labelMoveSpeed.transform.parent.gameObject.SetActive(false);
			
		}
		else if(unitId == 21)
		{
			// Rage shows its scaled health value as the attack-speed bonus, 50 at level 1, and its
			// damage as a percent bonus.
			labelDesc.text = "Atk.Speed: +" + health + "   %";
			
			labelDamage.text = "+" + damage + "   %";

			labelDesc.transform.parent.gameObject.SetActive(true);

			labelHealth.transform.parent.gameObject.SetActive(false);
			labelTarget.transform.parent.gameObject.SetActive(false);
			labelRange.transform.parent.gameObject.SetActive(false);
			labelMoveSpeed.transform.parent.gameObject.SetActive(false);
		}
		else if(unitId == 22)
		{
			labelMoveSpeed.text = "+" + damage + "";
			
			labelDamage.transform.parent.gameObject.SetActive(false);
			labelHealth.transform.parent.gameObject.SetActive(false);
			labelTarget.transform.parent.gameObject.SetActive(false);
			labelRange.transform.parent.gameObject.SetActive(false);
			labelMoveSpeed.transform.parent.gameObject.SetActive(true);
		}
		else if(unitId == 30)
		{	
			labelDesc.text = "Immune to all damage for :" + damage + " s";
			hideAllWithOutDesc();
		}
		else if(unitId == 32)
		{
			labelDesc.text = "Summon 5 zombie";
			
			labelDesc.transform.parent.gameObject.SetActive(true);
		}
		else if(unitId == 33)
		{
			labelDesc.text = "Healing 80 per second";
			
			labelDesc.transform.parent.gameObject.SetActive(true);
			labelDamage.transform.parent.gameObject.SetActive(false);
		}
		else if(unitId == 34)
		{	
			labelDesc.text = "Turn enemy troops to your side ";
			hideAllWithOutDesc();
		}
		else if(unitId == 35)
		{
			labelName.text = "First Command";
			labelType.text = "Type: Spell";
			
			labelDesc.text = "Select a target for all troops";
			hideAllWithOutDesc();
		}
		else if(unitId == 36)
		{
			labelName.text = "Shadow Dust";
			labelType.text = "Type: Spell";
			
			labelDesc.text = "Make your troops invisible";
			hideAllWithOutDesc();
		}
		
		// Unlock state is checked after the stat texts, so a locked unit has those stats replaced
		// by the unlock message.
		UnlockType unlock = unit.unlock;
		
		if (unlock.mType == UnlockType.TYPE.LEVEL)
		{
			// For LEVEL unlocks data is the map number to clear; with levelMap 4 and data 6 the
			// stats are hidden and the message asks for level 6.
			int levelUnlock = unlock.data;
			
			if (levelUnlock > UserModel.levelMap) 
			{
				hideAllWithOutDesc();
				labelDesc.text = "Unlock when clear level " + levelUnlock;
				
				// labelUpgrade is optional, so every use checks it for null.
				if (labelUpgrade != null)
				{
					labelUpgrade.transform.parent.gameObject.SetActive(false);
				}
			} 
			else 
			{
				// An unlocked unit shows the upgrade panel only when its model allows upgrading.
				if (unit.canUpgrade)
				{
					if (labelUpgrade != null)
					{
						labelUpgrade.transform.parent.gameObject.SetActive(true);
					}
				}
				else
				{
					if (labelUpgrade != null)
					{
						labelUpgrade.transform.parent.gameObject.SetActive(false);
					}
				}
			}
		}
		else if(unlock.mType == UnlockType.TYPE.DIAMON)
		{
			// For DIAMON unlocks the price is shown on the unlock button; the description panel
			// that hideAllWithOutDesc turned on is hidden again, leaving the button alone.
			if (!UserModel.isUnlock(unitId)) {
					hideAllWithOutDesc();

				labelDesc.transform.parent.gameObject.SetActive(false);
							
					btnUnlock.SetActive (true);
					labelPrice.text = unlock.data + "";
					
						if (labelUpgrade != null)
						{
							labelUpgrade.transform.parent.gameObject.SetActive(false);
						}
					
			} else 
			{
				if (unit.canUpgrade)
				{
					if (labelUpgrade != null)
					{
						labelUpgrade.transform.parent.gameObject.SetActive(true);
					}
				}
				else
				{
					if (labelUpgrade != null)
					{
						labelUpgrade.transform.parent.gameObject.SetActive(false);
					}
				}
			}
		}
			// In the scene named TestScene, a unit in the block list gets the blocked message on
			// top of whatever the unlock checks showed.
			if (Application.loadedLevelName.Equals ("TestScene") && UserModel.lstUnitBlock.Contains (unitId)) {
				hideAllWithOutDesc();
				labelDesc.text = "Unit blocked this level.";
			}
		
		if (labelUpgrade != null)
		{
			// priceUpgrade is indexed by the current level, so it holds the cost of moving from
			// that level to the next; at level 5 Max is shown instead.
			if (level < 5)
			{
				labelUpgrade.text = "" + unit.priceUpgrade[level];
			}
			else
				labelUpgrade.text = "Max";
			
			if (canUpgrade())
			{
				labelNote.text = "";
				btnUpgrade.sprite = Util.createSprite ("Images/Common/Button/button_green");
			}
			else
			{
				btnUpgrade.sprite = Util.createSprite ("Images/Common/Button/button_grayscale");
				// The button is grey when upgrading is not allowed; the note names the map still
				// needed when that requirement is unmet.
				if (UserModel.levelMap >= UserModel.arrLevelRequire[level])
				{
					labelNote.text = "";
				}
				else
				{
					labelNote.text = "Clear level " + UserModel.arrLevelRequire[level] + " to upgrade this unit";
				}
			}
		}
		
		// Appended last so the level follows whichever name the branches above set.
		labelName.text += " Lv." + level;
	}
	
	/// <summary>
	/// Used for locked, blocked and description-only units so only the description panel stays
	/// visible.
	/// </summary>
	public void hideAllWithOutDesc()
	{
			labelDamage.transform.parent.gameObject.SetActive(false);
			labelHealth.transform.parent.gameObject.SetActive(false);
			labelTarget.transform.parent.gameObject.SetActive(false);
			labelRange.transform.parent.gameObject.SetActive(false);
			labelMoveSpeed.transform.parent.gameObject.SetActive(false);
			labelDesc.transform.parent.gameObject.SetActive(true);
	}

	public void closeParent ()
	{
			// Hides the enclosing object rather than only this popup.
			this.transform.parent.gameObject.SetActive (false);
	}

	public bool canUpgrade(){
			if (level < 5) {
					// The cleared-map count must reach the requirement for the current level; at
					// level 5 this is false.
					return UserModel.levelMap >= UserModel.arrLevelRequire [level];
			}
			return false;
	}

	public void levelUp ()
	{
			if (level < 5) {
					// Price is checked first, then the map requirement; each failure only shows
					// its own toast. For example 10 stars and price 8 at level 2 leave 2 stars,
					// store level 3 and refresh the popup.
					int priceUpgrade = (int)unit.priceUpgrade [level];
					if (UserModel.star >= priceUpgrade) {
							if (UserModel.levelMap >= UserModel.arrLevelRequire [level]) {
									UserModel.star -= priceUpgrade;
									UserModel.saveData ();
									level++;
									UserModel.setLvUnit (unit.id, level);
									toastMsg ("Success", 1);
									init (unit.id);
							} else {
									toastMsg ("Clear level " + UserModel.arrLevelRequire [level] + " to upgrade this unit", 1);
							}
					} else {
							toastMsg ("Not enough star", 1);
					}
			} else
					toastMsg ("Level max", 1);
	}
}
