/*
 * Sends a status-reset item use for one footballer and stores the footballer and team lists that
 * the server returns. The constructor keeps the two ids, and SendContent adds them to the
 * GetCheckData dictionary. CallbackNetworkContent parses user_footballers and then user_teams,
 * returning false at the first failure. No error-dialog callback is passed to the base.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// ステータスリセットAPI
	/// </summary>
	public class MessageUseItemFootballerStatusReset : Core.NetworkMessage
	{
		public MessageUseItemFootballerStatusReset(
			MessageCallback callback, int userFootballerId, int itemId)
			: base(Common.ApiType.UseItemFootballerStatusReset, callback, null)
		{
			// The ids are ints here, whereas the skill-give message takes a long footballer id.
			m_userFootballerId = userFootballerId;
			m_itemId = itemId;
		}

		private int m_userFootballerId;
		private int m_itemId;

		/// <summary>
		/// 所持選手情報リスト
		/// </summary>
		public System.Collections.Generic.List<OwnedFootballerData> mUserFootballers  { get; private set; }

		/// <summary>
		/// ユーザーのチーム情報リスト
		/// </summary>
		public System.Collections.Generic.List<TeamData> mUserTeams  { get; private set; }




		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();

			// With a null dictionary no ids are added, but the method still returns true.
			if( data != null )
			{
				data.Add("user_footballer_id",m_userFootballerId );
				data.Add("item_id",m_itemId );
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
			// Example: a user_teams list of two dictionaries gives a two-item mUserTeams, and null
			// gives an empty list. A non-dictionary entry returns false after mUserFootballers has
			// already been set.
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
			mUserTeams = lsTeams;
			return true;
		}
	}
}
