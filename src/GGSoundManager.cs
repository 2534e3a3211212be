/*
 * Lazily created singleton holding the music and sound-effect switches as 1 or 0, read from
 * PlayerPrefs with a default of 1 and saved on every toggle. Each play, pause or mute call finds
 * the scene object named "GGSoundManager" by name. It forwards to that object's AudioSource or
 * GGSoundManagerEditor and does nothing if the object is absent. onDestroy clears the singleton,
 * so the next getInstance rereads the stored settings.
 */
using UnityEngine;
public class GGSoundManager {
	
	private static GGSoundManager instance;
	private GameObject objSound;
	public int isMusicOn = 1;
	public int isSFXOn = 1;
	
	public GGSoundManager() {
		isMusicOn = PlayerPrefs.GetInt("Music",1);
		isSFXOn = PlayerPrefs.GetInt("SFX",1);
	}
	public static GGSoundManager getInstance()
	{
		if(instance == null)
			instance = new GGSoundManager();
		return instance;
	}
	
	public void playMusic(string music)
	{ 
		if(isMusicOn == 1) {
			GameObject source = GameObject.Find("GGSoundManager");
			// A request for the clip name already assigned is skipped, so asking for the current
			// track does not restart it. New clips load from Resources/Sounds.
			if(source != null && !source.GetComponent<AudioSource>().clip.name.Equals(music))
			{
				AudioClip clip = (AudioClip) Resources.Load("Sounds/"+music);
				source.GetComponent<AudioSource>().clip = clip;
				source.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	public static void onDestroy() {
        instance = null;
		GameObject objSound = GameObject.Find("GGSoundManager");
		if(objSound != null){
			objSound.GetComponent<GGSoundManagerEditor>().onDestroy();
		}
	}
	public void onOffSFX() {
		if(isSFXOn == 1) {
			isSFXOn = 0;	
		} else {
			isSFXOn = 1;
		}
		PlayerPrefs.SetInt("SFX",isSFXOn);
		PlayerPrefs.Save();
	}

	public void onOffMusic() {
		if(isMusicOn == 1) {
			isMusicOn = 0;	
		} else {
			isMusicOn = 1;
		}
		PlayerPrefs.SetInt("Music",isMusicOn);
		PlayerPrefs.Save();
		// Toggling music also flips the source's mute. Toggling effects only changes the flag
		// checked before each effect plays.
		GameObject source = GameObject.Find("GGSoundManager");
		if(source != null)
			source.GetComponent<GGSoundManagerEditor>().MuteMusic();
	}

	/// <summary>
	/// Pause and resume change volume only, so the track keeps advancing while silent.
	/// </summary>
	public void pauseMusic() {
		GameObject source = GameObject.Find("GGSoundManager");
		if(source != null){
			source.GetComponent<GGSoundManagerEditor>().sourceAudio.volume = 0f;
		} 
	}
	
	public void resumeMusic() {
		GameObject source = GameObject.Find("GGSoundManager");
		if(source != null)
			source.GetComponent<GGSoundManagerEditor>().sourceAudio.volume = 1f;
	}

	public void playSFX(string clipname) {
		if(isSFXOn == 1) {
			GameObject objManager = GameObject.Find("GGSoundManager");
			if(objManager != null) {
				objManager.GetComponent<GGSoundManagerEditor>().playSFX(clipname);
			}
		}
	}
}
