/*
 * Sends something to the guild box, described by a send type, an id and an optional count.
 * SendContent puts these into the check data. The callback then rebuilds the user's footballer and
 * team lists from the reply, footballers first. Any read or parse failure returns false and leaves
 * any later list unread.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageSendGuildBoxes : Core.NetworkMessage
	{
		private int m_sendType;
		private int m_sendId;
		/// <summary>
		/// When null, no cnt key is sent.
		/// </summary>
		private int? m_cnt;//省略する場合未使用

		public List<OwnedFootballerData> mUserFootballers;  // フットボーラー
		public List<TeamData> mUserTeams;  //チーム

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageSendGuildBoxes( MessageCallback callback, int sendType, int sendId, int? cnt )
			: base( Common.ApiType.SendGuildBoxes, callback )
		{
			m_sendType = sendType;
			m_sendId = sendId;
			m_cnt = cnt;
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
				data.Add( "send_type", m_sendType );
				data.Add( "send_id", m_sendId );
				// m_cnt is added without .Value; a non-null int? boxes to a plain int, so the sent
				// value is the same.
				if( m_cnt.HasValue ) data.Add( "cnt", m_cnt );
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
			if( success == false )
				return false;


			// ユーザーフットボーラー情報取得.
			{
				List<object> token = null;
				// A false return skips the team list as well; a null token leaves mUserFootballers
				// unchanged.
				if( GetPacketParam( data, "user_footballers", out token ) == false ) return false;
				if( token != null )
				{
					mUserFootballers = new List<OwnedFootballerData>();
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_data = token[i] as IDictionary;
						OwnedFootballerData this_obj;
						// On a failed entry the list keeps only the footballers parsed so far, and
						// the callback returns false.
						if( JsonHelper.FromJson<OwnedFootballerData>( this_data, out this_obj ) == false ) return false;
						mUserFootballers.Add( this_obj );
					}
				}
			}

			// ユーザーチーム情報取得.
			{
				List<object> token = null;
				// Read only after every footballer parsed, so user_teams is never processed after
				// a footballer failure.
				if( GetPacketParam( data, "user_teams", out token ) == false ) return false;
				if( token != null )
				{
					mUserTeams = new List<TeamData>();
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_bulk = token[i] as IDictionary;
						TeamData this_obj;
						if( JsonHelper.FromJson<TeamData>( this_bulk, out this_obj ) == false ) return false;
						mUserTeams.Add( this_obj );
					}
				}
			}

			// True only after both lists parsed or were absent.
			return true;
		}
	}
}
