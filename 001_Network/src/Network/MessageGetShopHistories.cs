/*
 * Requests one page of shop history, always sending the page number. From the reply it reads the
 * page position, page count and page size before the history entries. now_page, max_page and
 * count_per_page go straight into public fields. Then shop_histories is turned into ShopHistory
 * objects, and parsing stops with false at the first failure.
 */
using System.Collections.Generic;
using System.Collections;

namespace Network
{
	public class MessageGetShopHistories : Core.NetworkMessage
	{
		private int m_page;
		public int mNowPage;
		public int mMaxPage;
		public int mCountPerPage;
		public List<ShopHistory> mShopHistories = null;

		public MessageGetShopHistories(MessageCallback callback, int page) : base(Common.ApiType.GetShopHistories, callback)
		{
			m_page = page;
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if (data != null)
			{
				data.Add( "page", m_page );
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if( !success )
			{
				return false;
			}
			if( !GetPacketParam( data, "now_page", out mNowPage ) )
			{
				return false;
			}
			if( !GetPacketParam( data, "max_page", out mMaxPage ) )
			{
				return false;
			}
			if( !GetPacketParam( data, "count_per_page", out mCountPerPage ) )
			{
				return false;
			}
			List<object> param = null;
			if( !GetPacketParam( data, "shop_histories", out param ) )
			{
				return false;
			}

			// mShopHistories keeps its initial null when the array is null, so callers must check
			// it even after a successful call.
			if( param != null )
			{
				mShopHistories = new List<ShopHistory>();

				for( int i = 0; i < param.Count; i++ )
				{
					IDictionary paramDict = param[i] as IDictionary;
					ShopHistory shopHistory;
					if( !JsonHelper.FromJson<ShopHistory>( paramDict, out shopHistory ) )
					{
						return false;
					}

					mShopHistories.Add( shopHistory );
				}
			}

			return true;
		}
	}
}
