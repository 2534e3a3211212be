/*
 * Battle pause popup: resetGame pauses the battle, ends it as a loss and removes the popup;
 * quitGame loads LevelScene; close only removes the popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupResetGame : ADownload {

    public PopupResetGame() {

    }

    public void resetGame() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
        game.pauseGame();
        game.lose();
        Destroy(gameObject);
    }
    public void quitGame() {
        LoadScene("LevelScene");
    }
    public void close() {
        Destroy(gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
