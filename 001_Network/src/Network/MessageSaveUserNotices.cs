/*
 * Sends a single id to the SaveUserNotices API. The constructor stores the id, and SendContent
 * adds it to the check data under "id". The callback reports only the success flag and reads no
 * response fields.
 */
using MiniJSON;
using System.Collections;

namespace Network
{
	/// <summary>
	/// お知らせ既読
	/// </summary>
	public class MessageSaveUserNotices : Core.NetworkMessage
	{
		private int m_id;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageSaveUserNotices( MessageCallback callback, int id )
			: base( Common.ApiType.SaveUserNotices, callback )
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
			// With a null check dictionary the id is skipped, and the method still reports true.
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
