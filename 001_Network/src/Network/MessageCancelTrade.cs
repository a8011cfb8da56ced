using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// トレードを取り消すメッセージ
	/// </summary>
	public class MessageCancelTrade : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// フレンド一覧
		/// </summary>
		public List<Friend> mFriends;
		/// <summary>
		/// ユーザーが所持するフットボーラー
		/// </summary>
		public Dictionary<long, OwnedFootballerData> mUserFootballers;
	#endregion
	
	 #region Variables
		// トレードID(取消の場合)
		private int m_tradeId;
		#endregion

		/// <summary>
		/// トレードを取り消すメッセージ
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		/// <param name="_trade_id">取り消すトレードID</param>
		public MessageCancelTrade( MessageCallback callback, int _trade_id )
			: base( Common.ApiType.CancelTrade, callback )
		{
			m_tradeId = _trade_id;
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
				// The trade ID is the only parameter sent.
				data.Add( "trade_id", m_tradeId );
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			List<object> friends = null;
			if (GetPacketParam( data, "friends", out friends) == false)
			{
				return false;
			}
			if ( friends != null )
			{
				mFriends = new List<Friend>();
				for (int i = 0; i < friends.Count; i++)
				{
					IDictionary friend = friends[i] as IDictionary;
					Friend f;
					if (!JsonHelper.FromJson(friend, out f))
					{
						return false;
					}
					mFriends.Add( f );
				}
			}
			
			// _Obj2Footballers writes the footballers keyed by long ID straight into the
			// field.
			if ( _Obj2Footballers( data, out mUserFootballers ) == false )
			{
				return false;
			}
			
			return true;
		}
	}
}
