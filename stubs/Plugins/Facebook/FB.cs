// Stand-in of the Facebook SDK for Unity 7.x (Facebook.Unity.FB): there is no Facebook here; Init succeeds, nobody is ever logged in, and every callback gets an error result at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		private const string UNAVAILABLE = "Facebook unavailable";

		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// Always false in this stub, because nobody ever signs in; in the SDK it is true while a
		/// current access token is held.
		/// </summary>
		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		/// <summary>
		/// The callback gets an error result at once, where the SDK opens a login dialog and
		/// answers when it closes.
		/// </summary>
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			if (callback != null)
			{
				callback(new UnavailableResult());
			}
		}

		public static void LogOut()
		{
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			if (callback != null)
			{
				callback(new UnavailableResult());
			}
		}

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			if (callback != null)
			{
				callback(new UnavailableResult());
			}
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
		{
			if (callback != null)
			{
				callback(new UnavailableResult());
			}
		}

		public static class Mobile
		{
			public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
			{
				if (callback != null)
				{
					callback(new UnavailableResult());
				}
			}
		}

		// The answer to every request: an error, not cancelled, with no raw result.
		private class UnavailableResult : ILoginResult, IAccessTokenRefreshResult, IGraphResult, IShareResult, IAppLinkResult
		{
			public string Error
			{
				get { return UNAVAILABLE; }
			}

			public IDictionary<string, object> ResultDictionary
			{
				get { return new Dictionary<string, object>(); }
			}

			public string RawResult
			{
				get { return ""; }
			}

			public bool Cancelled
			{
				get { return false; }
			}

			public AccessToken AccessToken
			{
				get { return null; }
			}

			public IList<object> ResultList
			{
				get { return new List<object>(); }
			}

			public Texture2D Texture
			{
				get { return null; }
			}

			public string PostId
			{
				get { return null; }
			}

			public string Url
			{
				get { return ""; }
			}

			public string TargetUrl
			{
				get { return ""; }
			}

			public string Ref
			{
				get { return ""; }
			}

			public IDictionary<string, object> Extras
			{
				get { return new Dictionary<string, object>(); }
			}
		}
	}
}
