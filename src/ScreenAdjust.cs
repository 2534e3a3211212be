/*
 * Sets the main camera's orthographic size in Awake so the visible width of a 1136x640 layout
 * stays fixed on other aspect ratios.
 */
using UnityEngine;

public class ScreenAdjust : MonoBehaviour {
	private const float STANDARD_WIDTH = 1136.0f;
	private const float STANDARD_HEIGHT = 640.0f;
	private const float STANDARD_ORTHOSIZE = 3.2f;
	public bool block;
	void Awake () {
		if (!block) {
			float standard = STANDARD_WIDTH / STANDARD_HEIGHT;
			float ratio = (float)Screen.width / (float)Screen.height;
			// For a 4:3 screen, 1.775/1.333 gives about 1.33, so the size grows from 3.2 to about
			// 4.26.
			float dis = standard / ratio;

			Camera.main.orthographicSize = STANDARD_ORTHOSIZE * dis;
		}
	}

	void Start () {
	
	}
}
