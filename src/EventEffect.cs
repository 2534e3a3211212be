using UnityEngine;

public class EventEffect : MonoBehaviour {

    public Effect.EffectType effectId;
    public EventEffect() {
    }

    /// <summary>
    /// Only Invisible has an effect. Needs a Unit on this object.
    /// </summary>
    public void run() {
        Unit unit = GetComponent<Unit>();
        if (effectId == Effect.EffectType.Invisible) {
            unit.setInvisible();
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
