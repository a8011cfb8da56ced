/*
 * Interface for starting with a config, toggling enabled and offline state, pause and resume
 * hooks, tracking events, and setting tokens and referrers.
 */
using UnityEngine;

namespace com.adjust.sdk
{
	public interface IAdjust
	{
		bool isEnabled();

		void onPause();

		void onResume();

		void setEnabled(bool enabled);

		void setOfflineMode(bool enabled);

		void start(AdjustConfig adjustConfig);

		void trackEvent(AdjustEvent adjustEvent);

		void setDeviceToken(string deviceToken);

		void setReferrer(string referrer);
	}
}
