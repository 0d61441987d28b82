/*
 * Handles in-app purchases through OpenIAB. Start maps each product ID to the same SKU on the
 * Google and iOS stores. A successful purchase grants the matching credit, saves the game and
 * consumes the item, and an inventory query consumes every owned SKU.
 */
using UnityEngine;
using System.Linq;
using OnePF;
using PreviewLabs;

public class InGamePurchase : OpenIABEventListener {

	// Use this for initialization
	void Start () 
	{
		Init(GlobalRes.KEY_IAP);


		for (int i = 0; i<UIAppPurchase.myProductList.Length; i++) {
			// Each product ID is used unchanged as its SKU on both stores.
			OpenIAB.mapSku(UIAppPurchase.myProductList[i], OpenIAB_Android.STORE_GOOGLE, UIAppPurchase.myProductList[i]);
			OpenIAB.mapSku(UIAppPurchase.myProductList[i], OpenIAB_iOS.STORE, UIAppPurchase.myProductList[i]);
		}

	}


	// Event upon successful purchase
	protected override void purchaseSucceededEvent(Purchase purchase) 
	{			
		base.purchaseSucceededEvent(purchase);

		Debug.Log ("BUY " + purchase.Sku);

		if (purchase != null) 
		{
			for(int i = 0; i < UIAppPurchase.myProductList.Length; i++)
			{
				Debug.Log("comparing " + purchase.Sku + " and " + UIAppPurchase.myProductList[i]);
				if(purchase.Sku.CompareTo(UIAppPurchase.myProductList[i]) == 0)
				{
					Debug.Log("buy ed " + purchase.Sku);
					// myProductPrice is read at the same index as myProductList, so the two arrays
					// must stay parallel. Credit is saved and flushed before the purchase is
					// consumed.
					Game.getInstance().addCredit(UIAppPurchase.myProductPrice[i]);
					Game.getInstance().saveGame();
					

					PreviewLabs.PlayerPrefs.Flush();
					OpenIAB.consumeProduct(purchase);
					break;
				}
			}
		}
   	}

	protected override void queryInventorySucceededEvent(OnePFInventory inventory) 
	{
		base.queryInventorySucceededEvent (inventory);
		string[] productSKUs = inventory.GetAllOwnedSkus().ToArray();
		foreach (string productSKU in productSKUs)
		{
			// Owned items are consumed here without any credit being granted.
			OpenIAB.consumeProduct(inventory.GetPurchase(productSKU));
		}

		Game.getInstance().saveGame();
		PreviewLabs.PlayerPrefs.Flush();
		
	}


	int getProductIndexByID(string productID)
	{
		for (int i = 0; i<UIAppPurchase.myProductList.Length; i++) {
			if(productID.CompareTo(UIAppPurchase.myProductList[i]) == 0)
			{
				return i;
			}
		}

		// An unknown ID also returns 0, which cannot be told apart from the first product.
		return 0;
	}
}
