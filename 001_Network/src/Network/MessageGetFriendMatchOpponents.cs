using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// The club of the friend chosen for a friendly match (the friend, the team and its
	/// footballers), as the cup's opponent comes.
	/// </summary>
	public class MessageGetFriendMatchOpponents : Core.NetworkMessage
	{
		private int	m_userId;

		public Opponent	mOpponent;

		public MessageGetFriendMatchOpponents(MessageCallback callback, int userId)
			: base(Common.ApiType.GetFriendMatchOpponents, callback)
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
			return GetPacketParam(data, "opponent", out mOpponent);
		}
	}
}
