// Stand-in of Prime31's TwitterAndroid (Twitter plugin): there is no Twitter here; never signed in, sign-in and posts fail at once through TwitterManager's events.
namespace Prime31
{
	public static class TwitterAndroid
	{
		private const string UNAVAILABLE = "Twitter unavailable";

		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
		}

		public static bool isLoggedIn()
		{
			return false;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			TwitterManager.RaiseLoginFailed(UNAVAILABLE);
		}

		public static void postStatusUpdate(string status)
		{
			TwitterManager.RaiseRequestDidFail(UNAVAILABLE);
		}

		public static void logout()
		{
		}
	}
}
