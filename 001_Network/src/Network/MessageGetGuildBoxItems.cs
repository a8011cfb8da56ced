/*
 * Requests a slice of the club box with an optional limit and offset and a required filter type,
 * and reads the items along with a total count. The limit and offset are sent only when they have
 * a value; a null leaves its key out of the request.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads one page of the club box.
	/// </summary>
	public class MessageGetGuildBoxItems : Core.NetworkMessage
	{
		private int?	m_limit;
		private int	m_filterType;
		private int?	m_offset;

		public List<GuildBox>	mItems;
		public int	mTotalCount;

		public MessageGetGuildBoxItems(MessageCallback callback, int? limit, int filterType, int? offset)
			: base(Common.ApiType.GetGuildBoxItems, callback)
		{
			m_limit = limit;
			m_filterType = filterType;
			m_offset = offset;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// For example, limit 20, filterType 1 and a null offset send only limit and
				// filter_type.
				if (m_limit.HasValue)
				{
					data.Add("limit", m_limit.Value);
				}
				data.Add("filter_type", m_filterType);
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
			if (!GetPacketParam(data, "items", out mItems))
			{
				return false;
			}
			// total_count is read after items and is stored apart from the list's own length.
			if (!GetPacketParam(data, "total_count", out mTotalCount))
			{
				return false;
			}
			return true;
		}
	}
}
