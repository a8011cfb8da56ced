/*
 * Sends a cup type with an optional schedule value and phase id and reads the cup_stats list. The
 * callback returns false when the request failed or the list can't be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's match statistics in one cup.
	/// </summary>
	public class MessageGetUserCupStats : Core.NetworkMessage
	{
		private int	m_cupType;
		private int?	m_targetScheduleValue;
		private int?	m_targetPhaseId;

		public List<CupStats>	mCupStats;

		public MessageGetUserCupStats(MessageCallback callback, int cupType, int? targetScheduleValue, int? targetPhaseId)
			: base(Common.ApiType.GetUserCupStats, callback)
		{
			m_cupType = cupType;
			m_targetScheduleValue = targetScheduleValue;
			m_targetPhaseId = targetPhaseId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("cup_type", m_cupType);
				// Each optional value is sent only when set: with targetScheduleValue null and
				// targetPhaseId 3, the data gets cup_type and target_phase_id = 3 and no
				// target_schedule_value key.
				if (m_targetScheduleValue.HasValue)
				{
					data.Add("target_schedule_value", m_targetScheduleValue.Value);
				}
				if (m_targetPhaseId.HasValue)
				{
					data.Add("target_phase_id", m_targetPhaseId.Value);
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
			if (!GetPacketParam(data, "cup_stats", out mCupStats))
			{
				return false;
			}
			return true;
		}
	}
}
