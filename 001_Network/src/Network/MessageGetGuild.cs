/*
 * Sends an optional club id and reads six keys: the club, its invitation count, the current club
 * cup schedule id and result, a notice list and a total count. A null id leaves guild_id out of
 * the request entirely. The keys are read in a fixed order, and the first failure returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads a club (the user's own when the id is null): the club, pending invitations, the
	/// current club cup and the club's notices.
	/// </summary>
	public class MessageGetGuild : Core.NetworkMessage
	{
		private int?	m_guildId;

		public Guild	mGuild;
		public int	mGuildInvitingCount;
		public int?	mCurrentGuildCupScheduleId;
		public GuildCupResult	mCurrentGuildCupResult;
		public List<GuildNotice>	mGuildNotice;
		public int	mTotalCount;

		public MessageGetGuild(MessageCallback callback, int? guildId, List<string> keys)
			: base(Common.ApiType.GetGuild, callback, null, keys)
		{
			m_guildId = guildId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// For example, a null guildId sends only the check data, while a guildId of 5 adds
				// guild_id = 5.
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
			if (!GetPacketParam(data, "guild", out mGuild))
			{
				return false;
			}
			if (!GetPacketParam(data, "guild_inviting_count", out mGuildInvitingCount))
			{
				return false;
			}
			if (!GetPacketParam(data, "current_guild_cup_schedule_id", out mCurrentGuildCupScheduleId))
			{
				return false;
			}
			if (!GetPacketParam(data, "current_guild_cup_result", out mCurrentGuildCupResult))
			{
				return false;
			}
			if (!GetPacketParam(data, "guild_notice", out mGuildNotice))
			{
				return false;
			}
			// total_count is read last, so if any earlier key fails it keeps its previous value.
			if (!GetPacketParam(data, "total_count", out mTotalCount))
			{
				return false;
			}
			return true;
		}
	}
}
