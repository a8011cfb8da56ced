/*
 * Sends the invited user's id and a comment, and reads the club's pending invitations into
 * mGuildInvited. A failed call or an unreadable guild_invited list returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Invites a user to the club. The reply gives the club's pending invitations.
	/// </summary>
	public class MessageProposeGuildScouts : Core.NetworkMessage
	{
		private int	m_userId;
		private string	m_comment;

		public List<GuildMember>	mGuildInvited;

		public MessageProposeGuildScouts(MessageCallback callback, int userId, string comment)
			: base(Common.ApiType.ProposeGuildScouts, callback)
		{
			m_userId = userId;
			m_comment = comment;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// Both the user id and the comment are always added, whatever their values.
				data.Add("user_id", m_userId);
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
			// The guild_invited list must be readable for the callback to succeed.
			if (!GetPacketParam(data, "guild_invited", out mGuildInvited))
			{
				return false;
			}
			return true;
		}
	}
}
