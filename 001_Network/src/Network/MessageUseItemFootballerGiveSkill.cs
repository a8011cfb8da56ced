/*
 * Builds the request for using an item to give a footballer a skill, then reads back the updated
 * footballer and team lists. The constructor packs the three request values into
 * m_requestGiveSkill. SendContent copies them into the form data under the server's key names.
 * CallbackNetworkContent fills mUserFootballers and then mUserTeam, and stops at the first part
 * that fails to parse.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// アイテム使用スキル付与API
	/// </summary>
	public class MessageUseItemFootballerGiveSkill : Core.NetworkMessage
	{
		public MessageUseItemFootballerGiveSkill(
			MessageCallback in_callback,
			long in_user_footballer_id,
			int in_item_id,
			int in_skill_slot_number,
			ErrorCallback callbackErrorDialog = null )
			: base(Common.ApiType.UseItemFootballerGiveSkill, in_callback, callbackErrorDialog)
		{
			// The optional callbackErrorDialog goes straight to the base constructor; only the
			// request values are kept here.
			m_requestGiveSkill = new cRequestGiveSkill(in_user_footballer_id,in_item_id,in_skill_slot_number);
		}

		private cRequestGiveSkill m_requestGiveSkill;

		/// <summary>
		/// 所持してるチームの情報リスト
		/// </summary>
		public System.Collections.Generic.List<TeamData> mUserTeam  { get; private set; }

		/// <summary>
		/// 所持してるサッカー選手の情報リスト
		/// </summary>
		public System.Collections.Generic.List<OwnedFootballerData> mUserFootballers  { get; private set; }




		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();

			// If either the dictionary or the request object is null, no item fields are added,
			// but SendContent still returns true.
			if( data != null && m_requestGiveSkill != null )
			{
				data.Add("user_footballer_id",m_requestGiveSkill.mUserFootballerId );
				data.Add("item_id",m_requestGiveSkill.mItemId );
				data.Add("skill_slot_number",m_requestGiveSkill.mSkillSlotNumber );
			}
			return true;
		}

		
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			System.Collections.Generic.List<OwnedFootballerData> footballers = new System.Collections.Generic.List<OwnedFootballerData>();
			// If the footballer list fails to parse, false is returned before any public member is
			// set.
			if (!JsonHelper.FromJson<OwnedFootballerData>(data, out footballers, "user_footballers"))
			{
				return false;
			}
			mUserFootballers = footballers;
			
			System.Collections.Generic.List<object> teams = null;
			if (!JsonHelper.FromJson<System.Collections.Generic.List<object>>(data, out teams, "user_teams"))
			{
				return false;
			}
			System.Collections.Generic.List<TeamData> lsTeams = new System.Collections.Generic.List<TeamData>();
			
			// A null user_teams value gives an empty mUserTeam, not null. Any entry that is not a
			// dictionary, or that fails TeamData parsing, returns false; by then mUserFootballers
			// is already set and mUserTeam is unchanged.
			if (teams != null)
			{
				foreach (var team in teams)
				{
					var teamsObj = team as System.Collections.IDictionary;
					if (teamsObj == null)
					{
						return false;
					}
					TeamData teamsRes;
					if (!JsonHelper.FromJson<TeamData>(teamsObj, out teamsRes))
					{
						return false;
					}
					lsTeams.Add(teamsRes);
				}
			}
			mUserTeam = lsTeams;
			return true;
		}
	}
}
