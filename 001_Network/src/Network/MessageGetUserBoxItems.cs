/*
 * Sends limit, page and offset together and reads the page's items with the total and footballer
 * counts. The callback returns false when the request failed or any of the three reply keys can't
 * be read, checking them in that order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads one page of the user's present box.
	/// </summary>
	public class MessageGetUserBoxItems : Core.NetworkMessage
	{
		private int	m_limit;
		private int	m_page;
		private int	m_offset;

		public List<UserBox>	mItems;
		public int	mTotalCount;
		public int	mFootballerCount;

		public MessageGetUserBoxItems(MessageCallback callback, int limit, int page, int offset)
			: base(Common.ApiType.GetUserBoxItems, callback)
		{
			m_limit = limit;
			m_page = page;
			m_offset = offset;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// All three paging values are sent even when zero; none is optional here, unlike
				// the nullable ones MessageGetUserCupStats sends.
				data.Add("limit", m_limit);
				data.Add("page", m_page);
				data.Add("offset", m_offset);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "items", out mItems))
			{
				return false;
			}
			if (!GetPacketParam(data, "total_count", out mTotalCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "footballer_count", out mFootballerCount))
			{
				return false;
			}
			return true;
		}
	}
}
