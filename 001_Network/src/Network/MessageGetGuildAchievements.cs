/*
 * Sends an optional club id and reads two lists, under guild_get_achievements and
 * guild_achievement_statuses. Without an id, no guild_id key is sent.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads a club's achievements (the user's club when the id is null).
	/// </summary>
	public class MessageGetGuildAchievements : Core.NetworkMessage
	{
		private int?	m_guildId;

		public List<GuildGetAchievement>	mGuildGetAchievements;
		public List<GuildAchievementStatus>	mGuildAchievementStatuses;

		public MessageGetGuildAchievements(MessageCallback callback, int? guildId)
			: base(Common.ApiType.GetGuildAchievements, callback)
		{
			m_guildId = guildId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// This tests HasValue rather than checking for zero, so a guildId of 0 is still
				// sent and only null is left out.
				if (m_guildId.HasValue)
				{
					data.Add("guild_id", m_guildId.Value);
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
			if (!GetPacketParam(data, "guild_get_achievements", out mGuildGetAchievements))
			{
				return false;
			}
			// This is read only after guild_get_achievements succeeds, and either failure makes
			// the callback return false.
			if (!GetPacketParam(data, "guild_achievement_statuses", out mGuildAchievementStatuses))
			{
				return false;
			}
			return true;
		}
	}
}
