/*
 * Sends the league id along with the check data. The reply handler only checks that the call
 * succeeded and reads no fields from the reply.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Gives up the career league in progress. The reply carries nothing more.
	/// </summary>
	public class MessageRetireLeague : Core.NetworkMessage
	{
		private int	m_leagueId;

		public MessageRetireLeague(MessageCallback callback, int leagueId)
			: base(Common.ApiType.RetireLeague, callback)
		{
			m_leagueId = leagueId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// Added only when GetCheckData gives a dictionary.
				data.Add("league_id", m_leagueId);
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
