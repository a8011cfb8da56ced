/*
 * Calls the skip-tutorial API with only the base check data. It then rebuilds badges, teams, owned
 * footballers and formation ids from the reply, in that order. Parsing stops at the first failure
 * and returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// チュートリアルステータススキップで通信するための情報を作成する。
	/// </summary>
	public class MessageSkipTutorialStatus : Core.NetworkMessage
	{
		/// <summary>
		/// 受取バッジ情報。
		/// </summary>
		public UserBadges					mUserBadges		{ get; private set; }

		/// <summary>
		/// ユーザーのチームのリスト。
		/// </summary>
		public List<TeamData>				mTeamDataList	{ get; private set; }

		/// <summary>
		/// 所持選手のデータ。
		/// </summary>
		public Dictionary<long, OwnedFootballerData> mOwnedFootballers{ get; private set; }

		/// <summary>
		/// フォーメーションのリスト。
		/// </summary>
		public List<int>					mFormations		{ get; private set; }

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="callback">通信のコールバック。</param>
		public MessageSkipTutorialStatus(MessageCallback callback)
			: base(Common.ApiType.SkipTutorialStatus, callback)
		{
		}

		/// <summary>
		/// 送信内容を生成。
		/// </summary>
		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			url		= GetUrl(Api);
			// No fields are added; the request carries only what GetCheckData supplies.
			data	= GetCheckData();

			return true;
		}

		/// <summary>
		/// 返信内容を生成。
		/// </summary>
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, StatusCode statusCode)
		{
			if (!success)
				return false;

			// バッジデータを作成する
			UserBadges userBadges = null;
			if (!MessageGetBadge.GetDataBadge(data, out userBadges))
				return false;
			mUserBadges = userBadges;

			// ユーザーのチームリストを作成する
			List<TeamData> teamDataList = new List<TeamData>();
			List<object> list = null;
			if (!GetPacketParam(data, "user_teams", out list))
				return false;
			// A null list gives an empty team list; an entry that is not a dictionary or does not
			// convert to TeamData fails the reply.
			if (list != null)
			{
				foreach (object user_team in list)
				{
					IDictionary teamData = user_team as IDictionary;
					if (teamData == null)
						return false;

					TeamData team = null;
					if (!JsonHelper.FromJson(teamData, out team))
						return false;
					// Each parsed team is marked as the user's own before it is added.
					team.SetIsUser(true);
					teamDataList.Add(team);
				}
			}

			mTeamDataList = teamDataList;

			// ユーザー選手リストを作成する
			Dictionary<long, OwnedFootballerData> footballerList;
			if (!_Obj2Footballers(data, out footballerList))
				return false;

			mOwnedFootballers = footballerList;

			// ユーザーフォーメーションリストを作成する
			List<object> formationids = null;
			if (!GetPacketParam(data, "user_formations", out formationids))
				return false;
			// Here formation entries are bare numbers converted with Convert.ToInt32, not objects;
			// mFormations stays null when the list is absent. Example: a list of 3 and 7 gives [3,
			// 7].
			if (formationids != null)
			{
				mFormations = new List<int>();

				for (int i = 0; i < formationids.Count; i++)
				{
					int id = System.Convert.ToInt32(formationids[i]);
					mFormations.Add(id);
				}
			}

			return true;
		}


	}
}
