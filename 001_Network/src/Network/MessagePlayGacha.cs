/*
 * Sends one scout play built from the schedule and step ids, the transaction key, the master
 * versions and the campaign ids. Eight fields are then read from the reply in order: results,
 * transaction key, retry end time, retry count, scouts, tickets, teams and footballers. The key
 * sent is kept in m_transactionKey, while the key the reply returns is stored apart in
 * mTransactionKey. The first field that cannot be read stops the callback with false, and the
 * fields after it stay unread.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Plays one step of a scout. The transaction key is the one of a retry in progress, or empty.
	/// The reply gives the results, the retry state and the user's scouts, tickets, teams and footballers.
	/// </summary>
	public class MessagePlayGacha : Core.NetworkMessage
	{
		private string	m_transactionKey;
		private int	m_gachaScheduleId;
		private int	m_gachaStepId;
		/// <summary>
		/// Null leaves use_priority_ticket out of the request.
		/// </summary>
		private int?	m_usePriorityTicket;
		private List<MasterVersion>	m_masterVersions;
		private List<int>	m_campaignScheduleIds;

		public List<GachaResult>	mGachaResults;
		public string	mTransactionKey;
		public string	mRetryEndTime;
		public int	mRetryNum;
		public List<UserGacha>	mUserGachas;
		public List<UserTicket>	mUserTickets;
		public List<TeamData>	mUserTeams;
		public List<OwnedFootballerData>	mUserFootballers;

		public MessagePlayGacha(MessageCallback callback, string transactionKey, int gachaScheduleId, int gachaStepId, int? usePriorityTicket, List<MasterVersion> masterVersions, List<int> campaignScheduleIds)
			: base(Common.ApiType.PlayGacha, callback)
		{
			m_transactionKey = transactionKey;
			m_gachaScheduleId = gachaScheduleId;
			m_gachaStepId = gachaStepId;
			m_usePriorityTicket = usePriorityTicket;
			m_masterVersions = masterVersions;
			m_campaignScheduleIds = campaignScheduleIds;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// The transaction key is always added, even when empty, while the priority ticket
				// is added only when set.
				data.Add("transaction_key", m_transactionKey);
				data.Add("gacha_schedule_id", m_gachaScheduleId);
				data.Add("gacha_step_id", m_gachaStepId);
				if (m_usePriorityTicket.HasValue)
				{
					data.Add("use_priority_ticket", m_usePriorityTicket.Value);
				}
				// Master versions are converted through _CreateObjectList, while the campaign id
				// list is added as the list itself.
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
			if (!GetPacketParam(data, "gacha_results", out mGachaResults))
			{
				return false;
			}
			if (!GetPacketParam(data, "transaction_key", out mTransactionKey))
			{
				return false;
			}
			if (!GetPacketParam(data, "retry_end_time", out mRetryEndTime))
			{
				return false;
			}
			if (!GetPacketParam(data, "retry_num", out mRetryNum))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_gachas", out mUserGachas))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_tickets", out mUserTickets))
			{
				return false;
			}
			if (!GetPacketParam(data, "user_teams", out mUserTeams))
			{
				return false;
			}
			// Footballers are read last through _Obj2Footballers, here into a list.
			if (!_Obj2Footballers(data, out mUserFootballers))
			{
				return false;
			}
			return true;
		}
	}
}
