/*
 * Wraps Google Play billing calls: it starts billing on Start, begins purchases with lowercased
 * product ids, and consumes products once they are bought.
 */
using UnityEngine;

using Prime31;


public class StoreKitPrefabLogic : MonoBehaviourGUI
{
	
	public StoreList storeList;
	
	
	
	void Start()
	{
		this.GetProductData();
	}
	
	public void GetProductData()
	{
		var key="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(key);
	}
	
	public void PurchaseProduct(string productIdentifier)
	{
		var identifier=productIdentifier.ToLower();
		GoogleIAB.purchaseProduct(identifier);
	}

	public void AndroidPurchase(GooglePurchase purchase)
	{
		// Consuming lets the same product be bought again.
		GoogleIAB.consumeProduct(purchase.productId);
	}	 
	
	public bool CanMakePayments()
	{
		return true;
	}

}
