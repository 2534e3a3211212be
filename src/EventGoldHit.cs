/*
 * Compares the unit's health with the last recorded value and logs the damage measured in shares
 * of max health once more than one share is lost, then moves the baseline.
 */
using UnityEngine;

public class EventGoldHit : MonoBehaviour {

    public Unit mUnit;
    public int point;
    private float lastHealth = 0;
    public EventGoldHit() {
    }

    public void run() {
        if (lastHealth == 0)
        {
            lastHealth = mUnit.maxHp;
        }
        // Example: maxHp 100 and point 4 give a share of 25; losing 30 logs 1.2 and resets the
        // baseline.
        float share = mUnit.maxHp / point;
        float damage = lastHealth - mUnit.health;
        if (damage > share) {
            Debug.Log("" + (damage/share));
            lastHealth = mUnit.health;
        }
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
