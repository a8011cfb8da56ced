/*
 * Request to the ForcedWithdrawGuilds API that carries one user id alongside the common check
 * data. The callback reads no fields and only passes on transport success.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Removes a member from the user's club. The reply carries nothing more.
	/// </summary>
	public class MessageForcedWithdrawGuilds : Core.NetworkMessage
	{
		private int	m_userId;

		public MessageForcedWithdrawGuilds(MessageCallback callback, int userId)
			: base(Common.ApiType.ForcedWithdrawGuilds, callback)
		{
			m_userId = userId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			// The user id is added only when GetCheckData gives a dictionary. SendContent returns
			// true in both cases.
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
			return true;
		}
	}
}
