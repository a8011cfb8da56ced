/*
 * Request that sends an exchange id and a count to the ExchangeMedalItem API on top of the common
 * check data. Its callback only passes on whether the transport succeeded.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Exchanges medals for the item of one medal exchange. The reply carries nothing more.
	/// </summary>
	public class MessageExchangeMedalItem : Core.NetworkMessage
	{
		private int	m_id;
		private int	m_cnt;

		public MessageExchangeMedalItem(MessageCallback callback, int id, int cnt)
			: base(Common.ApiType.ExchangeMedalItem, callback)
		{
			m_id = id;
			m_cnt = cnt;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			// The fields are added only when GetCheckData gives a dictionary. SendContent returns
			// true either way.
			if (data != null)
			{
				data.Add("id", m_id);
				data.Add("cnt", m_cnt);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			return true;
		}
	}
}
