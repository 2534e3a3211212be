/*
 * Loading overlay that survives scene loads, is shown by ADownload.LoadScene, and hides itself one
 * second after each new level loads.
 */
using UnityEngine;

public class LoadingScene : ADownload {
    public GameObject loadingObj;
	// Use this for initialization
	void Start () {
	
	}
    public void showLoading()
    {
        loadingObj.SetActive(true);
    }
    void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }
    void OnLevelWasLoaded()
    {
        Invoke("end", 1);
    }
    public void end()
    {
        loadingObj.SetActive(false);

    }
}
