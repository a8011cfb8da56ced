using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Logs the user in. The reply gives the session id and what the game starts with: teams,
	/// footballers, formations, entered cups, badges and the login bonus, read as
	/// MessageSignUp reads them. The user's data comes with the reply (User); when it is null the
	/// user is not registered yet.
	/// </summary>
	public class MessageLogin : Core.NetworkMessage
	{
		public string									mSessionId;
		public int										mUseAgreement;
		/// <summary>
		/// 警告レベル (null なら警告なし)
		/// </summary>
		public int?										mLimitLevel;
		public LoginBonusAll							mLoginBonusAll;
		public UserBadges								mUserBadges;
		public List<TeamData>							mTeamDataList;
		public Dictionary<long, OwnedFootballerData>	mOwnedFootballers;
		public List<int>								mFormations;
		public List<EntryCup>							mEntryCups;

		public MessageLogin(MessageCallback callback)
			: base(Common.ApiType.Login, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "session_id", out mSessionId))
			{
				return false;
			}
			if (!GetPacketParam(data, "use_agreement", out mUseAgreement))
			{
				return false;
			}
			if (!GetPacketParam(data, "limit_level", out mLimitLevel))
			{
				return false;
			}

			// ログインボーナス
			mLoginBonusAll = new LoginBonusAll();
			mLoginBonusAll.mTodayFirstPlay = LoginBonuses.GetTodayFirstPlay(data);
			mLoginBonusAll.mNormal = LoginBonuses.GetJsonLoginBonuses(data);
			mLoginBonusAll.mSpecial = LoginSpecials.GetJsonLoginSpecials(data);

			if (!MessageGetBadge.GetDataBadge(data, out mUserBadges))
			{
				return false;
			}

			// ユーザーチーム: the user's own teams
			if (!GetPacketParam(data, "user_teams", out mTeamDataList))
			{
				return false;
			}
			if (mTeamDataList != null)
			{
				for (int i = 0; i < mTeamDataList.Count; i++)
				{
					mTeamDataList[i].SetIsUser(true);
				}
			}

			if (!_Obj2Footballers(data, out mOwnedFootballers))
			{
				return false;
			}

			// フォーメーション: each entry is an object, and only its formation_id is kept
			List<object> list = null;
			if (!GetPacketParam(data, "user_formations", out list))
			{
				return false;
			}
			mFormations = new List<int>();
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					int formationId;
					if (!GetPacketParam(list[i] as IDictionary, "formation_id", out formationId))
					{
						return false;
					}
					mFormations.Add(formationId);
				}
			}

			if (!GetPacketParam(data, "entry_cups", out mEntryCups))
			{
				return false;
			}
			return true;
		}
	}
}
