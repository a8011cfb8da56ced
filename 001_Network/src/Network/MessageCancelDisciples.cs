/*
 * Sends one user ID to the CancelDisciples API and, on success, reads the "re_studied_time" string
 * from the reply into mReStudiedTime.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// 去門解消メッセージ
	/// </summary>
	public class MessageCancelDisciples : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// 再徒弟時期
		/// </summary>
		public string mReStudiedTime;
	#endregion
	
	 #region Variables
		//ユーザーID
		private int m_userId;
		#endregion

		/// <summary>
		/// 去門解消メッセージ
		/// </summary>
		/// <param name="_callback">通信完了時のコールバック</param>
		/// <param name="userId">ユーザーID</param>
		public MessageCancelDisciples( MessageCallback _callback, int userId  )
			: base( Common.ApiType.CancelDisciples, _callback )
		{
			m_userId = userId;
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string _url, ref IDictionary _data )
		{
			_url = GetUrl( Api );

			_data = GetCheckData();
			if( _data != null )
			{
				// The ID is added only when GetCheckData returned a dictionary; otherwise nothing
				// is added and the method still reports true.
				_data.Add( "user_id", m_userId);
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			// Failure returns before any read. After that, the field is the direct out target of
			// GetPacketParam, so that call overwrites it even when it reports false.
			if( success == false ) { return false; }

			//　再徒弟時期
			if ( GetPacketParam( data, "re_studied_time", out mReStudiedTime) == false )
			{
				return false;
			}
			return true;
		}
	}
}
