/*
 * Flies a projectile from its current position to a target along a quadratic Bezier curve, then
 * plays a hit sound and animation. fly sets the start point, arc control point, duration and
 * whether the end point keeps tracking the target; LateUpdate then advances along the curve each
 * frame until the duration has passed. getRotation turns the sprite along the path by flipping its
 * x scale and tilting it.
 */
using UnityEngine;

public class GGArrow : MonoBehaviour {
    public GameObject target;
    private bool rotate;
    private bool isDone;
    private Vector3 lastPos;
    private bool followTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    Vector3 pos1;
    Vector3 pos2;
    Vector3 pos3;
    float t;
    public float time;
    public void fly(GameObject target,bool rotate,float height, bool followTarget) {
        this.target = target;
        this.followTarget = followTarget;
        pos1 = transform.position;
        t = 0;

        float distance = Vector3.Distance(pos1, target.transform.position);
        gameObject.GetComponent<Animator>().Play("Def");

        lastPos = target.transform.position;
        // Duration grows with distance, has a floor of half a second, and adds a quarter of the
        // arc height; e.g. distance 6 and height 2 give 2 + 0.5 = 2.5 seconds.
        time = distance / 3;
        if (time < .5f) {
            time = .5f;
            
        }
        time += height/ 4;
        pos2 = Vector3.Lerp(pos1,  target.transform.position, .5f);
        // The control point sits at the midpoint, lifted above the start when the target is lower
        // than the start, otherwise above the target, so the path always arcs upward.
        if (pos2.y < pos1.y) {
            pos2.y = pos1.y + height * 1.7f;
        } else {
            pos2.y = target.transform.position.y + height * 1.5f;
        }

        this.rotate = rotate;
        // Without following, target is cleared so the end point stays at lastPos captured above.
        if (!followTarget)
            this.target = null;
        isDone = false;
    }
    /// <summary>
    /// Direction pointing left or straight up or down flips the sprite and measures against the
    /// left axis; the angle is negated for up-left and down-right. Example: direction (1,1) keeps
    /// +45 degrees.
    /// </summary>
    public Quaternion getRotation(Vector3 pointFrom, Vector3 pointTo) {
        Vector3 from = pointTo - pointFrom;
        Vector3 to;
        if (from.x <= 0) {
            to = new Vector3(-1, 0);
            transform.localScale = new Vector3(-1,1,1);
        }
        else {
            transform.localScale = new Vector3(1,1,1);
            to = new Vector3(1, 0);
        }
        
        float angle = Vector3.Angle(from, to);
        if (from.x <= 0 && from.y > 0 || from.x > 0 && from.y < 0) {
            angle = -angle;
        }
        return Quaternion.Euler(0f, 0, angle);
    }

    void LateUpdate() {
        if (isDone)
            return;

        if (target != null) {
            lastPos = target.transform.position;
        }
        
        t += Time.deltaTime;
        pos3 = lastPos;

        // Clamping makes the last frame land exactly on the end point and lets the t == time test
        // below fire.
        if (t >= time) {
            t = time;
        }
        float tt = t / time;
        // tt runs from 0 to 1, weighting start, control and end points of the curve.
        transform.position = (1 - tt) * (1 - tt) * pos1 + 2 * (1 - tt) * tt * pos2 + tt * tt * pos3;

        if (rotate) {
            transform.Rotate(0f, 0f, 10f);
        } else {
            // The facing is taken from a point one frame ahead; near the end that sample would
            // pass the end, so the last rotation is kept.
            float tBehind = t + Time.deltaTime;
            if (tBehind < time) {
                float tt2 = tBehind / time;
                Vector3 pointAfter = (1 - tt2) * (1 - tt2) * pos1 + 2 * (1 - tt2) * tt2 * pos2 + tt2 * tt2 * pos3;
                transform.localRotation = getRotation(transform.position, pointAfter);
            }
        }
        // Runs once on arrival: plays the hit sound when a SkillSound is attached and switches the
        // animator to Hit.
        if (t == time) {
            isDone = true;
            if (!followTarget) {
                gameObject.transform.rotation = Quaternion.identity;
            }

            SkillSound sound = gameObject.GetComponent<SkillSound>();
            if (sound != null) {
                GGSoundManager.getInstance().playSFX(sound.sound_hit);
            }

            gameObject.GetComponent<Animator>().Play("Hit");
            target = null;
        }
    }
}
