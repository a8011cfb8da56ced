// Stand-in of the Adjust SDK's Android bridge (com.adjust.sdk.AdjustAndroid): there is no device, so like the game's AdjustDummy every call is ignored and isEnabled is false.
namespace com.adjust.sdk
{
	public class AdjustAndroid : IAdjust
	{
		public bool isEnabled()
		{
			return false;
		}

		public void onPause()
		{
		}

		public void onResume()
		{
		}

		public void setEnabled(bool enabled)
		{
		}

		public void setOfflineMode(bool enabled)
		{
		}

		public void start(AdjustConfig adjustConfig)
		{
		}

		public void trackEvent(AdjustEvent adjustEvent)
		{
		}

		public void setDeviceToken(string deviceToken)
		{
		}

		public void setReferrer(string referrer)
		{
		}
	}
}
