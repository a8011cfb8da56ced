/*
 * Sends a cup type and a schedule value and reads back one cup result for that schedule. Unlike
 * the other cup messages here, both values are required ints and are always sent when the check
 * data exists.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's result in one cup schedule.
	/// </summary>
	public class MessageGetCupInfo : Core.NetworkMessage
	{
		private int	m_cupType;
		private int	m_targetScheduleValue;

		public CupResult	mCurrentCupResult;

		public MessageGetCupInfo(MessageCallback callback, int cupType, int targetScheduleValue, List<string> keys)
			: base(Common.ApiType.GetCupInfo, callback, null, keys)
		{
			m_cupType = cupType;
			m_targetScheduleValue = targetScheduleValue;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("cup_type", m_cupType);
				data.Add("target_schedule_value", m_targetScheduleValue);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// This is the single key read, so the callback's result depends only on it and on the
			// success flag.
			if (!GetPacketParam(data, "current_cup_result", out mCurrentCupResult))
			{
				return false;
			}
			return true;
		}
	}
}
