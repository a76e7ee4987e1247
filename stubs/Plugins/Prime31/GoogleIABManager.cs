// Stand-in for Prime31's GoogleIABManager: the billing events the project listens to. GoogleIAB
// raises them on the next frame.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void RaiseBillingSupported()
		{
			if (billingSupportedEvent != null) billingSupportedEvent();
		}

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
		}

		internal static void RaiseConsumePurchaseFailed(string error)
		{
			if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
		}

		/// <summary>
		/// For tests only (nothing in the program calls it): the answer a paid purchase gets,
		/// the signed purchase data awaiting the server's verification, raised at once.
		/// </summary>
		public static void TestOnlyCompletePurchase(string purchaseData, string signature)
		{
			if (purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(purchaseData, signature);
		}
	}
}
