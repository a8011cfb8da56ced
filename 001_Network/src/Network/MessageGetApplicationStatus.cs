/*
 * Asks the server for its maintenance state and copies seven values from the reply into public
 * fields. No request parameters are added beyond the check data. The reply is read one key at a
 * time in a fixed order, and the first key that cannot be read ends parsing with false, so a
 * caller should read the fields only after a true result.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the maintenance state. The flags are 0 or 1; the start and end are server time strings.
	/// The server time itself comes with every reply (ServerTime).
	/// </summary>
	public class MessageGetApplicationStatus : Core.NetworkMessage
	{
		public int	mMaintenanceFlag;
		public string	mMaintenanceStart;
		public string	mMaintenanceEnd;
		public int	mMaintenanceConnectionFlag;
		public int	mMaintenanceInformationFlag;
		public int	mMaintenanceTapedecksystemFlag;
		public int	mMaintenanceFreedialTransitionFlag;

		public MessageGetApplicationStatus(MessageCallback callback)
			: base(Common.ApiType.GetApplicationStatus, callback)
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
			// Each field is read only if every earlier key was readable. For example, a failure on
			// maintenance_start leaves mMaintenanceEnd and the four flags at their previous
			// values.
			if (!GetPacketParam(data, "maintenance_flag", out mMaintenanceFlag))
			{
				return false;
			}
			if (!GetPacketParam(data, "maintenance_start", out mMaintenanceStart))
			{
				return false;
			}
			if (!GetPacketParam(data, "maintenance_end", out mMaintenanceEnd))
			{
				return false;
			}
			if (!GetPacketParam(data, "maintenance_connection_flag", out mMaintenanceConnectionFlag))
			{
				return false;
			}
			if (!GetPacketParam(data, "maintenance_information_flag", out mMaintenanceInformationFlag))
			{
				return false;
			}
			if (!GetPacketParam(data, "maintenance_tapedecksystem_flag", out mMaintenanceTapedecksystemFlag))
			{
				return false;
			}
			if (!GetPacketParam(data, "maintenance_freedial_transition_flag", out mMaintenanceFreedialTransitionFlag))
			{
				return false;
			}
			return true;
		}
	}
}
