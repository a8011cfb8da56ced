/*
 * Moves an account to this device through a social login. It sends the device uuid, sns type,
 * access token, device details and two flags. From the reply it reads two timestamps, a list of
 * candidate users and a list of linked platform types. Three specific failure status codes are
 * still parsed like a success, so those replies also fill the public fields.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageSocialChangeUserTerminal : Core.NetworkMessage
	{
		string m_uuid = null;				// UUID
		int m_snsId = 0;					// ソーシャルログインID
		string m_accsesstoken = null;		// ソーシャルログイン認証鍵
		string m_deviceModel = null;		// 端末モデル
		string m_pushNotification = null;	// プッシュ通知設定
		string m_os = null;					// OSバージョン
		int m_is_data_check = 0;			// データチェック事前フラグ
		int? m_isRewriting = null;			// 強制上書きフラグ

		public string mTerminalChangedAt;							// 端末切替日時
		public string mPasswordBannedAt;							// パスワード入力禁止日時
		public List<DivisionUser> mUserList;				// ユーザーリスト

		public List<int>				mDivisionList;		// 紐づいているログインプラットフォーム

		public MessageSocialChangeUserTerminal(MessageCallback callback, string uuid, int snsId, string accsesstoken, string deviceModel, string pushNotification, string os, int is_data_check, int? isRewriting)
			: base(Common.ApiType.SocialChangeUserTerminal, callback)
		{
			m_uuid = uuid;
			m_snsId = snsId;
			m_accsesstoken = accsesstoken;
			m_deviceModel = deviceModel;
			m_pushNotification = pushNotification;
			m_os = os;
			m_is_data_check = is_data_check;
			m_isRewriting = isRewriting;
		}


		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			url		= GetUrl(Api);
			data	= GetCheckData();

			if (data != null)
			{
				data.Add("uuid",				m_uuid);
				data.Add("sns_type",			m_snsId);
				data.Add("access_token",		m_accsesstoken);
				data.Add("push_notification",	m_pushNotification);	// プッシュ通知設定
				data.Add("device_model",		m_deviceModel);
				data.Add("os",					m_os);
				data.Add("is_data_check",		m_is_data_check);		// データ引継ぎ件数チェック事前確認フラグ
				// is_rewriting is sent only when a value is given; null leaves the key out
				// entirely.
				if (m_isRewriting != null)
					data.Add("is_rewriting",	(int)m_isRewriting);	// 強制上書きフラグ。SNSデータがあっても上書きする。
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, StatusCode statusCode)
		{
			// A failed call is still parsed when its status is one of these three; any other
			// failure returns false at once. Example: TERMINAL_CHANGE_USER_BANNED with success
			// false goes on to read terminal_changed_at.
			if (!success
				&& statusCode != StatusCode.TERMINAL_CHANGE_UUID_ALREADY_EXIST
				&& statusCode != StatusCode.TERMINAL_CHANGE_USER_BANNED
				&& statusCode != StatusCode.TERMINAL_CHANGE_USER_PASSWORD_BANNED
			)
				return false;

			// Both timestamps are kept as the strings found in the reply; if either lookup fails,
			// the callback fails.
			if (!GetPacketParam(data, "terminal_changed_at", out mTerminalChangedAt))
				return false;
			if (!GetPacketParam(data, "password_banned_at", out mPasswordBannedAt))
				return false;

			List<object> list = null;
			if (!GetPacketParam(data, "user_list", out list))
				return false;
			// mUserList is created only when the reply holds a list, so otherwise it stays null;
			// the first entry that fails to convert to DivisionUser fails the callback.
			if (list != null)
			{
				mUserList = new List<DivisionUser>();
				for (int i = 0; i < list.Count; i++)
				{
					IDictionary dic = list[i] as IDictionary;
					DivisionUser user = null;
					if (!JsonHelper.FromJson(dic, out user))
						return false;
					mUserList.Add(user);
				}
			}

			list = null;
			if (!GetPacketParam(data, "division_list", out list))
				return false;
			if (list != null)
			{
				// Each division entry is a number, converted with Convert.ToInt32; as with
				// mUserList, this field stays null when the list is absent.
				mDivisionList = new List<int>();
				for (int i = 0; i < list.Count; i++)
				{
					int snsType = System.Convert.ToInt32(list[i]);
					mDivisionList.Add(snsType);
				}
			}
			return true;
		}

	}
}
