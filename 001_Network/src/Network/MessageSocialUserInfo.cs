/*
 * Looks up the users tied to a social login. It sends the sns type and access token, then parses
 * the reply's user_list into DivisionUser objects.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageSocialUserInfo : Core.NetworkMessage
	{
		int m_snsId = 0;					// ソーシャルログインID
		string m_accsesstoken = null;		// ソーシャルログイン認証鍵

		public List<DivisionUser> mUserList;				// ユーザーリスト

		public MessageSocialUserInfo(MessageCallback callback, int snsId, string accsesstoken)
			: base(Common.ApiType.SocialUserInfo, callback)
		{
			m_snsId = snsId;
			m_accsesstoken = accsesstoken;
		}

		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			url		= GetUrl(Api);
			data	= GetCheckData();

			if (data != null)
			{
				data.Add("sns_type",			m_snsId);
				data.Add("access_token",		m_accsesstoken);
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, StatusCode statusCode)
		{
			if (!success)
				return false;

			List<object> list = null;
			if (!GetPacketParam(data, "user_list", out list))
				return false;
			// mUserList stays null when the reply has no list; if an entry fails to convert, the
			// callback fails and leaves a partly filled list behind.
			if (list != null)
			{
				mUserList = new List<DivisionUser>();
				for (int i = 0; i < list.Count; i++)
				{
					IDictionary dic = list[i] as IDictionary;
					DivisionUser user = null;
					if (!JsonHelper.FromJson(dic, out user))
						return false;
					mUserList.Add(user);
				}
			}
			return true;
		}

	}
}
