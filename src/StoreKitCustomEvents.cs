/*
 * Relays Google Play billing events to the linked StoreList (readiness, purchase success and
 * purchase failure) and listens only while the component is enabled.
 */
using UnityEngine;
using Prime31;

public class StoreKitCustomEvents: MonoBehaviour
{
	public StoreList storeList;
	
	// Hands the billing's answers on to the store.
	void OnEnable()
	{
		GoogleIAB.billingReadyEvent += billingReady;
		GoogleIAB.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent += purchaseFailed;
	}
	
	/// <summary>
	/// Unsubscribing stops the static events from calling this component once it is disabled or
	/// destroyed.
	/// </summary>
	void OnDisable()
	{
		GoogleIAB.billingReadyEvent -= billingReady;
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent -= purchaseFailed;
	}
	
	void billingReady()
	{
		storeList.AndroidProductsReceived();
	}
	
	void purchaseSucceeded(GooglePurchase purchase)
	{
		storeList.storeKitPrefabLogic.AndroidPurchase(purchase);
		storeList.PurchaseSuccessful(purchase.productId);
	}
	
	/// <summary>
	/// The error string is not passed on to the store.
	/// </summary>
	void purchaseFailed(string error)
	{
		storeList.PurchaseFailed();
	}
}
