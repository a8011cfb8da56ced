/*
 * Sends one career area id and reads back a single list: the user's leagues in that area.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the leagues the user has in one career area.
	/// </summary>
	public class MessageGetCareerLeagues : Core.NetworkMessage
	{
		private int	m_areaId;

		public List<UserCareerLeague>	mCareerLeagues;

		public MessageGetCareerLeagues(MessageCallback callback, int areaId)
			: base(Common.ApiType.GetCareerLeagues, callback)
		{
			m_areaId = areaId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// This is skipped when GetCheckData gives null, yet SendContent still returns
				// true.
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
			// This is the only key read, and its result is the callback's result.
			if (!GetPacketParam(data, "career_leagues", out mCareerLeagues))
			{
				return false;
			}
			return true;
		}
	}
}
