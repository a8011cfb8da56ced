/*
 * Requests a purchase payload for one in-app shop item ID and stores the returned "payload" string
 * in mPayload.
 */
using System.Collections;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// 課金ペイロード取得
	/// </summary>
	public class MessageCreatePayload : Core.NetworkMessage
	{
	 #region Properties
		public string mPayload;
	#endregion
	
		// iap商品ID
		private int m_iapShopItemId;
		/// <summary>
		/// 課金ペイロード取得
		/// </summary>
		public MessageCreatePayload( MessageCallback callback, int iapShopItemId )
			: base( Common.ApiType.CreatePayload, callback )
		{
			m_iapShopItemId = iapShopItemId;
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
				data.Add ("iap_shop_item_id", m_iapShopItemId);
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			// mPayload is the direct out target, so this call overwrites it even when it reports
			// false. Read it only after a successful reply.
			if (GetPacketParam( data, "payload", out mPayload) == false)
			{
				return false;
			}
			return true;
		}
	}
}
