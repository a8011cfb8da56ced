/*
 * Creates a user from this device's identifiers and saved settings, then keeps the session ID from
 * the reply.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// ユーザー作成メッセージ
	/// </summary>
	public class MessageCreateDummyUser : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// This is set only by a successful reply, so it stays null when the call fails.
		/// </summary>
		public string mSessionId{ get; private set; }
	#endregion
	
		/// <summary>
		/// ユーザー作成メッセージ
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		public MessageCreateDummyUser( MessageCallback callback )
			: base( Common.ApiType.CreateDummyUser, callback )
		{
			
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
				// These values are read from global managers when SendContent runs, not passed to
				// the constructor, so the request uses whatever region and language are saved at
				// that moment.
				data.Add( "uuid", UiidUtility.Get() );	//ユニークIDはUDIDを使用
				data.Add( "push_notification", PushNotificationStateManager.UseToken() );
				data.Add( "device_model", GameStateManager.GetDeviceModel() );
				data.Add( "os", GameStateManager.GetDeviceOS() );
				data.Add( "region_id", SaveDataManager.Data.region_id );
				data.Add( "language_id", (int)SaveDataManager.Data.m_LanguageID );
			}
			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }

			LoginData loginData;
			// The whole reply is mapped onto LoginData rather than a single key, and only
			// session_id is kept from it.
			if ( !JsonHelper.FromJson( data, out loginData ) )
			{
				return false;
			}
			
			this.mSessionId = loginData.session_id;
			
			return true;
		}
	}
}
