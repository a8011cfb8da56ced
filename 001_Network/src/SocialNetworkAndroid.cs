using UnityEngine;

public class SocialNetworkAndroid : SocialNetworkBase
{



	///////////////////////////////////////////////////////////////////
	/// Line
	///////////////////////////////////////////////////////////////////
	public override bool LineIsInstalled()
	{
		// The using blocks release each Java reference when the check returns.
		using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
				{

					AndroidJavaObject launchIntent = null;
					// If the Java call throws, launchIntent stays null, so the app is reported as
					// not installed.
					try
					{
						launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", "jp.naver.line.android");
					}
					catch (System.Exception)
					{
					}
					if (launchIntent == null)
					{
						return false;
					}
				}
			}
		}

		return true;

	}
	public override void LinePostMessage(string msg)
	{
		Application.OpenURL("line://msg/" + "text/" + WWW.EscapeURL(msg));
	}



	///////////////////////////////////////////////////////////////////
	/// Twitter
	///////////////////////////////////////////////////////////////////
	public override void TwitterInitialize()
	{
		// Passes the Android consumer key, the Android secret field and the literal
		// "twitterplugin".
		Prime31.TwitterAndroid.init(SocialNetworkDefine.m_TwitterConsumerKeyCyAndroid, SocialNetworkDefine.m_TwitterConsumerSelectCyAndroid, "twitterplugin");
	}
	public override bool TwitterIsLoggedIn()
	{
		return Prime31.TwitterAndroid.isLoggedIn();
	}
	public override void TwitterShowLoginDialog()
	{
		Prime31.TwitterAndroid.showLoginDialog(false);
	}
	public override void TwitterPostMessage(string msg)
	{
		Prime31.TwitterAndroid.postStatusUpdate(msg);
	}
	public override void TwitterLogout()
	{
		Prime31.TwitterAndroid.logout();
	}



	///////////////////////////////////////////////////////////////////
	/// Facebook
	///////////////////////////////////////////////////////////////////
	public override void FacebookPostMessage(string msg)
	{
	}

}
