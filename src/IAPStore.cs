/*
 * Wraps Unity IAP in a lazily created singleton that registers six consumable products, starts one
 * purchase at a time and adds to UserModel.diamon when a purchase is processed. getInstance
 * creates the instance and calls initIAP, which hands the object to UnityPurchasing.Initialize.
 * The store then calls back OnInitialized or OnInitializeFailed, and for each purchase
 * ProcessPurchase or OnPurchaseFailed. buyDiamon records the chosen index and sets
 * m_PurchaseInProgress, and both purchase callbacks clear that flag.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System.Security.Cryptography.X509Certificates;

public class IAPStore : IStoreListener
{
    static IAPStore instance;

	public bool success = false;
	public IStoreController m_Controller;
	public IExtensionProvider m_Extensions;
	public bool m_PurchaseInProgress;
	private CrossPlatformValidator validator;
	private int m_SelectedItemIndex = -1;
	/// <summary>
	/// Holds the amount added for each product index, indexed the same way buyDiamon indexes
	/// products.all; for example, index 2 adds 1200.
	/// </summary>
	private int[] diamonAdd = new int[] { 80, 500, 1200, 2500, 6500, 14000 };
	public static IAPStore getInstance()
	{
		if (instance == null)
		{
			instance = new IAPStore();
			instance.initIAP ();
		}
		return instance;
	}

	/// <summary>
	/// Starts a purchase only when none is already in progress. m_Controller is set only in
	/// OnInitialized, so this relies on initialization having succeeded.
	/// </summary>
	public void buyDiamon(int index) {
			Debug.Log("Buy index "+index + " "+m_PurchaseInProgress);
			if ( !m_PurchaseInProgress )
			{
				m_SelectedItemIndex = index;
				m_PurchaseInProgress = true;
				Debug.Log("Buy index ");
				m_Controller.InitiatePurchase(m_Controller.products.all[index]);
			}
	}

	public void initIAP()
	{
		// Create a builder, first passing in a suite of Unity provided stores.
		var module = StandardPurchasingModule.Instance();

		var builder = ConfigurationBuilder.Instance(module);
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey(
			"YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		Debug.Log("add products ");


		builder.AddProduct("weldarel.diamon.80.play", ProductType.Consumable);
		builder.AddProduct("weldarel.diamon.500.play", ProductType.Consumable);
		builder.AddProduct("weldarel.diamon.1200.play", ProductType.Consumable);
		builder.AddProduct("weldarel.diamon.2500.play", ProductType.Consumable);
		builder.AddProduct("weldarel.diamon.6500.play", ProductType.Consumable);
		builder.AddProduct("weldarel.diamon.14000.play", ProductType.Consumable);
		
		Debug.Log("end add products ");
		UnityPurchasing.Initialize(this, builder);
	}



    public void OnInitializeFailed(InitializationFailureReason error)
	{
		// success is set on both outcomes, so it only tells callers that initialization has
		// finished.
		success = true;
		Debug.Log("Billing failed to initialize!");
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			// Ask the user if billing is disabled in device settings.
			Debug.Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			// Developer configuration error; check product metadata.
			Debug.Log("No products available for purchase!");
			break;
		}
		// The toast appears only when a CanvasLoading object exists in the scene.
		GameObject load = GameObject.Find ("CanvasLoading");
		if (load != null)
			load.GetComponent<LoadingScene> ().toastMsg ("There's error while loading data, please try again",1f);
	}

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log("Receipt: " + e.purchasedProduct.receipt);

		m_PurchaseInProgress = false;
		
		// Credits diamon only when the delivered product matches, by ordinal id, the one buyDiamon
		// selected. Returning Complete tells Unity IAP the purchase is finished either way.
		string productId_select = m_Controller.products.all[m_SelectedItemIndex].definition.id;
		if (string.Equals(e.purchasedProduct.definition.id, productId_select, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));
			UserModel.diamon += diamonAdd[m_SelectedItemIndex];
			UserModel.saveData();
		}
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product item, PurchaseFailureReason p)
	{
		Debug.Log("Purchase failed: " + item.definition.id);
		Debug.Log(p);
		
		GameObject load = GameObject.Find ("CanvasLoading");
		if (load != null)
			load.GetComponent<LoadingScene> ().toastMsg ("There's error while purchasing, please try again",1f);
		m_PurchaseInProgress = false;
	}
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		success = true;
		// Overall Purchasing system, configured with products for this application.
		m_Controller = controller;
		m_Extensions = extensions;


		Debug.Log("Available items: " + controller.products.all.Length);

                foreach (var item in controller.products.all)
		{
            Debug.Log(string.Join(" - ", new[] {
                item.metadata.localizedTitle,
                item.metadata.localizedDescription,
                item.metadata.isoCurrencyCode,
                item.metadata.localizedPrice.ToString(),
                item.metadata.localizedPriceString
            }));
		}
	}
}
