using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Checks before a club cup match that the user's team meets the regulation. When it does not, the
	/// reply fails with CUP_REGULATION_VIOLATION and regulation_check lists what is violated.
	/// </summary>
	public class MessageGetPreparationGuildCup : Core.NetworkMessage
	{
		public List<RegulationCheck>	regulation_check;

		public MessageGetPreparationGuildCup(MessageCallback callback)
			: base(Common.ApiType.GetPreparationGuildCup, callback)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (statusCode == StatusCode.CUP_REGULATION_VIOLATION)
			{
				GetPacketParam(data, "regulation_check", out regulation_check);
			}
			if (!success)
			{
				return false;
			}
			return true;
		}
	}
}
