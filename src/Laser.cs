/*
 * Draws a beam by enabling the start, mid and end pieces and moving end to a world point. mid is
 * rotated by Util.getRotation and stretched along x to end's local distance from the origin;
 * endLight hides all three pieces.
 */
using UnityEngine;
using weldarel.util;

public class Laser : MonoBehaviour {

	public GameObject start;
	public GameObject mid;
	public GameObject end;

	// Use this for initialization
	void Start () {
		
	}

	public void initTarget (Vector3 to)
	{
		start.SetActive (true);
		mid.SetActive (true);
		end.SetActive (true);
		end.transform.position = to;
		float length = Vector3.Distance (Vector3.zero,end.transform.localPosition);
		mid.transform.localRotation = Util.getRotation(mid.transform,Vector3.zero,end.transform.localPosition);
		mid.transform.localScale = new Vector3 (length, 1);
	}

	public void endLight ()
	{
		start.SetActive (false);
		mid.SetActive (false);
		end.SetActive (false);

	}
}
