/*
 * Requests with only the check data and reads two lists: the reached achievements under
 * get_achievements and their progress under achievement_statuses. It returns false when the
 * request failed or either list can't be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the achievements the user has reached and the progress of each.
	/// </summary>
	public class MessageGetUserAchievements : Core.NetworkMessage
	{
		public List<GetAchievement>	mGetAchievements;
		public List<AchievementStatus>	mAchievementStatuses;

		public MessageGetUserAchievements(MessageCallback callback)
			: base(Common.ApiType.GetUserAchievements, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "get_achievements", out mGetAchievements))
			{
				return false;
			}
			// Reached only when get_achievements was read, so a false here leaves mGetAchievements
			// set.
			if (!GetPacketParam(data, "achievement_statuses", out mAchievementStatuses))
			{
				return false;
			}
			return true;
		}
	}
}
