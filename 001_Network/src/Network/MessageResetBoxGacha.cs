/*
 * Sends the scout schedule id along with the check data, then reads the user's scouts from the
 * reply into mUserGachas.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Refills a box scout. The reply gives the user's scouts.
	/// </summary>
	public class MessageResetBoxGacha : Core.NetworkMessage
	{
		private int	m_gachaScheduleId;

		public List<UserGacha>	mUserGachas;

		public MessageResetBoxGacha(MessageCallback callback, int gachaScheduleId)
			: base(Common.ApiType.ResetBoxGacha, callback)
		{
			m_gachaScheduleId = gachaScheduleId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("gacha_schedule_id", m_gachaScheduleId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// A failed call or an unreadable user_gachas field makes the handler return false.
			if (!GetPacketParam(data, "user_gachas", out mUserGachas))
			{
				return false;
			}
			return true;
		}
	}
}
