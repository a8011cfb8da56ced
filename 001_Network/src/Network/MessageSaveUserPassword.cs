/*
 * Sends a password to the SaveUserPassword API and reads terminal_changed_at from the reply into
 * mTerminalChangedAt. SendContent adds the stored password to the check data. The callback
 * continues past a failed request only when the status is TERMINAL_CHANGE_USER_BANNED, and returns
 * false if the timestamp cannot be read.
 */
using MiniJSON;
using System.Collections;

namespace Network
{
	/// <summary>
	/// パスワード設定
	/// </summary>
	public class MessageSaveUserPassword : Core.NetworkMessage
	{
		private string m_password;

		/// <summary>
		/// Set only by the callback, so it holds a value only after a response is handled; it is
		/// also read on a TERMINAL_CHANGE_USER_BANNED failure.
		/// </summary>
		public string mTerminalChangedAt;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageSaveUserPassword( MessageCallback callback, string password )
			: base( Common.ApiType.SaveUserPassword, callback )
		{
			m_password = password;
		}

		/// <summary>
		/// リクエスト用データ作成.
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			// 送信URL作成.
			url = GetUrl( Api );

			// 送信データ作成.
			data = GetCheckData();
			if( data != null )
			{
				// Added only when GetCheckData returned a dictionary; otherwise nothing is sent,
				// but true is still returned.
				data.Add( "password", m_password );
			}

			// リクエスト用データ作成完了.
			return true;
		}

		/// <summary>
		/// コールバックのハンドリング.
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			// 異常発生.
			if( success == false && statusCode != StatusCode.TERMINAL_CHANGE_USER_BANNED )
				return false;

			// 端末変更日時を取得.
			if( GetPacketParam( data, "terminal_changed_at", out mTerminalChangedAt ) == false )
				return false;

			// 後処理完了.
			return true;
		}
	}
}
