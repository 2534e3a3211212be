/*
 * Popup selling a point for UserModel.pricePoint diamonds: buy deducts the price, notifies
 * BattleGame, saves and hides; short of diamonds, it opens the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBuyPoint : ADownload {
    public Text labelPrice;
	// Use this for initialization
	void Start () {
        labelPrice.text = "" + UserModel.pricePoint;
	}
    
    public void buy() {
        // An equal balance is enough: price 50 with 50 diamonds leaves 0.
        if (UserModel.pricePoint <= UserModel.diamon) {
            UserModel.diamon -= UserModel.pricePoint;
            GameObject.Find("Game").GetComponent<BattleGame>().buyPoint();
            UserModel.saveData();
            gameObject.SetActive(false);
            
        }
        else {
            showShop();
        }
        
    }

    /// <summary>
    /// Declining ends the battle as a loss.
    /// </summary>
    public void close() {
        gameObject.SetActive(false);
        GameObject.Find("Game").GetComponent<BattleGame>().lose();
    }
	// Update is called once per frame
	void Update () {
	
	}
}
