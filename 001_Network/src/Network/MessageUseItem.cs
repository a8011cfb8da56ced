/*
 * Sends a single item_id to the endpoint for ApiType.UseItem. The reply body is ignored, and the
 * result is just whether the call succeeded.
 */
using System;
using System.Collections;

namespace Network
{
	public class MessageUseItem : Core.NetworkMessage
	{
		private	int				m_itemId;
		public MessageUseItem(MessageCallback callback,int itemId):base(Common.ApiType.UseItem,callback,null,null,false,default(System.Nullable<int>))
		{
			this.m_itemId=itemId;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("item_id",this.m_itemId);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,StatusCode statusCode)
		{
			if(!success)
			{
				return false;
			}
			return true;
		}
	}
}
