/*
 * Sends a page number and a type, and reads only the paging from the reply: the current page, the
 * last page and the count per page. No list of entries is read here.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads one page of the club box history; the caller keeps only the paging.
	/// </summary>
	public class MessageGetGuildBoxHistories : Core.NetworkMessage
	{
		private int	m_page;
		private int	m_type;

		public int	mNowPage;
		public int	mMaxPage;
		public int	mCountPerPage;

		public MessageGetGuildBoxHistories(MessageCallback callback, int page, int type)
			: base(Common.ApiType.GetGuildBoxHistories, callback)
		{
			m_page = page;
			m_type = type;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("page", m_page);
				data.Add("type", m_type);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// The three paging ints are read in order, so a failure on now_page stops before
			// max_page and count_per_page are read.
			if (!GetPacketParam(data, "now_page", out mNowPage))
			{
				return false;
			}
			if (!GetPacketParam(data, "max_page", out mMaxPage))
			{
				return false;
			}
			if (!GetPacketParam(data, "count_per_page", out mCountPerPage))
			{
				return false;
			}
			return true;
		}
	}
}
