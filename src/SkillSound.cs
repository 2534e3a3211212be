using UnityEngine;

/// <summary>
/// Holds the sound name that GGArrow plays when its flight lands.
/// </summary>
public class SkillSound : MonoBehaviour {
    public string sound_hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
