/*
 * Drives one tutorial prompt: its methods forward a single action to BattleGame or LevelScene,
 * found by object name, and most then destroy the prompt. pauseGame and requestTroopLv4_1 keep it,
 * the latter moving its animator to the next step. With touchDestroy set, any left click dismisses
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialScript : ADownload {

    public bool touchDestroy;
    public bool forcePosition;
    public Vector3 posForce;
    public TutorialScript() {

    }

	// Use this for initialization
	void Start () {
	    // With forcePosition set, the child tooltip is placed at posForce when the step starts.
	    if (forcePosition) {
            GetComponentInChildren<ToolTipChild>().initPos(posForce);
        }
	}

    public void showUpgrade() {
        GameObject.Find("Script").GetComponent<LevelScene>().showUpgrade();
        Destroy(gameObject);
    }

    public void viewEnemy() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        // Shows range and description for the first unit returned by getUnit(false) at a fixed
        // point, so that list needs at least one unit.
        game.showRange(new Vector3(-2.5f, .71f),game.getUnit(false)[0]);
        game.showDesc(new Vector3(-2.5f, .71f), game.getUnit(false)[0]);
        Destroy(gameObject);
    }
    public void showTroop() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        game.showTroop();
        Destroy(gameObject);
    }

    public void choseTroop(int id) {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        // The chosen unit id is added to the player's unit list before choseUnit runs.
        UserModel.lstUnit.Add(id);
        game.choseUnit();
        Destroy(gameObject);
    }

    public void battle() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        game.btnAttack();
        Destroy(gameObject);
    }
    public void requestTroopLv4_1() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        game.resumeGame();
        Vector3 realPos = Input.mousePosition;
        
        // Only x and y of the converted pointer position are passed to requestUnit.
        realPos = Camera.main.ScreenToWorldPoint(realPos);
        game.requestUnit(realPos.x, realPos.y);
        // Unlike requestTroopLv4_2, the prompt stays and moves to its second animation step.
        GetComponent<Animator>().Play("Tut4_Step2");
    }
    public void requestTroopLv4_2() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        game.resumeGame();
        Vector3 realPos = Input.mousePosition;

        realPos = Camera.main.ScreenToWorldPoint(realPos);
        game.requestUnit(realPos.x, realPos.y);
        Destroy(gameObject);
    }
    public void pauseGame() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        game.pauseGame();
    }

    public void destroy() {
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
	    // Dismisses the prompt on the first left mouse press.
	    if (touchDestroy) {
	        if (Input.GetMouseButtonDown(0)) {
	            Destroy(gameObject);
	        }
	    }
	}
}
