/*
 * Clears the user's own scout condition setting. The request carries only what GetCheckData
 * returns, and the reply is judged only by its success flag.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// 自ユーザー勧誘条件解除API
	/// </summary>
	public class MessageWithdrawGuildScoutConditionSetting : Core.NetworkMessage
	{
		public MessageWithdrawGuildScoutConditionSetting(
			MessageCallback callback)
			: base(Common.ApiType.WithdrawGuildScoutConditionSetting, callback, null)
		{
		}



		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();

			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			// No fields are read from the reply, so there is nothing to inspect after it succeeds.
			return true;
		}
	}
}
