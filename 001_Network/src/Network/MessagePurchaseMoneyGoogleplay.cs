using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Hands a Google Play purchase to the server, which checks it and grants the coins. The reply
	/// gives the additions granted with the purchase.
	/// </summary>
	public class MessagePurchaseMoneyGoogleplay : Core.NetworkMessage
	{
		private string	m_signedData;
		private string	m_signedPurchaseJson;

		public List<IapShopItemAddition>	mIapShopItemAdditions;

		public MessagePurchaseMoneyGoogleplay(MessageCallback callback, string signedData, string signedPurchaseJson)
			: base(Common.ApiType.PurchaseMoneyGoogleplay, callback)
		{
			m_signedData = signedData;
			m_signedPurchaseJson = signedPurchaseJson;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("signed_data", m_signedData);
				data.Add("signed_purchase_json", m_signedPurchaseJson);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "iap_shop_item_additions", out mIapShopItemAdditions))
			{
				return false;
			}
			return true;
		}
	}
}
