/*
 * Sends one user id with the check data and treats the reply as a bare success flag.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Sends a friend request. The reply carries nothing more.
	/// </summary>
	public class MessageProposeFriendships : Core.NetworkMessage
	{
		private int	m_userId;

		public MessageProposeFriendships(MessageCallback callback, int userId)
			: base(Common.ApiType.ProposeFriendships, callback)
		{
			m_userId = userId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// The target user is named only by user_id; nothing else is added to the request.
				data.Add("user_id", m_userId);
			}
			return true;
		}

		/// <summary>
		/// No field of the reply is read, and success is returned as received.
		/// </summary>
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
