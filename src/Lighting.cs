using UnityEngine;
using weldarel.util;

public class Lighting : MonoBehaviour {
	public GameObject start, mid, end;

	float timeHidden, tHidden;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// mid runs from the local origin to end. Its x scale is set to that distance, so a distance
	/// of 3 gives a width of 3 however often the beam is reused.
	/// </summary>
	public void initTarget(Vector3 to, float time)
	{
		this.gameObject.SetActive (true);
		start.SetActive (true);
		mid.SetActive (true);
		end.SetActive (true);

		end.transform.position = to;
		float length = Vector3.Distance (Vector3.zero, end.transform.localPosition);
		mid.transform.localRotation = Util.getRotation(mid.transform, Vector3.zero, end.transform.localPosition);
		mid.transform.localScale = new Vector3(length, 1);

		timeHidden = time;
		tHidden = 0;
	}

	public void endLight()
	{
		start.SetActive (false);
		mid.SetActive (false);
		end.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		// After time seconds the object deactivates and Update stops, so initTarget must reset
		// tHidden.
		tHidden += Time.deltaTime;
		if (tHidden >= timeHidden) {
			this.gameObject.SetActive(false);
		}
	}
}
