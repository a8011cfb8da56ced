using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Takes items out of the present box; the receive type says what to do with footballers that
	/// do not fit. The reply gives each result and the user's footballers and teams after it.
	/// </summary>
	public class MessageReceiveUserBoxItem : Core.NetworkMessage
	{
		private List<int>	m_ids;
		private int?	m_receiveType;

		public List<ReceiveItemResult>	mReceiveItemResults;
		public List<OwnedFootballerData>	mUserFootballers;
		public List<TeamData>	mUserTeams;
		public AbsorbResult	mAbsordResult;

		public MessageReceiveUserBoxItem(MessageCallback callback, List<int> ids, int? receiveType = null)
			: base(Common.ApiType.ReceiveUserBoxItem, callback)
		{
			m_ids = ids;
			m_receiveType = receiveType;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("ids", m_ids);
				if (m_receiveType.HasValue)
				{
					data.Add("receive_type", m_receiveType.Value);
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
			if (!GetPacketParam(data, "receive_item_results", out mReceiveItemResults))
			{
				return false;
			}
			if (!_Obj2Footballers(data, out mUserFootballers))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_teams", out mUserTeams))
			{
				return false;
			}
			if (!GetPacketParam(data, "absorb_result", out mAbsordResult))
			{
				return false;
			}
			return true;
		}
	}
}
