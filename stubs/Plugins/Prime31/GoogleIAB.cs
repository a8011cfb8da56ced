// Stand-in of Prime31's GoogleIAB (Google IAB plugin): billing is never available here; every request is answered "not paid" on a later frame through GoogleIABManager's events.
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIAB
	{
		private const string UNAVAILABLE = "billing unavailable";
		// Google Play's BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE.
		private const int RESPONSE_BILLING_UNAVAILABLE = 3;

		public static void init(string publicKey)
		{
			GoogleIABManager.Post(() => GoogleIABManager.RaiseBillingNotSupported(UNAVAILABLE));
		}

		public static void unbindService()
		{
		}

		/// <summary>
		/// Answers an empty inventory: nothing bought, no products.
		/// </summary>
		public static void queryInventory(string[] skus)
		{
			GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed(UNAVAILABLE, RESPONSE_BILLING_UNAVAILABLE));
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed(UNAVAILABLE));
		}
	}
}
