/*
 * Sends one career area id and reads back the area's current league id and the list of its
 * leagues. The id is fixed at construction and is added to the check data only when GetCheckData
 * returns a dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the leagues of one career area and the league in progress there (null or 0 when none).
	/// </summary>
	public class MessageGetAreaStatus : Core.NetworkMessage
	{
		private int	m_areaId;

		public int?	mCurrentLeagueId;
		public List<UserCareerLeague>	mLeagues;

		public MessageGetAreaStatus(MessageCallback callback, int areaId)
			: base(Common.ApiType.GetAreaStats, callback)
		{
			m_areaId = areaId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			// When GetCheckData gives null, no area_id is added and SendContent still returns
			// true.
			if (data != null)
			{
				data.Add("area_id", m_areaId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "current_league_id", out mCurrentLeagueId))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_career_leagues", out mLeagues))
			{
				return false;
			}
			return true;
		}
	}
}
