/*
 * Requests the trade screen data with only the check data and reads five reply values. The
 * footballers are read through _Obj2Footballers rather than GetPacketParam, into a dictionary
 * keyed by long, and the item stacks are read only after it succeeds.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's trade in progress (null when none), the trade notice, the friends to trade
	/// with and the user's footballers and items.
	/// </summary>
	public class MessageGetTrade : Core.NetworkMessage
	{
		public Trade	mTrade;
		public TradeNotify	mTradeNotify;
		public List<Friend>	mFriends;
		public Dictionary<long, OwnedFootballerData>	mUserFootballers;
		public List<ItemStack>	mUserItemStacks;

		public MessageGetTrade(MessageCallback callback)
			: base(Common.ApiType.GetTrade, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			// Nothing is added beyond the check data; this request takes no parameters.
			if (data != null)
			{
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// Read first; a false here returns before any other field is touched.
			if (!GetPacketParam(data, "trade", out mTrade))
			{
				return false;
			}
			if (!GetPacketParam(data, "trade_notify", out mTradeNotify))
			{
				return false;
			}
			if (!GetPacketParam(data, "friends", out mFriends))
			{
				return false;
			}
			if (!_Obj2Footballers(data, out mUserFootballers))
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
