// Stand-in for the Prime31 billing plug-in (a billing service; not rebuilt here). It answers on
// the next frame through C# events, and it answers unpaid: every purchase fails unless a test's
// own call sets approvePurchases.
using System;
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}

	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIAB
	{
		public static event Action billingReadyEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;

		/// <summary>Only a test's own call sets it.</summary>
		public static bool approvePurchases;

		public static void init(string publicKey)
		{
			Engine.NextFrame(delegate
			{
				if (billingReadyEvent != null)
				{
					billingReadyEvent();
				}
			});
		}

		public static void purchaseProduct(string productId)
		{
			Engine.NextFrame(delegate
			{
				if (approvePurchases && purchaseSucceededEvent != null)
				{
					purchaseSucceededEvent(new GooglePurchase { productId = productId });
				}
				else if (!approvePurchases && purchaseFailedEvent != null)
				{
					purchaseFailedEvent("unpaid");
				}
			});
		}

		public static void consumeProduct(string productId)
		{
		}
	}
}

// Stand-in for the AdMob ad plug-in (an ad service; not rebuilt here): it shows no ads.
public static class AdMobAndroid
{
	public static void init(string publisherId)
	{
	}
}
