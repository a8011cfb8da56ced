/*
 * Implements IAdjust with empty methods: every call does nothing and isEnabled always returns
 * false, so no event is ever started or sent.
 */
using com.adjust.sdk;

public class AdjustDummy : IAdjust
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
