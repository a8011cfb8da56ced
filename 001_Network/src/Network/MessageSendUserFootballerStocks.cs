/*
 * Sends the stocks for one user footballer id. Afterwards, the callback rebuilds the team list and
 * then the footballer list from the reply. Unlike similar messages, each list is created before
 * its token is read. Once the success check passes, a list is therefore never null, only empty,
 * when its token is null.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// - parameters:
	/// 	- user_footballer_id: ユーザーフットボーラーID
	/// - description:
	/// 	フットボーラー強化に使用するストックを送る
	/// </summary>
	public class MessageSendUserFootballerStocks : Core.NetworkMessage
	{
		private int m_userFootballerId;

		public List<TeamData> mUserTeams;  //チーム情報。
		public List<OwnedFootballerData> mUserFootballers;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageSendUserFootballerStocks( MessageCallback callback, int userFootballerId )
			: base( Common.ApiType.SendUserFootballerStocks, callback )
		{
			m_userFootballerId = userFootballerId;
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
				data.Add( "user_footballer_id", m_userFootballerId );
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
			if( false == success )
			{
				// An early false leaves both lists with whatever they held before this response.
				return false;
			}

			//ユーザーチーム情報取得.
			{
				List<object> token = null;
				// Created before the read, so a missing or null user_teams still yields an empty
				// list rather than null.
				mUserTeams = new List<TeamData>();
				// A false here returns before user_footballers is touched, so mUserFootballers
				// keeps its previous value.
				if( GetPacketParam( data, "user_teams", out token ) == false ) return false;
				if( token != null )
				{
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_bulk = token[i] as IDictionary;
						TeamData this_obj;
						if( JsonHelper.FromJson<TeamData>( this_bulk, out this_obj ) == false ) return false;
						mUserTeams.Add( this_obj );
					}
				}
			}

			// ユーザーフットボーラー情報取得.
			{
				List<object> token = null;
				// Also cleared before reading, so on a parse failure it holds only the footballers
				// parsed before the bad entry.
				mUserFootballers = new List<OwnedFootballerData>();
				if( GetPacketParam( data, "user_footballers", out token ) == false ) return false;
				if( token != null )
				{
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_data = token[i] as IDictionary;
						OwnedFootballerData this_obj;
						if( JsonHelper.FromJson<OwnedFootballerData>( this_data, out this_obj ) == false ) return false;
						mUserFootballers.Add( this_obj );
					}
				}
			}

			// Both lists are non-null here, empty when their tokens were null.
			return true;
		}
	}
}
