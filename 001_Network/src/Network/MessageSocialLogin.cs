/*
 * Logs in through a social platform by sending its sns type and access token, plus an optional
 * flag. The reply is treated purely as success or failure.
 */
using System.Collections.Generic;

namespace Network
{
	public class MessageSocialLogin : Core.NetworkMessage
	{
		int m_snsId;						// ソーシャルログインID
		string m_accsesstoken;				// ソーシャルログイン認証鍵
		int? m_isRewriting = null;			// 強制上書きフラグ

		public MessageSocialLogin(MessageCallback callback, int snsId, string accsesstoken, int? isRewriting)
			: base(Common.ApiType.SocialLogin, callback)
		{
			m_snsId = snsId;
			m_accsesstoken = accsesstoken;
			m_isRewriting = isRewriting;
		}
		
		protected override bool SendContent(ref string url , ref System.Collections.IDictionary data)
		{
			url		= GetUrl(Api);
			data	= GetCheckData();

			if (data != null)
			{
				data.Add("sns_type",			m_snsId);
				data.Add("access_token",		m_accsesstoken);
				// Null leaves is_override out; this key differs from is_rewriting, which
				// MessageSocialChangeUserTerminal sends for its own override flag.
				if (m_isRewriting != null)
					data.Add("is_override",	(int)m_isRewriting);	// 上書き確認フラグ
			}
			return true;
		}


		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, StatusCode statusCode)
		{
			if (!success)
				return false;

			return true;
		}
	}
}
