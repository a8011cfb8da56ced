/*
 * Buys a shop item and reads back the shop state and item stacks, in the same order
 * MessageGetUserShops uses. The request adds the item id, count, purchase type, master versions
 * and campaign ids to the check data. The keys given to the constructor are passed on to the base
 * class.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Buys a shop item. The master versions are those the purchase was priced with; they replace
	/// the list GetCheckData builds from the same table names.
	/// </summary>
	public class MessagePurchaseShopItem : Core.NetworkMessage
	{
		private int	m_shopItemId;
		private int	m_purchaseNum;
		private int	m_purchaseType;
		private List<MasterVersion>	m_masterVersions;
		private List<int>	m_campaignScheduleIds;

		public List<UserShop>	mUserShops;
		public List<ItemStack>	mUserItemStacks;

		public MessagePurchaseShopItem(MessageCallback callback, int shopItemId, int purchaseNum, int purchaseType, List<MasterVersion> masterVersions, List<int> campaignScheduleIds, List<string> keys)
			: base(Common.ApiType.PurchaseShopItem, callback, null, keys)
		{
			m_shopItemId = shopItemId;
			m_purchaseNum = purchaseNum;
			m_purchaseType = purchaseType;
			m_masterVersions = masterVersions;
			m_campaignScheduleIds = campaignScheduleIds;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("shop_item_id", m_shopItemId);
				// The purchase count is sent under the key cnt.
				data.Add("cnt", m_purchaseNum);
				data.Add("purchase_type", m_purchaseType);
				// Assignment is used instead of Add because Add throws on a key that already
				// exists, while the indexer overwrites it.
				data["master_versions"] = _CreateObjectList<MasterVersion>(m_masterVersions);
				data.Add("campaign_schedule_ids", m_campaignScheduleIds);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// user_shops is read before user_item_stacks, and a failure on either returns false.
			if (!GetPacketParam(data, "user_shops", out mUserShops))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_item_stacks", out mUserItemStacks))
			{
				return false;
			}
			return true;
		}
	}
}
