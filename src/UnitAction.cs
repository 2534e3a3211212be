/*
 * Plain data pairing a UnitController with a damage amount.
 */
using UnityEngine;

public class UnitAction {
    public UnitController unit;
    public float damage;
}
