/*
 * Exposes a one-argument method so UI events can play a sound effect through GGSoundManager.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void playSound(string sound)
    {
        GGSoundManager.getInstance().playSFX(sound);
    }
}
