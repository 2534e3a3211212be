/*
 * Loads a Resources asset asynchronously on a coroutine hosted by the given ADownload. It then
 * passes the asset, with the caller's name and parameter, to that host's loadAssetComplete.
 */
using UnityEngine;
using System.Collections;

public class LoadingAsset {
	private ADownload aScene;
	private string assetName;
	private string path;
	private object mParam;

	public void load(string assetName, string path, object mParam, ADownload aScene) {
		this.assetName = assetName;
		this.path = path;
		this.aScene = aScene;
		this.mParam = mParam;
		aScene.StartCoroutine(loadingAsset());
	}
	
	IEnumerator loadingAsset() {
		ResourceRequest resourceRequest = Resources.LoadAsync(path,typeof(Object));
		while(!resourceRequest.isDone) {
			yield return 0;
		}
		aScene.loadAssetComplete(assetName, mParam, resourceRequest.asset);
	}
}
