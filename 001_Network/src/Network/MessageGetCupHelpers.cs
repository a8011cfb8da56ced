/*
 * Requests the helpers for a cup match. The cup type and official date are always sent, and the
 * schedule value and phase id only when they are given. The reply holds just the helper list, read
 * under helpers.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the helpers offered for a cup match.
	/// </summary>
	public class MessageGetCupHelpers : Core.NetworkMessage
	{
		private int	m_cupType;
		private int?	m_targetScheduleValue;
		private int?	m_targetPhaseId;
		private string	m_officialDate;

		public List<CupHelper>	mHelpers;

		public MessageGetCupHelpers(MessageCallback callback, int cupType, int? targetScheduleValue, int? targetPhaseId, List<string> keys, string officialDate)
			: base(Common.ApiType.GetCupHelpers, callback, null, keys)
		{
			m_cupType = cupType;
			m_targetScheduleValue = targetScheduleValue;
			m_targetPhaseId = targetPhaseId;
			m_officialDate = officialDate;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("cup_type", m_cupType);
				// A null schedule value or phase id leaves its key out of the request rather than
				// sending a null. For example, cupType 2 with both null sends only cup_type and
				// official_date.
				if (m_targetScheduleValue.HasValue)
				{
					data.Add("target_schedule_value", m_targetScheduleValue.Value);
				}
				if (m_targetPhaseId.HasValue)
				{
					data.Add("target_phase_id", m_targetPhaseId.Value);
				}
				// Unlike the two nullable ints, this is added even when m_officialDate is null.
				data.Add("official_date", m_officialDate);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "helpers", out mHelpers))
			{
				return false;
			}
			return true;
		}
	}
}
