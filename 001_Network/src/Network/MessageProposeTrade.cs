/*
 * Proposes a trade of up to three footballers, plus item and box lists, to the user given by
 * userId. Only the parts that are set are sent: nullable ids without a value and null lists are
 * left out entirely. A proposal made only of items therefore has none of the three footballer
 * keys. The reply's footballers are read through _Obj2Footballers into mUserFootballers, and a
 * failure there returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Proposes a trade to another user; the counterpart of MessageAcceptTrade. The reply gives the
	/// user's footballers.
	/// </summary>
	public class MessageProposeTrade : Core.NetworkMessage
	{
		private int	m_userId;
		/// <summary>
		/// The three slots are independent: with slot 1 null and slot 2 set, only
		/// user_footballer_id2 is sent.
		/// </summary>
		private int?	m_userFootballerId1;
		private int?	m_userFootballerId2;
		private int?	m_userFootballerId3;
		private List<UserTradeItem>	m_userTradeItemList;
		private List<UserBoxTradeFootballer>	m_userBoxTradeFootballerList;

		public Dictionary<long, OwnedFootballerData>	mUserFootballers;

		public MessageProposeTrade(MessageCallback callback, int userId, int? userFootballerId1, int? userFootballerId2, int? userFootballerId3, List<UserTradeItem> userTradeItemList, List<UserBoxTradeFootballer> userBoxTradeFootballerList)
			: base(Common.ApiType.ProposeTrade, callback)
		{
			m_userId = userId;
			m_userFootballerId1 = userFootballerId1;
			m_userFootballerId2 = userFootballerId2;
			m_userFootballerId3 = userFootballerId3;
			m_userTradeItemList = userTradeItemList;
			m_userBoxTradeFootballerList = userBoxTradeFootballerList;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("user_id", m_userId);
				// Each footballer id and list is sent only when it has a value, as in MessageAcceptTrade.
				if (m_userFootballerId1.HasValue)
				{
					data.Add("user_footballer_id1", m_userFootballerId1.Value);
				}
				if (m_userFootballerId2.HasValue)
				{
					data.Add("user_footballer_id2", m_userFootballerId2.Value);
				}
				if (m_userFootballerId3.HasValue)
				{
					data.Add("user_footballer_id3", m_userFootballerId3.Value);
				}
				// Each list is converted through _CreateObjectList; an empty list that is not null
				// is still added.
				if (m_userTradeItemList != null)
				{
					data.Add("user_trade_item_list", _CreateObjectList<UserTradeItem>(m_userTradeItemList));
				}
				if (m_userBoxTradeFootballerList != null)
				{
					data.Add("user_box_trade_footballer_list", _CreateObjectList<UserBoxTradeFootballer>(m_userBoxTradeFootballerList));
				}
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// Only the footballers are read back; the request's items and box lists get no reply
			// fields.
			if (!_Obj2Footballers(data, out mUserFootballers))
			{
				return false;
			}
			return true;
		}
	}
}
