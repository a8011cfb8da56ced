// Stand-in of Prime31's GoogleSkuInfo (Google IAB plugin): a product's details; the billing stand-in lists them only in a store a test opened.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string title;
		public string price;
		public string type;
		public string description;
		public string productId;
		public string priceCurrencyCode;
		public long priceAmountMicros;
	}
}
