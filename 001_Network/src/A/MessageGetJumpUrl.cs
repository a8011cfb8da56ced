using System;
using System.Collections;

namespace A
{
	/// <summary>
	/// Sends the login state and reads back a jump URL.
	/// </summary>
	public class MessageGetJumpUrl : ai
	{
		private	int				m_loginState;
		public	string			mJumpUrl;
		public MessageGetJumpUrl(cg callback,int loginState):base(ah.GET_JUMP_URL,callback,null,null,false,default(System.Nullable<int>))
		{
			m_loginState=loginState;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.azx(ai.iax);
			data=base.azy();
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
			// A successful status alone is not enough, because jump_url must also be present.
			if(!ai.azz(data,"jump_url",out mJumpUrl))
			{
				return false;
			}
			return true;
		}
	}
}
