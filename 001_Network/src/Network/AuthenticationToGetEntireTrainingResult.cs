using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Runs an entire (slot) training at one cost, with the boost items in effect. The reply gives the
	/// slot result, the footballer it picked, the items got and dropped, and the user's footballers
	/// after it; the user's data comes with the reply (User). The master versions are those the
	/// training was priced with; they replace the list GetCheckData builds from the same tables.
	/// </summary>
	public class AuthenticationToGetEntireTrainingResult : Core.NetworkMessage
	{
		private int					m_entireTrainingId;
		private int					m_clubExpItemId;
		private int					m_footballerExpItemId;
		private int					m_guildPointItemId;
		private List<MasterVersion>	m_masterVersions;
		private List<int>			m_campaignScheduleIds;

		private int										m_slotResult;
		private int										m_slotUserFootballerId;
		private Dictionary<long, OwnedFootballerData>	m_userFootballers;
		private List<GetItem>							m_getItems;
		private GetItem									m_dropItem;

		public int SlotResult
		{
			get { return m_slotResult; }
		}

		public int SlotUserFootballerId
		{
			get { return m_slotUserFootballerId; }
		}

		public Dictionary<long, OwnedFootballerData> UserFootballers
		{
			get { return m_userFootballers; }
		}

		public List<GetItem> GetItems
		{
			get { return m_getItems; }
		}

		public GetItem DropItem
		{
			get { return m_dropItem; }
		}

		public AuthenticationToGetEntireTrainingResult(MessageCallback callback, int entireTrainingId, int clubExpItemId, int footballerExpItemId, int guildPointItemId,
			List<MasterVersion> masterVersions, List<int> campaignScheduleIds, List<string> keys)
			: base(Common.ApiType.SaveEntireTraining, callback, null, keys)
		{
			m_entireTrainingId = entireTrainingId;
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
			if (data != null)
			{
				data.Add("entire_training_id", m_entireTrainingId);
				data.Add("club_exp_item_id", m_clubExpItemId);
				data.Add("footballer_exp_item_id", m_footballerExpItemId);
				data.Add("guild_point_item_id", m_guildPointItemId);
				data["master_versions"] = _CreateObjectList<MasterVersion>(m_masterVersions);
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
			if (!GetPacketParam(data, "slot_result", out m_slotResult))
			{
				return false;
			}
			if (!GetPacketParam(data, "slot_user_footballer_id", out m_slotUserFootballerId))
			{
				return false;
			}
			if (!_Obj2Footballers(data, out m_userFootballers))
			{
				return false;
			}
			if (!GetPacketParam(data, "get_items", out m_getItems))
			{
				return false;
			}
			if (!GetPacketParam(data, "result_drop_items", out m_dropItem))
			{
				return false;
			}
			return true;
		}
	}
}
