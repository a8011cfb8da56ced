using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the club cup state: the user's club, the user's and the club's results in the current
	/// cup, the last finished cup and the current schedule. The club and the finished cup are read
	/// on failure too (not in a club, not entered), so the screen can still show them.
	/// </summary>
	public class MessageGetGuildCupInfo : Core.NetworkMessage
	{
		public Guild					mGuild;
		public UserGuildCupResult		mCurrentUserGuildCupResult;
		public GuildCupResult			mCurrentGuildCupResult;
		public FinishedGuildCupResult	mFinishedGuildCupResult;
		public int?						mCurrentGuildCupScheduleId;

		public MessageGetGuildCupInfo(MessageCallback callback)
			: base(Common.ApiType.GetGuildCupInfo, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			// Either may be absent from a failure reply; it is then left null.
			bool hasGuild = GetPacketParam(data, "guild", out mGuild);
			bool hasFinished = GetPacketParam(data, "finished_guild_cup_result", out mFinishedGuildCupResult);
			if (!success)
			{
				return false;
			}
			if (!hasGuild || !hasFinished)
			{
				return false;
			}
			if (!GetPacketParam(data, "current_user_guild_cup_result", out mCurrentUserGuildCupResult))
			{
				return false;
			}
			if (!GetPacketParam(data, "current_guild_cup_result", out mCurrentGuildCupResult))
			{
				return false;
			}
			if (!GetPacketParam(data, "current_guild_cup_schedule_id", out mCurrentGuildCupScheduleId))
			{
				return false;
			}
			return true;
		}
	}
}
