/*
 * Component on the persistent "GGSoundManager" object that owns the music AudioSource and a pool
 * of effect players. Each clip name gets a child group "GGClip_<name>" holding up to maxSFX copies
 * of the poolSFX prefab. playSFX reuses an inactive copy or adds one. Update sweeps inactive
 * copies every five seconds and destroys copies on any scene change.
 */
using UnityEngine;
public class GGSoundManagerEditor : MonoBehaviour {
	public string currentScene;
	public AudioSource sourceAudio;
	public GameObject poolSFX;
	/// <summary>
	/// This toggles rather than sets mute, so it matches the stored music flag only if each flag
	/// change calls it exactly once.
	/// </summary>
	public void MuteMusic() {
		if(!sourceAudio.mute) {
			sourceAudio.mute = true;
		} else {
			sourceAudio.mute = false;	
		}
	}
	
	public void playSFX(string clipname) {
		
		if(GGSoundManager.getInstance().isSFXOn == 1) {
			Transform groupSFX = this.transform.FindChild("GGClip_"+clipname);
			GameObject objSFX;
			if(groupSFX == null) {
				objSFX = new GameObject ("GGClip_"+clipname);
				objSFX.transform.parent = this.transform;
			} else {
				objSFX = groupSFX.gameObject;	
			}

			Transform objFound = null;
			int count = objSFX.transform.childCount;
			foreach(Transform item in objSFX.transform) {
				if(!item.gameObject.activeSelf){
					objFound = item;
					break;
				}
				
			}
			if(objFound == null) {
				// With every copy busy and 5 already in the group, the request plays nothing: a
				// sixth overlapping shot of one clip is dropped. A reused copy keeps its clip and
				// is just replayed.
				if(count < maxSFX) {
					GameObject poolObject = (GameObject) Instantiate(poolSFX);
					poolObject.name = "GGClip_"+clipname;
					poolObject.transform.parent = objSFX.transform;
					AudioClip clip = (AudioClip) Resources.Load("Sounds/"+clipname);
					AudioSource sorceSFX = poolObject.GetComponent<AudioSource>();
					sorceSFX.clip = clip;
					sorceSFX.Play();
				}
			} else {
				objFound.gameObject.SetActive(true);
				objFound.gameObject.GetComponent<AudioSource>().Play();
			}
		}
	}
	
	private float time;
	
	private float timeClearPool = 5f;
	private float maxSFX = 5f;

	public void clearSound(bool clearActive = false) {
		foreach (Transform item in this.transform) {
			// The bound childCount-1 leaves the last child of each group untouched. With 3 copies,
			// only indices 0 and 1 are checked. Destroy is deferred to frame end, so indices stay
			// valid during the loop.
			for (int i = 0; i < item.childCount-1; i++) {
				Transform objFound = item.GetChild(i);
				if(clearActive) {
					GameObject.Destroy(objFound.gameObject);
				} else {
					if(!objFound.gameObject.activeSelf){
						GameObject.Destroy(objFound.gameObject);
					}
				}
			}
		}
	}
	
	public void onDestroy()
	{
		Destroy(this.transform.gameObject);
	}
	
	/// <summary>
	/// Awake applies the stored music setting before the first frame. DontDestroyOnLoad keeps the
	/// object, and its music, alive across scene loads.
	/// </summary>
	void Awake () {
		if(GGSoundManager.getInstance().isMusicOn == 0)
			sourceAudio.mute = true;
		DontDestroyOnLoad(this.transform.gameObject);
	}
	
	// Use this for initialization
	void Start () {
		currentScene = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {	
		// A scene change is detected by comparing level names each frame.
		if(!Application.loadedLevelName.Equals(currentScene)) {
			currentScene = Application.loadedLevelName;
			clearSound(true);
		}
		
		time += Time.deltaTime;
		if(time >= timeClearPool) {
			time = 0;
			clearSound();
		}
	}
}
