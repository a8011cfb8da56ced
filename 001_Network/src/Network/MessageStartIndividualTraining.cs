/*
 * Opens an individual training game by sending the game id, the footballer, a coefficient, three
 * item ids, the master versions and the campaign schedule ids. It then keeps the returned master
 * versions hash and transaction key. The handler returns false on a failed call or when either
 * reply field cannot be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Starts an individual training game for one footballer, with the items applied. The reply gives
	/// the hash of the master versions the result is saved against, and the transaction key the save names.
	/// </summary>
	public class MessageStartIndividualTraining : Core.NetworkMessage
	{
		private int	m_individualTrainingGameId;
		private int	m_userFootballerId;
		private int	m_coefficient;
		/// <summary>
		/// The three item ids are sent as plain ints, and this class makes no check on them.
		/// </summary>
		private int	m_clubExpItemId;
		private int	m_footballerExpItemId;
		private int	m_guildPointItemId;
		private List<MasterVersion>	m_masterVersions;
		private List<int>	m_campaignScheduleIds;

		public string	master_versions_hash;
		public string	transaction_key;

		public MessageStartIndividualTraining(MessageCallback callback, int individualTrainingGameId, int userFootballerId, int coefficient, int clubExpItemId, int footballerExpItemId, int guildPointItemId, List<MasterVersion> masterVersions, List<int> campaignScheduleIds)
			: base(Common.ApiType.StartIndividualTraining, callback)
		{
			m_individualTrainingGameId = individualTrainingGameId;
			m_userFootballerId = userFootballerId;
			m_coefficient = coefficient;
			m_clubExpItemId = clubExpItemId;
			m_footballerExpItemId = footballerExpItemId;
			m_guildPointItemId = guildPointItemId;
			m_masterVersions = masterVersions;
			m_campaignScheduleIds = campaignScheduleIds;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			// With no check data, none of these keys is added, yet SendContent still returns true.
			if (data != null)
			{
				data.Add("individual_training_game_id", m_individualTrainingGameId);
				data.Add("user_footballer_id", m_userFootballerId);
				data.Add("coefficient", m_coefficient);
				data.Add("club_exp_item_id", m_clubExpItemId);
				data.Add("footballer_exp_item_id", m_footballerExpItemId);
				data.Add("guild_point_item_id", m_guildPointItemId);
				// The master versions are packed through _CreateObjectList, while the campaign id
				// list goes in as it is.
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
			// The hash is read first, then the key. The first read that fails ends the handler
			// with false.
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
