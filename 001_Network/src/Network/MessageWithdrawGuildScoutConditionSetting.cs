#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// 自ユーザー勧誘条件解除API
	/// </summary>
	public class MessageWithdrawGuildScoutConditionSetting : MessageBase
	{
		/// <summary>
		/// Clears the user's own scout conditions; the request carries no fields, and the reply
		/// carries nothing read beyond success.
		/// </summary>
		public MessageWithdrawGuildScoutConditionSetting(
			CallbackDelegate callback)
			: base((int)Constant.apiName.API_NAME_POST_WITHDRAW_GUILD_SCOUT_CONDITION_SETTING, callback, null)
		{
		}



		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = getApiURL(mApiinfo);
			data = getPostData();

			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			return true;
		}
	}
}
