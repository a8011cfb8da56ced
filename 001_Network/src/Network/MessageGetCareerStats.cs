/*
 * Reads the user's career progress with nothing added to the check data: two nullable area ids,
 * the open normal and event areas, and one raid result. The keys list from the constructor is
 * passed to the base class unchanged.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the career areas open to the user, the areas last selected and the raid on offer.
	/// </summary>
	public class MessageGetCareerStats : Core.NetworkMessage
	{
		public int?	mCurrentNormalAreaId;
		public int?	mCurrentEventAreaId;
		public List<UserCareerArea>	mOpenNormalAreas;
		public List<UserCareerArea>	mOpenEventAreas;
		public UserCareerRaidResult	mChallengeRaid;

		public MessageGetCareerStats(MessageCallback callback, List<string> keys)
			: base(Common.ApiType.GetCareerStats, callback, null, keys)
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
			// The keys are read in a fixed order: the two ids, then the normal areas, the event
			// areas and the raid. A failure at any step returns false, and the later fields keep
			// their previous values.
			if (!GetPacketParam(data, "current_normal_area_id", out mCurrentNormalAreaId))
			{
				return false;
			}
			if (!GetPacketParam(data, "current_event_area_id", out mCurrentEventAreaId))
			{
				return false;
			}
			if (!GetPacketParam(data, "open_normal_areas", out mOpenNormalAreas))
			{
				return false;
			}
			if (!GetPacketParam(data, "open_event_areas", out mOpenEventAreas))
			{
				return false;
			}
			if (!GetPacketParam(data, "challenge_raid", out mChallengeRaid))
			{
				return false;
			}
			return true;
		}
	}
}
