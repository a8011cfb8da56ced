/*
 * Sends one finished daily training game under a transaction key and a master versions hash, with
 * the game type, the result list and the current status. It then reads the day's total and best
 * points, the updated training status and a nullable transaction status. The handler returns false
 * on a failed call.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Saves the result of a daily training game. The reply gives the day's total and best points and
	/// the training status.
	/// </summary>
	public class MessageSaveDailyTraining : Core.NetworkMessage
	{
		private string	m_transactionKey;
		private int	m_dailyTrainingGameType;
		private List<DailyTrainingResult>	m_dailyTrainingResults;
		private DailyTrainingStatus	m_dailyTrainingStatus;
		private Dictionary<string, int>	m_masterVersionsHash;

		public int	totalPoint;
		public int	maxPoint;
		public DailyTrainingStatus	daily_training_status;
		public int?	transaction_status;

		public MessageSaveDailyTraining(MessageCallback callback, string transactionKey, int dailyTrainingGameType, List<DailyTrainingResult> dailyTrainingResults, DailyTrainingStatus dailyTrainingStatus, Dictionary<string, int> masterVersionsHash)
			: base(Common.ApiType.SaveDailyTraining, callback)
		{
			m_transactionKey = transactionKey;
			m_dailyTrainingGameType = dailyTrainingGameType;
			m_dailyTrainingResults = dailyTrainingResults;
			m_dailyTrainingStatus = dailyTrainingStatus;
			m_masterVersionsHash = masterVersionsHash;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("transaction_key", m_transactionKey);
				data.Add("daily_training_game_type", m_dailyTrainingGameType);
				data.Add("daily_training_results", _CreateObjectList<DailyTrainingResult>(m_dailyTrainingResults));
				// The status goes out as one JSON string, while the results above go out as a list
				// built by _CreateObjectList.
				data.Add("daily_training_status", JsonHelper.ToJson(m_dailyTrainingStatus));
				data.Add("master_versions_hash", m_masterVersionsHash);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// Fields are read one at a time. The first that cannot be read returns false, and the
			// fields after it keep their earlier values.
			if (!GetPacketParam(data, "total_point", out totalPoint))
			{
				return false;
			}
			if (!GetPacketParam(data, "max_point", out maxPoint))
			{
				return false;
			}
			if (!GetPacketParam(data, "daily_training_status", out daily_training_status))
			{
				return false;
			}
			if (!GetPacketParam(data, "transaction_status", out transaction_status))
			{
				return false;
			}
			return true;
		}
	}
}
