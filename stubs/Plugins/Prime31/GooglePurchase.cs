// Stand-in for Prime31's GooglePurchase: one purchase as the store reports it.
namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
			Canceled,
			Refunded,
		}

		public string packageName;
		public string orderId;
		public string productId;
		public string developerPayload;
		public string type;
		public long purchaseTime;
		public GooglePurchaseState purchaseState;
		public string purchaseToken;
		public string signature;
		public string originalJson;
	}
}
