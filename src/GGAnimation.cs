using UnityEngine;

public class GGAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// done only hides the object, so it can be shown again. destroy removes it.
    /// </summary>
    public void done() {
        gameObject.SetActive(false);
    }

    public void destroy() {
        Destroy(gameObject);
    }
}
