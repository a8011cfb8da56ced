/*
 * Builds a request from four values fixed at construction: nationality, stance, language and
 * message. All four are sent with every call, and none of them is optional. The reply's
 * guild_scout_user entry is read into mGuildScoutUser, and a failed call or an unreadable entry
 * returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Registers the user as looking for a club, with the wished conditions and a message.
	/// </summary>
	public class MessageGuildScoutConditionSetting : Core.NetworkMessage
	{
		private int	m_nationalityId;
		private int	m_guildStanceId;
		private int	m_languageId;
		private string	m_message;

		public GuildScoutUser	mGuildScoutUser;

		public MessageGuildScoutConditionSetting(MessageCallback callback, int nationalityId, int guildStanceId, int languageId, string message)
			: base(Common.ApiType.GuildScoutConditionSetting, callback)
		{
			m_nationalityId = nationalityId;
			m_guildStanceId = guildStanceId;
			m_languageId = languageId;
			m_message = message;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// All four keys are added unconditionally, with no HasValue checks as in the
				// optional parameters of other messages. A null message is still added under its
				// key.
				data.Add("nationality_id", m_nationalityId);
				data.Add("guild_stance_id", m_guildStanceId);
				data.Add("language_id", m_languageId);
				data.Add("message", m_message);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "guild_scout_user", out mGuildScoutUser))
			{
				return false;
			}
			return true;
		}
	}
}
