/*
 * Sends a page number and reads that page of history with its paging: the current page, the last
 * page and the count per page, then the entries. The paging values are read before the list, so a
 * failure on any of them leaves mGachaHistories untouched.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads one page of the user's scout history.
	/// </summary>
	public class MessageGetGachaHistories : Core.NetworkMessage
	{
		private int	m_page;

		/// <summary>
		/// This is the page the reply reports, kept separate from the requested m_page.
		/// </summary>
		public int	mNowPage;
		public int	mMaxPage;
		public int	mCountPerPage;
		public List<GachaHistory>	mGachaHistories;

		public MessageGetGachaHistories(MessageCallback callback, int page)
			: base(Common.ApiType.GetGachaHistories, callback)
		{
			m_page = page;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("page", m_page);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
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
			if (!GetPacketParam(data, "gacha_histories", out mGachaHistories))
			{
				return false;
			}
			return true;
		}
	}
}
