/*
 * Shows one hero's icon, its saved level and its upgrade cost in gold. The level is read from the
 * PlayerPrefs key "Hero" plus the unit id, and it defaults to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarel.util;
using UnityEngine.Purchasing;

public class HeroItem : ADownload 
{

	public Image icon;
	public Text labelLevel;
	public Text labelGold;
	private int unitID;
	private int level;
	void Start () {
		
	}
	
	void Update () {
		
	}

	public int getGoldUp(){
		
		// Cost rises by 100 per level: level 1 costs 100 and level 3 costs 300.
		return 100+100*(level-1);
	}

	public void init(int unitId){
		
		unitID = unitId;
		icon.sprite = Util.createSpriteIconHero (unitId);
		level = PlayerPrefs.GetInt ("Hero" + unitId, 1);
		labelLevel.text = "Level :"+level;
		labelGold.text = "Gold :" + getGoldUp();
	}

	public void levelUp(){
		LevelScene levelScene = GameObject.Find ("Script").GetComponent<LevelScene> ();
		
	}

}
