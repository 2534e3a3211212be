/*
 * Base MonoBehaviour for UI screens that shows toasts, creates prefabs from Resources under named
 * canvases, and runs asynchronous scene loads. A scene change goes from LoadScene or LoadScene1
 * into the loadScene coroutine. nextScene acts as a one-shot guard, so only the first load request
 * on an instance starts a load. Subclasses override the empty virtual callbacks to receive asset
 * and download completion.
 */
using UnityEngine;

using System.Collections;
using weldarel.util;
using System.Collections.Generic;



public class ADownload : MonoBehaviour
{
	private GameObject loading;	
    private AsyncOperation async;
    private string nextScene = string.Empty;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	/// <summary>
	/// If a toast with identical text is already showing, its "Toast" animation restarts from time
	/// 0 instead of a second copy being stacked; only the first object named "ToastMsg(Clone)" is
	/// checked.
	/// </summary>
	public void toastMsg(string msg,float timeInSecond = ToastMsg.NORMAL_TIME)
	{
		GameObject go = GameObject.Find("ToastMsg(Clone)");
		bool isFound = false;
		if(go != null)
		{
			if(go.GetComponentInChildren<UnityEngine.UI.Text>().text.Equals(msg))
			{
				isFound = true;
				go.GetComponent<Animator>().Play("Toast",-1,0);
			}
		}
		if(!isFound){
			Object prefab = Resources.Load("Prefabs/Scene/ToastMsg", typeof(Object));
			GameObject toastMsgPrefab =  Instantiate(prefab) as GameObject;	
			toastMsgPrefab.GetComponent<ToastMsg>().initData(msg,timeInSecond);
		}
			
	}
    /// <summary>
    /// Parents the new instance under CanvasPopup and zeroes its offsets so the RectTransform
    /// stretches to fill the popup canvas; scale is reset to one because SetParent keeps the world
    /// transform by default.
    /// </summary>
    public GameObject addPrefabToCanvasPopup(string prefab)
    {
        Object objPrefab = Resources.Load(prefab);
        GameObject gObject = Instantiate(objPrefab) as GameObject;
        Transform parent = GameObject.Find("CanvasPopup").transform;
        gObject.transform.SetParent(parent);
        gObject.transform.localScale = Vector3.one;
        gObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        gObject.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        gObject.GetComponent<RectTransform>().offsetMin = Vector2.zero;  
        return gObject;
    }
    public GameObject addPrefabToScene(string prefab, GameObject parent)
    {
        Object objPrefab = Resources.Load(prefab);
        GameObject gObject = Instantiate(objPrefab) as GameObject;
        if (parent != null)
        {
            gObject.transform.SetParent(parent.transform);
        }
        gObject.transform.localScale = Vector3.one;
        return gObject;
    }
	public virtual void loadAssetComplete(string assetName,object mParam,Object asset)
	{
	}
    public void LoadScene1(string nextScene)
    {
        // nextScene is set only here and in LoadScene and is never cleared in this class, so once
        // a load has started, later calls on this instance do nothing.
        if (this.nextScene.Equals(string.Empty))
        {
            this.nextScene = nextScene;
            StartCoroutine(loadScene());
        }

    }

	public void LoadScene(string nextScene)
    {

        if (this.nextScene.Equals(string.Empty))
        {
			
			GameObject go = GameObject.Find("CanvasLoading");
			if(go != null)
			{
				go.GetComponent<LoadingScene>().showLoading();
			}
			// Loading "TestScene" switches the music to "bgbattle"; every other scene plays
			// "background".
			if(nextScene.Equals("TestScene")){
				GGSoundManager.getInstance().playMusic("bgbattle");
			}else
				GGSoundManager.getInstance().playMusic("background");
            this.nextScene = nextScene;
            // Only root objects are destroyed, because children go with their root. Objects named
            // UnbiasedTime, GGSoundManager or CanvasLoading, and any MainCamera-tagged root, are
            // kept for the new scene.
            GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
            for (int i = 0; i < allObjects.Length; i++)
            {
                if (allObjects[i].name.Equals("UnbiasedTime") ||allObjects[i].name.Equals("GGSoundManager") || allObjects[i].name.Equals("CanvasLoading") || allObjects[i].tag.Equals("MainCamera")  || allObjects[i].transform.parent != null)
                    continue;
                Destroy(allObjects[i]);
            }

            StartCoroutine(loadScene());
        }
    }
    /// <summary>
    /// Starts the async load of nextScene and yields once per frame until the operation reports
    /// done.
    /// </summary>
    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(nextScene);
        while (!async.isDone)
        {
            yield return async.isDone;
        }
    }
    /// <summary>
    /// Must only be called after loadScene has assigned async.
    /// </summary>
    public void ActivateScene()
    {
		
        async.allowSceneActivation = true;
    }
    public void showShop()
    {

        UnbiasedTime.Instance.StartAndroid();
        
    }
    
    public void buyStamina()
    {
       
        GameObject canvasPopup = GameObject.Find("CanvasPopup");
        Object resPrefab = Resources.Load("Prefabs/Scene/BuyStamina", typeof(Object));
        GameObject aPrefab = Instantiate(resPrefab) as GameObject;
        // Passing false keeps the prefab's own local layout under the popup canvas instead of
        // preserving its world position.
        aPrefab.transform.SetParent(canvasPopup.transform, false);
    }
	public bool ShowLoading()
	{
		GameObject canvasPopup = GameObject.Find("CanvasPopup");
		Object resPrefab = Resources.Load("Prefabs/Scene/Loading", typeof(Object));
        loading = Instantiate(resPrefab) as GameObject;
		loading.transform.SetParent(canvasPopup.transform, false); 
		return true;
	}
	public void HiddenLoading()
	{
        // Destroys only the overlay from the latest ShowLoading call, since loading holds just
        // that one reference.
        Destroy(loading);
	}
    /// <summary>
    /// Empty hooks that subclasses override to receive download results, keyed by either a numeric
    /// or a string action id.
    /// </summary>
    public virtual void downloadComplete(int actionId, byte[] data)
	{
	}
	public virtual void downloadComplete(string actionId, string data)
	{

	}
}
