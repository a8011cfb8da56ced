/*
 * Sends a single id to the SaveUserNicknames API. The constructor stores the id, and SendContent
 * adds it to the check data under "id". The callback only passes the success flag through, without
 * reading the response.
 */
using MiniJSON;
using System.Collections;

namespace Network
{
	/// <summary>
	/// 手動設定称号
	/// </summary>
	public class MessageSaveUserNicknames : Core.NetworkMessage
	{
		private int m_id;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageSaveUserNicknames( MessageCallback callback, int id )
			: base( Common.ApiType.SaveUserNicknames, callback )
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
			// When GetCheckData returns null, the id is not sent, but true is still returned.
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

			// 後処理完了.
			return true;
		}
	}
}
