/*
 * Moves an object in a straight line to a target over a set time, turned to face its direction of
 * travel, and hides it on arrival. initData must run first, because until then run is false and
 * Update does nothing.
 */
using UnityEngine;

public class GGMoving : MonoBehaviour {

    private Vector3 from;
    private Vector3 to;
    private float time;
    private float tmpTime;
    private float speed = -1;

    private bool run;
    
    public void initData(Vector3 from, Vector3 to, float time)
    {
        this.from = from;
        this.to = to;
        this.time = time;
        // For example, from (0,0) to (4,3) in 2 s gives 5 / 2 = 2.5 units per second.
        speed = Vector3.Distance(from, to) / time;
        run = true;
        tmpTime = 0;
        transform.localRotation = setRotation(from, to);

    }

    

    public Quaternion  setRotation(Vector3 pointFrom, Vector3  pointTo)
    {        
        Vector3 vectorDaiDien = pointTo - pointFrom;
        Vector3 vectorCoDinh;
        // Leftward travel mirrors the object on x and measures the angle from (-1,0). For example,
        // direction (-1,1) gives 45°, which the check below negates to -45°.
        if (vectorDaiDien.x <= 0)
        {
            vectorCoDinh = new Vector3(-1, 0);
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            vectorCoDinh = new Vector3(1, 0);
        }
        float angle = Vector3.Angle(vectorCoDinh, vectorDaiDien);
        if (
                (vectorDaiDien.x <= 0 && vectorDaiDien.y > 0)  || 
                (vectorDaiDien.x > 0 && vectorDaiDien.y < 0 )
            )
        {
            angle = -angle;
        }
        return Quaternion.Euler(0, 0, angle);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (run)
        {
            tmpTime += Time.deltaTime;
            // Time is clamped, so the final frame hides the object instead of moving it.
            if (tmpTime>=time)
            {
                tmpTime = time;
            }
            if (tmpTime < time)
            {
                transform.position = Vector3.MoveTowards(transform.transform.position, to, speed * Time.deltaTime);
            } else
            {
                gameObject.SetActive(false);
                run = false;
            }

        }
    }
}
