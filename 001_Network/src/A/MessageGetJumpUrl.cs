/*
 * Requests a jump URL, sending the login state as sp_login_state, and on success stores the
 * reply's jump_url string in the public mJumpUrl.
 */
using System;
using System.Collections;

namespace A
{
	public class MessageGetJumpUrl : Core.NetworkMessage
	{
		private	int				m_loginState;
		public	string			mJumpUrl;
		public MessageGetJumpUrl(MessageCallback callback,int loginState):base(Common.ApiType.GetJumpUrl,callback,null,null,false,default(System.Nullable<int>))
		{
			m_loginState=loginState;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("sp_login_state",m_loginState);
			}
			return true;
		}
		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,Network.StatusCode statusCode)
		{
			if(!success)
			{
				return false;
			}
			// Because mJumpUrl is an out argument, GetPacketParam assigns it even when it returns
			// false, so rely on it only after a true result.
			if(!GetPacketParam(data,"jump_url",out mJumpUrl))
			{
				return false;
			}
			return true;
		}
	}
}
