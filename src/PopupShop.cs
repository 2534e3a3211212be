/*
 * Diamond shop popup. The product slots stay hidden until the IAP store reports success. Then, on
 * a single frame, Update shows the slots and fills each one from the store product at the same
 * index, including its title, its localized price and a diamond count parsed from the title. A
 * purchase passes the slot's index back to IAPStore.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PopupShop : ADownload {

	public DiamonProduct[] lstProduct;
	/// <summary>
	/// Makes sure the slots are filled only once after the store becomes ready.
	/// </summary>
	private bool initHUD =false;
	public Text labelDiamon;
	private int diamonBuy;

	void Start () {
		diamonBuy = PlayerPrefs.GetInt ("BuyDiamon", 0);
		for (int i=0; i<lstProduct.Length;i++) {
			lstProduct[i].gameObject.SetActive(false);
		}
	}
	
	void Update () {
		if (IAPStore.getInstance().success && !initHUD) {
			for (int i=0; i<lstProduct.Length;i++) {
				lstProduct[i].gameObject.SetActive(true);
			}
			initHUD = true;
			// Slot i is matched to store product i, so lstProduct needs at least as many entries
			// as the store has products.
			for (int i=0; i<IAPStore.getInstance().m_Controller.products.all.Length;i++)
			{
				Product p = IAPStore.getInstance().m_Controller.products.all[i];
				Debug.Log(string.Join(" - ", new [] {
					p.metadata.localizedTitle,
					p.metadata.localizedDescription,
					p.metadata.isoCurrencyCode,
					p.metadata.localizedPrice.ToString(),
					p.metadata.localizedPriceString}));
				lstProduct[i].labelTitle.text = IAPStore.getInstance().m_Controller.products.all[i].metadata.localizedTitle;
				lstProduct[i].labelPrice.text = IAPStore.getInstance().m_Controller.products.all[i].metadata.localizedPriceString;
				// Takes the first run of digits in the trimmed title, so "500 Diamonds" gives
				// "500". A title with no digits gives an empty string.
				string diamonAmount = System.Text.RegularExpressions.Regex.Match(IAPStore.getInstance().m_Controller.products.all[i].metadata.localizedTitle.Trim(), @"\d+").Value;
				lstProduct[i].labelDiamon.text = diamonAmount;
				lstProduct[i].index = i;
			}
		}
	}

	public void buyDiamon(int index){
		// The index is the one set for the slot in Update, which is the position of the product in
		// the store's list.
		IAPStore.getInstance().buyDiamon (index);

	}

	public void close(){
		Destroy (this.gameObject);
	}
}
