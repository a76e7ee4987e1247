// Stand-in for Prime31's GoogleIAB (Google Play billing). There is no store: it answers unpaid.
// init reports billing as supported, queryInventory finds no purchases and no product details,
// and every purchase and consume fails. Each answer comes as a GoogleIABManager event on the next
// frame.
using System.Collections.Generic;

namespace Prime31
{
	public class GoogleIAB
	{
		/// <summary>The response code the store gives for a failed purchase ("error").</summary>
		const int ResponseError = 6;

		public static void init(string publicKey)
		{
			NextFrame.Post(GoogleIABManager.RaiseBillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			NextFrame.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
		}

		public static void purchaseProduct(string sku)
		{
			NextFrame.Post(() => GoogleIABManager.RaisePurchaseFailed("no store: " + sku + " was not bought", ResponseError));
		}

		public static void consumeProduct(string sku)
		{
			NextFrame.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("no store: " + sku + " is not owned"));
		}

		public static void unbindService()
		{
		}
	}
}
