/*
 * A time-up panel that shows the current time price every frame while it is active. hide closes it
 * and calls lose on the Game object's BattleGame, and buyTime calls addTime there before closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTimeUp : ADownload{

    public Animator ani;
    public Text labelPrice;
	// Use this for initialization
	void Start () {
	    	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    labelPrice.text = "" + UserModel.priceTime;

	}

    public void show()
    {
        gameObject.SetActive(true);
        ani.GetComponent<Animator>().Play("TimeUp", -1, 0);
    }

    public void hide()
    {
        gameObject.SetActive(false);
        GameObject.Find("Game").GetComponent<BattleGame>().lose();
    }

    public void buyTime()
    {
        GameObject.Find("Game").GetComponent<BattleGame>().addTime();
        gameObject.SetActive(false);
    }
}
