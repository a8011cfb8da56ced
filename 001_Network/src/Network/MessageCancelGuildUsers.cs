using System.Collections;
using System.Collections.Generic;
using GameEnum;

namespace Network
{
	/// <summary>
	/// クラブメンバーの取消メッセージ
	/// </summary>
	public class MessageCancelGuildUsers : Message
	{
		/// <summary>
		/// クラブメンバーの取消メッセージ
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		public MessageCancelGuildUsers( Callback callback )
			: base( MessageType.CANCEL_GUILD_USERS, callback )
		{
			
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = makeSendUrl( mMessageUrl );

			// No parameters are sent; an empty table still goes with the request.
			data = new Hashtable();

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			// The reply body is not read; success alone is what the caller gets.
			return true;
		}
	}
}
