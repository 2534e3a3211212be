using UnityEngine;

public class SFXPool : MonoBehaviour {
	public AudioSource sourceClip;
	// Use this for initialization
	void Start () {
	}
		
	// Update is called once per frame
	void Update () {
		// Deactivating a finished source marks it free for reuse and lets clearSound remove it.
		if(sourceClip.clip != null && !sourceClip.isPlaying) {
            this.gameObject.SetActive(false);
		}
	}
}
