/*
 * Plain data pair of points, pos1 and pos2, with no behaviour.
 */
using UnityEngine;

public class Line {
    public Vector3 pos1;
    public Vector3 pos2;
}
