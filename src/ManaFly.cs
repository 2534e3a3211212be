/*
 * Moves a UI element between two anchored positions over a set time after a 0.4 s delay. It then
 * destroys itself and restarts the Point animation above the game's point text.
 */
using UnityEngine;

public class ManaFly : MonoBehaviour {

    public BattleGame game;
    public RectTransform rectTransform;
    private float time;
    private float tmpTime;
    private Vector2 from;
    private Vector2 to;
    private bool run;
    // Use this for initialization
    void Start () {
        game = GameObject.Find("Game").GetComponent<BattleGame>();
	}

    public void move(Vector2 from, Vector2 to, float time)
    {
        this.time = time;
        this.from = from;
        this.to = to;
        this.tmpTime = 0;
        Invoke("runFly", 0.4f);
    }

    public void runFly()
    {
        run = true;
    }
    // Update is called once per frame
    void Update ()
    {
        if (run)
        {
            tmpTime += Time.deltaTime;
            if (tmpTime > time)
            {
                // The clamp makes tmpTime equal time exactly on the last frame, so the == check
                // below succeeds.
                tmpTime = time;
            }
            rectTransform.anchoredPosition = Vector2.Lerp(from, to, tmpTime/time);
            if(tmpTime == time)
            {
                run = false;
                GameObject.Destroy(gameObject);
                game.txtPoint.GetComponentInParent<Animator>().Play("Point", -1, 0);
            }
        }
	}
}
