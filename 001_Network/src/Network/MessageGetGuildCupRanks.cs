/*
 * Sends one cup schedule id with the check data and reads the guild_rankings list into
 * mGuildRankings; the callback returns false when the request failed or the list can't be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the club ranking of one club cup.
	/// </summary>
	public class MessageGetGuildCupRanks : Core.NetworkMessage
	{
		private int	m_guildCupScheduleId;

		public List<GuildRanking>	mGuildRankings;

		public MessageGetGuildCupRanks(MessageCallback callback, int guildCupScheduleId)
			: base(Common.ApiType.GetGuildCupRanks, callback)
		{
			m_guildCupScheduleId = guildCupScheduleId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			// A null check data skips adding the id, yet SendContent still returns true.
			if (data != null)
			{
				data.Add("guild_cup_schedule_id", m_guildCupScheduleId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "guild_rankings", out mGuildRankings))
			{
				return false;
			}
			return true;
		}
	}
}
