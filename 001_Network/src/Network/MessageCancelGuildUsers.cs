/*
 * Calls the CancelGuildUsers API with nothing beyond what GetCheckData supplies and reads nothing
 * from a successful reply.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// クラブメンバーの取消メッセージ
	/// </summary>
	public class MessageCancelGuildUsers : Core.NetworkMessage
	{
		/// <summary>
		/// クラブメンバーの取消メッセージ
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		public MessageCancelGuildUsers( MessageCallback callback )
			: base( Common.ApiType.CancelGuildUsers, callback )
		{
			
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );

			// No fields are added, so the request data is exactly what GetCheckData returned, null
			// included.
			data = GetCheckData();

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			return true;
		}
	}
}
