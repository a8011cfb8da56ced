/*
 * Sends a request that sets whether a social-network friend is disabled. The constructor stores
 * the caller's SNS type and access token, plus the target's SNS type and identification string.
 * SendContent puts these, with the is_disable value, into the check data. The callback returns
 * only the success flag.
 */
namespace Network
{
	public class MessageSetDispSocialFriends : Core.NetworkMessage
	{
		private int m_snsId;
		private string m_accsesstoken;
		private int m_user_snsId;
		private string m_user_id;
		private int m_is_disable;

		public System.Collections.Generic.List<Friend> m_SnsFriends{ get; private set; }

		/// <summary>
		/// user_snstype is stored as m_user_snsId and goes out as target_sns_type; user_id goes out
		/// as target_identification_num.
		/// </summary>
		public MessageSetDispSocialFriends( MessageCallback callback, int snsId, string accsesstoken, int user_snstype, string user_id, int is_disable )
			: base( Common.ApiType.SetDispSocialFriend, callback )
		{
			m_snsId = snsId;
			m_accsesstoken = accsesstoken;
			m_user_snsId = user_snstype;
			m_is_disable = is_disable;
			m_user_id = user_id;
		}

		/// <summary>
		/// リクエスト用データ作成.
		/// </summary>
		protected override bool SendContent( ref string url, ref System.Collections.IDictionary data )
		{
			// 送信URL作成.
			url = GetUrl( Api );

			// 送信データ作成.
			data = GetCheckData();
			if( data != null )
			{
				data.Add( "sns_type", m_snsId );
				data.Add( "access_token", m_accsesstoken );
				data.Add( "target_sns_type", m_user_snsId );
				data.Add( "target_identification_num", m_user_id );
				// is_disable is sent as the int given, with no range check.
				data.Add( "is_disable", m_is_disable );
			}

			return true;
		}

		/// <summary>
		/// コールバックのハンドリング.
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, System.Collections.IDictionary data, StatusCode statusCode )
		{
			// The response body is not read, so no property of this message is filled by the
			// callback.
			if( success == false )
				return false;
			return true;
		}
	}
}
