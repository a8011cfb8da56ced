/*
 * Opens a daily training game by sending the game type, the client's master versions and the
 * campaign schedule ids. It then keeps the returned master versions hash and transaction key as
 * strings. The handler returns false on a failed call or when either field cannot be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Starts a daily training game. The reply gives the hash of the master versions the result is
	/// saved against, and the transaction key the save names.
	/// </summary>
	public class MessageStartDailyTraining : Core.NetworkMessage
	{
		private int	m_dailyTrainingGameType;
		private List<MasterVersion>	m_masterVersions;
		private List<int>	m_campaignScheduleIds;

		public string	master_versions_hash;
		public string	transaction_key;

		public MessageStartDailyTraining(MessageCallback callback, int dailyTrainingGameType, List<MasterVersion> masterVersions, List<int> campaignScheduleIds)
			: base(Common.ApiType.StartDailyTraining, callback)
		{
			m_dailyTrainingGameType = dailyTrainingGameType;
			m_masterVersions = masterVersions;
			m_campaignScheduleIds = campaignScheduleIds;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("daily_training_game_type", m_dailyTrainingGameType);
				// The master versions go through _CreateObjectList, while the campaign id list is
				// added as it is.
				data.Add("master_versions", _CreateObjectList<MasterVersion>(m_masterVersions));
				data.Add("campaign_schedule_ids", m_campaignScheduleIds);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// The hash is read first, so a failed hash read leaves transaction_key unread.
			if (!GetPacketParam(data, "master_versions_hash", out master_versions_hash))
			{
				return false;
			}
			if (!GetPacketParam(data, "transaction_key", out transaction_key))
			{
				return false;
			}
			return true;
		}
	}
}
