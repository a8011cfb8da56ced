/*
 * Registers a new user from the club and profile values in a UserData. It then builds the user's
 * starting state from the reply: login bonuses, badges, owned teams, owned footballers and
 * formation ids. Each part is parsed in that order, and the first failure returns false. The
 * properties assigned before that failure stay set; the later ones stay unset.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageSignUp : Core.NetworkMessage
	{
		string m_clubName;
		string m_shortClubName;
		int m_hometownId;
		int m_nationalityId;
		int m_tutorialStatus;

		public LoginBonusAll		mLoginBonusAll	{ get; private set; }
		public UserBadges			mUserBadges		{ get; private set; }

		/// <summary>
		/// ユーザーが所持するチーム
		/// </summary>
		public List<TeamData>						mUserTeams		{ get; private set; }

		/// <summary>
		/// ユーザーが所持する選手
		/// </summary>
		public Dictionary<long, OwnedFootballerData>	mUserFootballers{ get; private set; }

		/// <summary>
		/// ユーザーが所持するフォーメーション
		/// </summary>
		public List<int>							mUserFormations	{ get; private set; }

		public MessageSignUp(MessageCallback callback, UserData userData)
			: base(Common.ApiType.SignUp, callback)
		{
			// With a null userData nothing is copied, so the request sends null names and zero
			// ids; nationality_id is unwrapped with Value, which throws if it holds no value.
			if (userData != null)
			{
                m_clubName = userData.club_name;
                m_shortClubName = userData.short_club_name;
                m_hometownId = userData.hometown_id;
				m_nationalityId = userData.nationality_id.Value;
                m_tutorialStatus = userData.tutorial_status;
			}
		}

		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			url		= GetUrl(Api);
			data	= GetCheckData();

			if (data != null)
			{
				data.Add("club_name"		, m_clubName);
				data.Add("short_club_name"	, m_shortClubName);
				data.Add("hometown_id"		, m_hometownId);
				data.Add("nationality_id"	, m_nationalityId);
				data.Add("tutorial_status"	, m_tutorialStatus);
			}

			return true;
		}

		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, StatusCode statusCode)
		{
			if (!success)
				return false;

			// ログインボーナスを取得する
			mLoginBonusAll = new LoginBonusAll();
			if (mLoginBonusAll != null)
			{
				mLoginBonusAll.mTodayFirstPlay = LoginBonuses.GetTodayFirstPlay(data);
				mLoginBonusAll.mNormal = LoginBonuses.GetJsonLoginBonuses(data);
				mLoginBonusAll.mSpecial = LoginSpecials.GetJsonLoginSpecials(data);
			}

			UserBadges userBadges = null;
			// A badge parse failure fails the whole reply before any team data is read.
			if (!MessageGetBadge.GetDataBadge(data, out userBadges))
				return false;
			mUserBadges = userBadges;

			// ユーザーチームのリストを作成する

			List<TeamData> teamList = new List<TeamData>();
			List<object> list = null;
            if (!GetPacketParam(data, "user_teams", out list))
				return false;
			// A null list after a successful lookup yields an empty team list, while any entry
			// that is not a dictionary or fails to convert fails the reply.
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
					// Teams from this reply are flagged as the user's own before they are stored.
					team.SetIsUser(true);
					teamList.Add(team);
				}
			}

			mUserTeams = teamList;


			// ユーザー選手リストを作成する
			Dictionary<long, OwnedFootballerData> footballerList;
			// The owned footballers come back keyed by a long id; if they cannot be read, the
			// formations are never parsed.
			if (!_Obj2Footballers(data, out footballerList))
				return false;

			mUserFootballers = footballerList;

			// ユーザーフォーメーションリストを作成する
			List<int> formationList = new List<int>();
			list = null;
			if (!GetPacketParam(data, "user_formations", out list))
				return false;
			if (list != null)
			{
				foreach (object user_formation in list)
				{
					IDictionary formationData = user_formation as IDictionary;
					if (formationData == null)
						return false;

					// Each formation entry is an object carrying a formation_id field; the -1
					// start value is replaced by the out parameter.
					int formationId = -1;
					if (!GetPacketParam(formationData, "formation_id", out formationId))
						return false;

					formationList.Add(formationId);
				}
			}

			// As with the team list, this list is empty rather than null when the reply has no
			// formation list.
			mUserFormations = formationList;

			return true;
		}

	}
}
