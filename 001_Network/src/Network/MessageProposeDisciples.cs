using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Asks another user to be the user's mentor. The reply gives the items awarded for it.
	/// </summary>
	public class MessageProposeDisciples : Core.NetworkMessage
	{
		private int	m_userId;

		public List<AwardItem>	mAwardItems;

		public MessageProposeDisciples(MessageCallback callback, int userId)
			: base(Common.ApiType.ProposeDisciples, callback)
		{
			m_userId = userId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("user_id", m_userId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "award_items", out mAwardItems))
			{
				return false;
			}
			return true;
		}
	}
}
