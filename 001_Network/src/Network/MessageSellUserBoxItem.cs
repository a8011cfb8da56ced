/*
 * Sells one exchange box item by id. SendContent adds the id to the check data, and the callback
 * reads the game_point value from the reply into mGamePoint.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// 交換所で商品を売却する
	/// </summary>
	public class MessageSellUserBoxItem : Core.NetworkMessage
	{
		private int m_id;

		/// <summary>
		/// Written only by the callback; it is read only after a successful response.
		/// </summary>
		public int mGamePoint;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageSellUserBoxItem( MessageCallback callback, int id )
			: base( Common.ApiType.SellUserBoxItem, callback )
		{
			m_id = id;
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
				data.Add( "id", m_id );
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

			// Returns false if game_point cannot be read, even though the request itself
			// succeeded.
			if( GetPacketParam( data, "game_point", out mGamePoint ) == false )
				return false;

			return true;
		}
	}
}
