/*
 * Settings popup. Its buttons turn music and sound effects on or off through GGSoundManager, and
 * setView moves each switch knob to match the current state. close only hides the popup, so it can
 * be shown again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupSetting : MonoBehaviour {

	public RectTransform btnMusic;
	public RectTransform btnSfx;

	public void  musicClick() {
		GGSoundManager.getInstance().onOffMusic();
		setView ();
	}
	public void  sfxClick() {
		GGSoundManager.getInstance().onOffSFX();
		setView ();
	}

	void Start () {
		setView ();
	}
	public void reset()
	{
		// Wipes all progress the same way LevelScene.reset does, then reloads the level-select
		// scene.
		UserModel.lstUnit.Clear();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("Stamina", UserModel.MAX_STAMINA);

		Application.LoadLevel("LevelScene");
	}

	public void close(){
		gameObject.SetActive (false);
	}
	public void setView() {
		if (GGSoundManager.getInstance().isMusicOn == 1) {
			// A flag of 1 places the knob at +36, meaning on. Any other value places it at -36.
			btnMusic.anchoredPosition = new Vector2 (36, 0);
		} else {
			btnMusic.anchoredPosition = new Vector2 (-36, 0);
		}
		if (GGSoundManager.getInstance().isSFXOn == 1) {
			btnSfx.anchoredPosition = new Vector2 (36, 0);
		} else {
			btnSfx.anchoredPosition = new Vector2 (-36, 0);
		}
	}

	void Update () {
		
	}
}
