// Stand-in of Prime31's GoogleIAB (Google IAB plugin): billing is not available here; every request is answered "not paid" on a later frame through GoogleIABManager's events.
// Only a test's own call of openStore may open the store (billing supported, its products sold and consumed); nothing in the start, the engine stand-in or the game calls it, and a new process starts with it closed (start/Program.NewProcess).
using System.Collections.Generic;
using System.Globalization;

namespace Prime31
{
	public static class GoogleIAB
	{
		private const string UNAVAILABLE = "billing unavailable";
		// Google Play's BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE.
		private const int RESPONSE_BILLING_UNAVAILABLE = 3;
		private const string PACKAGE_NAME = "app.package";

		// The store a test opened: the products it sells and their prices in yen; null while billing is unavailable.
		private static Dictionary<string, int> s_products;
		// The purchases the open store has made and not consumed, by product.
		private static Dictionary<string, GooglePurchase> s_purchases;

		/// <summary>
		/// Opens the store for a test: billing is supported and the products listed (product id → price in yen) are sold.
		/// </summary>
		public static void openStore(IDictionary<string, int> prices)
		{
			s_products = new Dictionary<string, int>(prices);
			s_purchases = new Dictionary<string, GooglePurchase>();
		}

		public static void init(string publicKey)
		{
			if (s_products != null)
			{
				GoogleIABManager.Post(() => GoogleIABManager.RaiseBillingSupported());
				return;
			}
			GoogleIABManager.Post(() => GoogleIABManager.RaiseBillingNotSupported(UNAVAILABLE));
		}

		public static void unbindService()
		{
		}

		/// <summary>
		/// Answers the store's purchases not consumed and the details of the products asked for that it sells; a closed store has none.
		/// </summary>
		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			if (s_products != null)
			{
				purchases.AddRange(s_purchases.Values);
				foreach (string sku in skus)
				{
					if (s_products.ContainsKey(sku))
					{
						infos.Add(new GoogleSkuInfo {
							title = sku,
							price = "¥" + s_products[sku].ToString("N0", CultureInfo.InvariantCulture),
							type = "inapp",
							description = sku,
							productId = sku,
							priceCurrencyCode = "JPY",
							priceAmountMicros = s_products[sku] * 1000000L
						});
					}
				}
			}
			GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (s_products == null || !s_products.ContainsKey(sku))
			{
				GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed(UNAVAILABLE, RESPONSE_BILLING_UNAVAILABLE));
				return;
			}
			long time = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			string token = System.Guid.NewGuid().ToString("N");
			GooglePurchase purchase = new GooglePurchase {
				packageName = PACKAGE_NAME,
				productId = sku,
				developerPayload = developerPayload,
				purchaseTime = time,
				purchaseState = GooglePurchase.GooglePurchaseState.Purchased,
				purchaseToken = token,
			};
			purchase.originalJson = MiniJSON.Json.Serialize(new Dictionary<string, object> {
				{ "orderId", "GPA." + token.Substring(0, 16) },
				{ "packageName", PACKAGE_NAME },
				{ "productId", sku },
				{ "purchaseTime", time },
				{ "purchaseState", 0 },
				{ "developerPayload", developerPayload },
				{ "purchaseToken", token },
			});
			purchase.signature = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(token));
			s_purchases[sku] = purchase;
			GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase;
			if (s_products != null && s_purchases.TryGetValue(sku, out purchase))
			{
				s_purchases.Remove(sku);
				GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
				return;
			}
			GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed(UNAVAILABLE));
		}
	}
}
