/*
 * Performs a device change by sending this device's identifiers, an invitation ID and a password,
 * then reads back the outcome. SendContent always sends six string fields and adds "is_rewriting"
 * only when a value was given. CallbackNetworkContent keeps parsing for three specific failure
 * status codes. As a result, the change date, password ban date, user list and division list can
 * also be read after those errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// 機種変更を行う
	/// </summary>
	public class MessageChangeUserTerminal : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// 機種変更を行った場合は、直近の機種変更日時
		/// </summary>
		public string mTerminalChangedAt;
		/// <summary>
		/// 機種変更のためのトランザクションが紐づいているユーザーのパスワードが紐づいているが失敗した場合理由によってパスワード閲覧禁止日
		/// </summary>
		public string mPasswordBannedAt;
		/// <summary>
		/// 機種変更のためのトランザクションが紐づいているユーザーと同じ端末で作成された前回プレイしたユーザー(機種変更した場合は破棄される)
		/// </summary>
		public List<DivisionUser> mUserList;
		/// <summary>
		/// 機種変更のためのトランザクションが紐づいているユーザーが所属しているディビジョン一覧(機種変更した場合は破棄される)
		/// </summary>
		public List<int> mDivisionList;
	#endregion
	
		// 端末で持っているUUID＆UDID
		private string m_uuid;
		// 招待ID
		private string m_invitationId;
		// パスワード
		private string m_password;
		// デバイス情報
		private string m_deviceModel;
		// プッシュ通知
		private string m_pushNotification;
		// OS情報
		private string m_os;
		/// <summary>
		/// A null value omits "is_rewriting" from the request; any other value is sent as its int.
		/// </summary>
		private int? m_isRewriting;
		/// <summary>
		/// ユーザーの指定した機種変更を行います。
		/// </summary>
		public MessageChangeUserTerminal( MessageCallback callback, string uuid, string invitationId, string password, string deviceModel, string pushNotification, string os, int? isRewriting )
			: base( Common.ApiType.ChangeUserTerminal, callback )
		{
			m_uuid = uuid;
			m_invitationId = invitationId;
			m_password = password;
			m_deviceModel = deviceModel;
			m_pushNotification = pushNotification;
			m_os = os;
			m_isRewriting = isRewriting;
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );

			data = GetCheckData();
			if( data != null )
			{
				data.Add( "uuid", m_uuid );
				data.Add( "invitation_id", m_invitationId );
				data.Add( "password", m_password );
				data.Add( "device_model", m_deviceModel );
				data.Add( "push_notification", m_pushNotification );
				data.Add( "os", m_os );
				if ( m_isRewriting != null )
				{
					data.Add( "is_rewriting", m_isRewriting.Value );
				}
			}
			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			// Any other failure returns false before a field is touched. For these three codes,
			// the reply is still read as if the call had succeeded.
			if ( success == false
				&& statusCode != StatusCode.TERMINAL_CHANGE_UUID_ALREADY_EXIST
				&& statusCode != StatusCode.TERMINAL_CHANGE_USER_BANNED
				&& statusCode != StatusCode.TERMINAL_CHANGE_USER_PASSWORD_BANNED	) { return false; }
			// Both date strings are direct out targets, so each is overwritten by its call even
			// when that call reports false.
			if ( GetPacketParam( data, "terminal_changed_at", out mTerminalChangedAt) == false )
			{
				return false;
			}
			if ( GetPacketParam( data, "password_banned_at", out mPasswordBannedAt) == false )
			{
				return false;
			}
			List<object> users = null;
			if (GetPacketParam( data, "user_list", out users) == false)
			{
				return false;
			}
			if ( users != null )
			{
				mUserList = new List<DivisionUser>();
				for (int i = 0; i < users.Count; i++)
				{
					IDictionary user = users[i] as IDictionary;
					DivisionUser ud;
					if (!JsonHelper.FromJson(user, out ud))
					{
						return false;
					}
					mUserList.Add( ud );
				}
			}

			List<object> divisionList = null;
			if (GetPacketParam( data, "division_list", out divisionList) == false)
			{
				return false;
			}
			if ( divisionList != null )
			{
				mDivisionList = new List<int>();
				for (int i = 0; i < divisionList.Count; i++)
				{
					// Convert.ToInt32 accepts any boxed numeric type the JSON reader produced. For
					// example, a boxed long 42 and a double 42.0 both give 42, and a null entry
					// gives 0.
					int divisionId = Convert.ToInt32(divisionList[i]);
					mDivisionList.Add( divisionId );
				}
			}
			return true;
		}
	}
}
