/*
 * Sends one finished individual training game for a single footballer, with its coefficient,
 * results, status, transaction key and master versions hash. It then reads nine reply fields: the
 * footballer after training, the cost, the training count, the level, grade and campaign rates,
 * the footballer and club experience gained, and the guild point entry. The handler returns false
 * on a failed call or at the first field it cannot read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Saves the result of an individual training game. The reply gives the trained footballer and
	/// what the training gave and cost.
	/// </summary>
	public class MessageSaveIndividualTraining : Core.NetworkMessage
	{
		/// <summary>
		/// ギルド貢献値 (guild_point_list)
		/// </summary>
		[JsonSerializable]
		public class GuildPointList
		{
			/// <summary>
			/// Filled from the reply's guild_point_list object through GetPacketParam.
			/// </summary>
			public int addGuildPoint;

			public GuildPointList()
			{

			}
		}

		private string							m_transactionKey;
		private int								m_individualTrainingGameId;
		private int								m_userFootballerId;
		private int								m_coefficient;
		private List<IndividualTrainingResult>	m_individualTrainingResults;
		private IndividualTrainingStatus		m_individualTrainingStatus;
		private Dictionary<string, int>			m_masterVersionsHash;

		/// <summary>
		/// Holds the reply's user_footballer field, which is the footballer as the server returns
		/// it after the save.
		/// </summary>
		public OwnedFootballerData	finallyOwnedFootballer;
		public int					cost;
		public int					trainingNum;
		/// <summary>
		/// The rates and gains are only stored here. Nothing in this class combines them.
		/// </summary>
		public float				levelRate;
		public float				gradeRate;
		public float				campaignRate;
		public int					addFootballerExp;
		public int					addClubExp;
		public GuildPointList		guildPointList;

		public MessageSaveIndividualTraining(MessageCallback callback, string transactionKey, int individualTrainingGameId, int userFootballerId, int coefficient,
			List<IndividualTrainingResult> individualTrainingResults, IndividualTrainingStatus individualTrainingStatus, Dictionary<string, int> masterVersionsHash)
			: base(Common.ApiType.SaveIndividualTrainingLifting, callback)
		{
			m_transactionKey = transactionKey;
			m_individualTrainingGameId = individualTrainingGameId;
			m_userFootballerId = userFootballerId;
			m_coefficient = coefficient;
			m_individualTrainingResults = individualTrainingResults;
			m_individualTrainingStatus = individualTrainingStatus;
			m_masterVersionsHash = masterVersionsHash;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("transaction_key", m_transactionKey);
				data.Add("individual_training_game_id", m_individualTrainingGameId);
				data.Add("user_footballer_id", m_userFootballerId);
				data.Add("coefficient", m_coefficient);
				// The results go out as a list built by _CreateObjectList, and the status on the
				// next line goes out as one JSON string.
				data.Add("individual_training_results", _CreateObjectList<IndividualTrainingResult>(m_individualTrainingResults));
				data.Add("individual_training_status", JsonHelper.ToJson(m_individualTrainingStatus));
				// The hash dictionary is added as it is, with no conversion.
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
			// Fields are read in this order, and the first missing one returns false. Fields read
			// before it keep their new values.
			if (!GetPacketParam(data, "user_footballer", out finallyOwnedFootballer))
			{
				return false;
			}
			if (!GetPacketParam(data, "cost", out cost))
			{
				return false;
			}
			if (!GetPacketParam(data, "training_num", out trainingNum))
			{
				return false;
			}
			if (!GetPacketParam(data, "level_rate", out levelRate))
			{
				return false;
			}
			if (!GetPacketParam(data, "grade_rate", out gradeRate))
			{
				return false;
			}
			if (!GetPacketParam(data, "campaign_rate", out campaignRate))
			{
				return false;
			}
			if (!GetPacketParam(data, "add_footballer_exp", out addFootballerExp))
			{
				return false;
			}
			if (!GetPacketParam(data, "add_club_exp", out addClubExp))
			{
				return false;
			}
			if (!GetPacketParam(data, "guild_point_list", out guildPointList))
			{
				return false;
			}
			return true;
		}
	}
}
