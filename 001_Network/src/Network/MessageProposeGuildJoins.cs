/*
 * Sends a club id and a comment to join that club, and reads the user's pending requests back into
 * mGuildStatuses. A failed call or an unreadable list returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Asks to join a club. The reply gives the user's pending requests.
	/// </summary>
	public class MessageProposeGuildJoins : Core.NetworkMessage
	{
		private int	m_guildId;
		private string	m_comment;

		public List<GuildStatus>	mGuildStatuses;

		public MessageProposeGuildJoins(MessageCallback callback, int guildId, string comment)
			: base(Common.ApiType.ProposeGuildJoins, callback)
		{
			m_guildId = guildId;
			m_comment = comment;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("guild_id", m_guildId);
				// The comment is added even when it is null or empty, since there is no check on
				// it.
				data.Add("comment", m_comment);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// The guild_statuses list must be readable for the callback to succeed.
			if (!GetPacketParam(data, "guild_statuses", out mGuildStatuses))
			{
				return false;
			}
			return true;
		}
	}
}
