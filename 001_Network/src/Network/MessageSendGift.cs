/*
 * Sends a gift item to another user. The constructor stores the target user, the item and an
 * optional count. SendContent adds these to the check data, with cnt only when a count was given.
 * The callback returns only the success flag.
 */
using System.Collections;

namespace Network
{
	/// <summary>
	/// ギフトを送る
	/// - parameters:
	///   - to_user_id: ギフトを送る相手のユーザーID
	///   - item_id: ギフトアイテムID
	/// - description:
	///		指定したユーザーにアイテムを送ります。	
	/// </summary>
	public class MessageSendGift : Core.NetworkMessage
	{
		private int m_toUserId;
		private int m_itemId;
		/// <summary>
		/// Null means the cnt key is left out of the request entirely.
		/// </summary>
		private int? m_cnt;

		public MessageSendGift( MessageCallback callback, int to_user_id, int item_id, int? cnt )
			: base( Common.ApiType.SendGift, callback )
		{
			m_toUserId = to_user_id;
			m_itemId = item_id;
			m_cnt = cnt;
		}

		/// <summary> リクエスト用データ作成. </summary>
		protected override bool SendContent( ref string _url, ref IDictionary _data )
		{
			// 送信URL作成.
			_url = GetUrl( Api );

			// 送信データ作成.
			_data = GetCheckData();
			if( _data != null )
			{
				_data.Add( "to_user_id", m_toUserId );
				_data.Add( "item_id", m_itemId );
				// Example: cnt 5 sends cnt=5; cnt null sends only to_user_id and item_id.
				if( m_cnt.HasValue ) _data.Add( "cnt", m_cnt.Value );
			}

			// リクエスト用データ作成完了.
			return true;
		}

		/// <summary> コールバックのハンドリング. </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			// 異常発生.
			if( success == false ) return false;

			// 後処理完了.
			return true;
		}
	}
}
