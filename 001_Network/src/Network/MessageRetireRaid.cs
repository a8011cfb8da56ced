/*
 * Sends the raid id along with the check data, then reads four reply fields in order: the current
 * normal and event area ids, held as nullable ints, and the open normal and event area lists. The
 * handler returns false at the first field it cannot read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Gives up a career raid. The reply gives the open areas again, as the career stats do.
	/// </summary>
	public class MessageRetireRaid : Core.NetworkMessage
	{
		private int	m_careerRaidId;

		public int?	mCurrentNormalAreaId;
		public int?	mCurrentEventAreaId;
		public List<UserCareerArea>	mOpenNormalAreas;
		public List<UserCareerArea>	mOpenEventAreas;

		public MessageRetireRaid(MessageCallback callback, int careerRaidId)
			: base(Common.ApiType.RetireRaid, callback)
		{
			m_careerRaidId = careerRaidId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("career_raid_id", m_careerRaidId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// Fields read before a failing one keep the values already assigned to them.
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
			return true;
		}
	}
}
