/*
 * Reads today's training totals with nothing added to the check data: the points so far, the
 * maximum points and the game type. Each is an int read in that order, and the first failure ends
 * the callback with false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads today's daily training game and the user's points in it.
	/// </summary>
	public class MessageGetDailyTraining : Core.NetworkMessage
	{
		public int	mDailyTotalPoint;
		public int	mDailyMaxPoint;
		public int	mDailyTrainingGameType;

		/// <summary>
		/// As with the other messages here that take keys, the keys list goes to the base class
		/// with a null third argument.
		/// </summary>
		public MessageGetDailyTraining(MessageCallback callback, List<string> keys)
			: base(Common.ApiType.GetDailyTraining, callback, null, keys)
		{
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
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
			if (!GetPacketParam(data, "daily_total_point", out mDailyTotalPoint))
			{
				return false;
			}
			if (!GetPacketParam(data, "daily_max_point", out mDailyMaxPoint))
			{
				return false;
			}
			if (!GetPacketParam(data, "daily_training_game_type", out mDailyTrainingGameType))
			{
				return false;
			}
			return true;
		}
	}
}
