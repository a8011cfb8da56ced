// Stand-in of Prime31's GooglePurchase (Google IAB plugin): a purchase record; the billing stand-in makes one only in a store a test opened.
namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
			Canceled,
			Refunded
		}

		public string packageName;
		public string productId;
		public string developerPayload;
		public long purchaseTime;
		public GooglePurchaseState purchaseState;
		public string purchaseToken;
		public string signature;
		public string originalJson;

		public override string ToString()
		{
			return string.Format("<GooglePurchase> packageName: {0}, productId: {1}, developerPayload: {2}, purchaseToken: {3}, purchaseState: {4}, signature: {5}, json: {6}",
				packageName, productId, developerPayload, purchaseToken, purchaseState, signature, originalJson);
		}
	}
}
