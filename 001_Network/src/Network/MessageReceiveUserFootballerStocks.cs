/*
 * Takes one stored footballer out and asks for a page of the stocks, shaped by a limit, an offset,
 * sort settings and 21 optional filter values. The constructor packs the filters into m_filters in
 * the same order as FILTER_KEYS, and SendContent walks both arrays by index, so the two must keep
 * the same length and order. Only the values that are set reach the request. The reply gives a
 * total count and the page list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Takes one footballer out of storage. The reply gives the storage page again, filtered and
	/// sorted as the request asks.
	/// </summary>
	public class MessageReceiveUserFootballerStocks : Core.NetworkMessage
	{
		/// <summary>
		/// Keys of the filters, in the order the constructor takes them: the 18 positions (null when
		/// not selected), the keeper, then the unique filter's kind and value.
		/// </summary>
		private static readonly string[] FILTER_KEYS =
		{
			"center_back", "left_side_back", "right_side_back", "defensive_half",
			"center_half", "offensive_half", "shadow_striker", "left_mid_fielder",
			"right_mid_fielder", "left_side_half", "right_side_half", "left_side_attacker",
			"right_side_attacker", "forward", "left_wing", "right_wing",
			"center_forward", "striker", "keeper", "filter_type",
			"filter_value"
		};

		private long		m_userFootballerId;
		private int?		m_limit;
		/// <summary>
		/// The value at index i is sent under FILTER_KEYS[i]: index 0 is centerBack as center_back,
		/// 18 is keeper, and 19 and 20 are filterType and filterValue. A new filter must be added
		/// at the same index in both arrays.
		/// </summary>
		private int?[]		m_filters;
		private int?		m_sortRole;
		private int?		m_sortType;
		private int?		m_offset;

		public int							mTotalCount;
		public List<OwnedFootballerData>	mUserFootballerStocks;

		public MessageReceiveUserFootballerStocks(MessageCallback callback,
			long userFootballerId, int? limit, int? centerBack, int? leftSideBack,
			int? rightSideBack, int? defensiveHalf, int? centerHalf, int? offensiveHalf,
			int? shadowStriker, int? leftMidFielder, int? rightMidFielder, int? leftSideHalf,
			int? rightSideHalf, int? leftSideAttacker, int? rightSideAttacker, int? forward,
			int? leftWing, int? rightWing, int? centerForward, int? striker,
			int? keeper, int? filterType, int? filterValue, int? sortRole,
			int? sortType, int? offset)
			: base(Common.ApiType.ReceiveUserFootballerStocks, callback)
		{
			m_userFootballerId = userFootballerId;
			m_limit = limit;
			m_filters = new int?[]
			{
				centerBack, leftSideBack, rightSideBack, defensiveHalf,
				centerHalf, offensiveHalf, shadowStriker, leftMidFielder,
				rightMidFielder, leftSideHalf, rightSideHalf, leftSideAttacker,
				rightSideAttacker, forward, leftWing, rightWing,
				centerForward, striker, keeper, filterType,
				filterValue
			};
			m_sortRole = sortRole;
			m_sortType = sortType;
			m_offset = offset;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// The footballer id is always added, as a long.
				data.Add("user_footballer_id", m_userFootballerId);
				// Only the values that are set are sent.
				if (m_limit.HasValue)
				{
					data.Add("limit", m_limit.Value);
				}
				// The loop bound comes from FILTER_KEYS, so m_filters must have at least 21
				// entries. With only leftWing set, index 14 is the only one with a value, and just
				// left_wing is added.
				for (int i = 0; i < FILTER_KEYS.Length; i++)
				{
					if (m_filters[i].HasValue)
					{
						data.Add(FILTER_KEYS[i], m_filters[i].Value);
					}
				}
				if (m_sortRole.HasValue)
				{
					data.Add("sort_role", m_sortRole.Value);
				}
				if (m_sortType.HasValue)
				{
					data.Add("sort_type", m_sortType.Value);
				}
				if (m_offset.HasValue)
				{
					data.Add("offset", m_offset.Value);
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
			// total_count is read before the page list, and a failure on either returns false.
			if (!GetPacketParam(data, "total_count", out mTotalCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_footballer_stocks", out mUserFootballerStocks))
			{
				return false;
			}
			return true;
		}
	}
}
