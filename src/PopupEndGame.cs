/*
 * Shows the end-of-battle result. On a win it lists the units used, rates the clear by play time
 * into one to three stars, records the clear and any first-time star bonuses in UserModel, sets
 * the bonus bar and label, and lights the earned stars one after another. Stars are lit through
 * Invoke calls to runStar0, runStar1 and runStar2 by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupEndGame : ADownload
{
    public GameObject objWin;
    public GameObject objLose;
	public GameObject contentUse;
    public GameObject goBonus;
    public GameObject goBtnAccept;
    public Text labelBonus;
    public Image bgBonus;
    public Image[] star;

    private bool runBonus;
    /// <summary>
    /// Both start at three times the per-star diamond bonus, read from UserModel when the popup
    /// object is created.
    /// </summary>
    private float totalBonus = UserModel.diamonBonus * 3;
    private float tmpBonus;
    private float nextBonus = UserModel.diamonBonus * 3;
    public Animator aniGold;
    private float nextPercent;
    private float currentPercent;
    private int lastGold;
    // Use this for initialization
    void Start() {
		
    }

    public void reset() {

        // Restarts by reloading TestScene through the inherited LoadScene.
        LoadScene("TestScene");
    }
	
	/// <summary>
	/// Adds one icon per unit type in BattleGame.lstUnitUse under contentUse, labelled with that
	/// entry's count.
	/// </summary>
	public void addUnit(){
		var unitUse = GameObject.Find("Game").GetComponent<BattleGame> ().lstUnitUse;
		
		foreach (var unitId in unitUse.Keys) {
			int value = unitUse[unitId];
			var prefab = Resources.Load ("Prefabs/BattleScene/UnitUse");
			GameObject item = (GameObject)GameObject.Instantiate (prefab);
			item.transform.SetParent(contentUse.transform);
			item.transform.localScale = Vector3.one;
			item.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			item.GetComponent<Image>().sprite = weldarel.util.Util.createSpriteIconHero(unitId);
			item.GetComponentInChildren<Text>().text = "" + value;
		}
	}

    public void win(float timeGame) {
        objLose.SetActive(false);
        objWin.SetActive(true);
		addUnit();
        int levelCurrent = UserModel.getLevel(UserModel.currentLevel);
        // Stars by timeGame: 90 or more gives 3, 60 up to 90 gives 2, anything lower 1; e.g. 75
        // gives 2.
        int countStar = 1;
        if (timeGame >= 90) {
            countStar = 3;
        }
        else if (timeGame >= 60) {
            countStar = 2;
        }
        UserModel.clearLevel(UserModel.currentLevel, countStar);
        // countStar is at least 1, so this always runs. Each tier either claims its first-time
        // bonus, marking it with setBonusStar, or, if already claimed, sets the bar to that tier's
        // fill and removes one per-star bonus from the total.
        if (countStar >= 1) {
            if (UserModel.getBonusStar(UserModel.currentLevel, 1) == 0) {
                nextPercent = .66f;
                nextBonus = 1 * 10;
                UserModel.setBonusStar(UserModel.currentLevel, 1);
            }
            else {
                bgBonus.fillAmount = .66f;
                totalBonus -= UserModel.diamonBonus;
            }
        }

        if (countStar >= 2) {
            if (UserModel.getBonusStar(UserModel.currentLevel, 2) == 0) {
                nextPercent = .33f;
                nextBonus = 1 * 5;
                UserModel.setBonusStar(UserModel.currentLevel,2);
            }
            else {
                bgBonus.fillAmount = .33f;
                totalBonus -= UserModel.diamonBonus;
            }
        }

        if (countStar == 3) {
            if (UserModel.getBonusStar(UserModel.currentLevel, 3) == 0) {
                nextPercent = 0;
                nextBonus = 0;
                UserModel.setBonusStar(UserModel.currentLevel, 3);
            }
            else {
                bgBonus.fillAmount = 0;
                totalBonus -= UserModel.diamonBonus;
            }
        }
        // Example: diamonBonus 10, three stars, tiers 1 and 2 already claimed: total goes 30, 20,
        // 10, fill ends at .33, and nextBonus 0 sets runBonus.
        labelBonus.text = "" + totalBonus;
        for (int i = 0; i < countStar; i++) {
            // Star i lights after i * 0.5 seconds, so countStar must stay at 3 or below to match
            // the runStar methods.
            Invoke("runStar" + i, i*0.5f);
        }
        
        // Besides its starting value, the fill reaches 0 only in the already-claimed third-star
        // branch.
        if (bgBonus.fillAmount == 0) {
            labelBonus.text = "Empty";
        }
        else if (nextBonus < totalBonus) {
            runBonus = true;
            currentPercent = bgBonus.fillAmount;
        }
    }

    public void runAnimation() {
        
    }

    public void runStar0() {
        star[0].color = new Color(1, 1, 1);
    }

    public void runStar1() {
        star[1].color = new Color(1, 1, 1);
    }

    public void runStar2() {
        star[2].color = new Color(1, 1, 1);
    }

    public void lose() {
        objLose.SetActive(true);
        objWin.SetActive(false);
    }

    /// <summary>
    /// Music is resumed before returning to LevelScene.
    /// </summary>
    public void quit() {
        GGSoundManager.getInstance().resumeMusic();
        LoadScene("LevelScene");
    }

    

    // Update is called once per frame
    void Update() {
        if (runBonus) {
        }

    }
}
