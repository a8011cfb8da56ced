/*
 * Sends the sns type of each given UserSpData item. From each entry of the reply's
 * user_social_logins it reads an sns type and an is_alive value into m_social_logins.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageSocialUserLoginCheck : Core.NetworkMessage
	{
		public List<Dictionary<string, int>> m_user_social_data;
		public List<UserSocials> m_social_logins;

		public MessageSocialUserLoginCheck(MessageCallback callback, List<UserSpData> user_social_data)
			: base(Common.ApiType.SocialUserLoginCheck, callback)
		{
			// Each input item becomes a one-entry dictionary holding only its sns_type, so no
			// other UserSpData field is sent; user_social_data must not be null, since Count is
			// read directly.
			m_user_social_data = new List<Dictionary<string,int>>();
			for(int i = 0 ; i < user_social_data.Count ; i++)
			{
				Dictionary<string, int> add_val = new Dictionary<string, int>();
				add_val.Add("sns_type", user_social_data[i].sns_type);
				m_user_social_data.Add(add_val);
			}
		}


		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			url		= GetUrl(Api);
			data	= GetCheckData();

			if (data != null)
			{
				data.Add("user_social_data", m_user_social_data);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, StatusCode statusCode)
		{
			if (!success)
				return false;

			List<object> list = null;
			// The list is not null-checked before Count is read below; a null list throws there,
			// and the catch turns that into false.
			if (!GetPacketParam(data, "user_social_logins", out list))
				return false;
			
			m_social_logins = new List<UserSocials>();

			UserSocials user_social = new UserSocials();
			
			// Any exception while reading entries, such as a null list or entry, ends the callback
			// with false.
			try
			{
				for (int i = 0; i < list.Count; i++)
				{
					IDictionary dic = list[i] as IDictionary;
					int sns_type;
					if (!GetPacketParam(dic, "sns_type", out sns_type))
						return false;
					int alive;
					if (!GetPacketParam(dic, "is_alive", out alive))
						return false;
					

					user_social.sns_type = sns_type;
					user_social.alive = alive;
					
					m_social_logins.Add(user_social);	
				}
			}
			catch (System.Exception)
			{
				return false;
			}

			return true;
		}
	}
}
