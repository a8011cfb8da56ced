/*
 * Requests with only the check data and reads the manual mode flag, five helper user ids and the
 * helper list. The keys are read in a fixed order, manual_mode first and helpers last, and the
 * first one that can't be read ends the callback with false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the user's cup helper setting (the fields MessageSaveUserCupHelperSetting sends) and the
	/// helpers to choose from.
	/// </summary>
	public class MessageGetUserCupHelperSetting : Core.NetworkMessage
	{
		public int	mManualMode;
		/// <summary>
		/// The five ids are separate fields, one for each slot named in the reply keys
		/// cup_helper_user_id_1 to cup_helper_user_id_5.
		/// </summary>
		public int	mCupHelperUserId1;
		public int	mCupHelperUserId2;
		public int	mCupHelperUserId3;
		public int	mCupHelperUserId4;
		public int	mCupHelperUserId5;
		public List<CupHelper>	mHelpers;

		public MessageGetUserCupHelperSetting(MessageCallback callback)
			: base(Common.ApiType.GetUserCupHelperSetting, callback)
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
			if (!GetPacketParam(data, "manual_mode", out mManualMode))
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_helper_user_id_1", out mCupHelperUserId1))
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_helper_user_id_2", out mCupHelperUserId2))
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_helper_user_id_3", out mCupHelperUserId3))
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_helper_user_id_4", out mCupHelperUserId4))
			{
				return false;
			}
			if (!GetPacketParam(data, "cup_helper_user_id_5", out mCupHelperUserId5))
			{
				return false;
			}
			// Read last, so the list is set only when all six values were read.
			if (!GetPacketParam(data, "helpers", out mHelpers))
			{
				return false;
			}
			return true;
		}
	}
}
