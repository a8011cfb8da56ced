/*
 * Requests with the check data and the keys given to the base constructor, then reads the
 * cup_results list into mCupResults. A failed request or a list that can't be read returns false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's results in past cups.
	/// </summary>
	public class MessageGetUserCupResults : Core.NetworkMessage
	{
		public List<CupResult>	mCupResults;

		public MessageGetUserCupResults(MessageCallback callback, List<string> keys)
			: base(Common.ApiType.GetUserCupResults, callback, null, keys)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			// No parameters are added beyond the check data.
			if (data != null)
			{
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_results", out mCupResults))
			{
				return false;
			}
			return true;
		}
	}
}
