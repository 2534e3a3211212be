/*
 * Popup selling a slot for UserModel.priceSlot diamonds; buy asks BattleGame for the slot and
 * saves when affordable, else opens the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBuyslot : ADownload {
    public Text labelPrice;
	// Use this for initialization
	void Start () {
        labelPrice.text = "" + UserModel.priceSlot;
	}
    
    public void buy() {
        // This method checks the balance but does not change UserModel.diamon itself.
        if (UserModel.priceSlot <= UserModel.diamon) {
            GameObject.Find("Game").GetComponent<BattleGame>().buySlot();
            UserModel.saveData();
            gameObject.SetActive(false);
        }
        else {
            showShop();
        }
        
    }

    public void close() {
        gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
