/*
 * Gives the game one entry point for LINE, Twitter and Facebook sharing. LINE and Twitter calls go
 * to m_base, and Facebook calls go straight to FacebookManager.Instance. Twitter results arrive
 * asynchronously. Each login or post call first clears its pair of flags, and the Prime31 event
 * handlers set them when a result comes in, so callers poll the Finish and Succeeded properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialNetwork : BellevoSingletonMonoBehaviour<SocialNetwork>
{
	/// <summary>
	/// Codes returned by FBMShareLinkErrorCheck. Only ERROR and SUCCESS are compared by name, and
	/// any other code counts as success.
	/// </summary>
	private enum FacebookFeedShareResult : int
	{
		RESULT_ERROR = 0,
		RESULT_SUCCESS = 1,
		RESULT_ALL = 2,

		RESULT_INVALID = -1,
	}

	/// <summary>
	/// Always the Android implementation, on whatever platform this runs.
	/// </summary>
	private SocialNetworkBase m_base = new SocialNetworkAndroid();


	/// <summary>
	/// Stops TwitterInitialize from calling the base init more than once on this instance.
	/// </summary>
	private bool m_isTwitterInitialized = false;
	private List<string> m_permissions = null;
	public bool TwitterIsLoginFinish { get; set; }
	public bool TwitterIsLoginSucceeded { get; set; }
	public bool TwitterIsPostFinish { get; set; }
	public bool TwitterIsPostSucceeded { get; set; }



	public bool	LineIsInstalled()
	{
		return m_base.LineIsInstalled();
	}
	public void LinePostMessage(string msg)
	{
		// A null or empty message is dropped without calling the platform.
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}
		m_base.LinePostMessage(msg);
	}



	public void TwitterInitialize()
	{
		if (m_isTwitterInitialized)
		{
			return;
		}
		m_base.TwitterInitialize();

		{
			// If only an object named Prime31.TwitterManager exists, it is renamed so that a later
			// lookup by the short name finds it.
			GameObject twitterManager = GameObject.Find("TwitterManager");
			if (twitterManager == null)
			{
				twitterManager = GameObject.Find("Prime31.TwitterManager");
				if (twitterManager != null)
				{
					twitterManager.name = "TwitterManager";
				}
			}
		}

		// Set even when neither object was found, so a later call does not retry.
		m_isTwitterInitialized = true;
	}
	public bool TwitterIsLoggedIn()
	{
		bool result = m_base.TwitterIsLoggedIn();

		// Only a true result touches the flags. A false result leaves them as they are, so a login
		// already in progress is not marked finished.
		if (result)
		{
			TwitterIsLoginFinish = true;
			TwitterIsLoginSucceeded = true;
		}

		return result;
	}
	public void TwitterShowLoginDialog()
	{
		// Cleared before the dialog opens, so polling waits for twitterLoginSucceeded or
		// twitterLoginFailed.
		TwitterIsLoginFinish = false;
		TwitterIsLoginSucceeded = false;

		m_base.TwitterShowLoginDialog();
	}
	public void TwitterPostMessage(string msg)
	{
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}

		// Cleared only when the message is non-empty. An empty message leaves the previous post
		// flags in place.
		TwitterIsPostFinish = false;
		TwitterIsPostSucceeded = false;

		m_base.TwitterPostMessage(msg);
	}
	public void TwitterLogout()
	{
		m_base.TwitterLogout();
	}

	public void FacebookLogin()
	{
		// The permission list is built on the first login and reused on later logins.
		if (m_permissions == null)
		{
			m_permissions = new List<string>();
			m_permissions.Add("publish_actions");
		}

		FacebookManager.Instance.FBMLoginPublish(m_permissions);
	}
	public bool FacebookIsLoginFinish()
	{
		if (FacebookManager.Instance.FBMLoginFinishCheck())
		{
			return true;
		}

		return false;
	}
	public bool FacebookIsLoginSucceeded()
	{
		// Returns whatever FBMLoginErrorCheck reports, with no inversion.
		if (!FacebookManager.Instance.FBMLoginErrorCheck())
		{
			return false;
		}
		return true;
	}
	public bool FacebookIsLoginCanceled()
	{
		if (FacebookManager.Instance.FBMLoginCancelCheck())
		{
			return true;
		}
		return false;
	}

	public bool FacebookIsLoggedIn()
	{
		return FacebookManager.Instance.FBMLoginCheck();
	}
	public void FacebookPostMessage(string msg, string graph)
	{
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}

		// Shares FacebookManager.AppLinkURL with the given graph, an empty third argument and the
		// message.
		FacebookManager.Instance.FBMShareLink(FacebookManager.AppLinkURL, graph, "", msg);
	}

	public bool FacebookIsPostFinish()
	{
		if (!FacebookManager.Instance.FBMShareLinkFinishCheck())
		{
			return false;
		}
		return true;
	}
	public bool FacebookIsPostSucceeded()
	{
		int result = FacebookManager.Instance.FBMShareLinkErrorCheck();

		// A result of 1 gives true and 0 gives false. Any other code, such as 2 or -1, falls
		// through and also gives true.
		if (result == (int)FacebookFeedShareResult.RESULT_SUCCESS)
		{
			return true;
		}
		else
			if (result == (int)FacebookFeedShareResult.RESULT_ERROR)
			{
				return false;
			}

		return true;
	}

	public void FacebookLogout()
	{
		FacebookManager.Instance.FBMLogout();
	}



	#region デリゲート

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a disabled component gets no events,
	/// and re-enabling it does not add each handler twice.
	/// </summary>
	void OnEnable()
	{
		// Listen to all impoortant events possible
		Prime31.TwitterManager.twitterInitializedEvent += twitterInitializedEvent;
		Prime31.TwitterManager.loginSucceededEvent += twitterLoginSucceeded;
		Prime31.TwitterManager.loginFailedEvent += twitterLoginFailed;
		Prime31.TwitterManager.requestDidFinishEvent += twitterRequestDidFinishEvent;
		Prime31.TwitterManager.requestDidFailEvent += twitterRequestDidFailEvent;
	}


	void OnDisable()
	{
		// Remove all the event handlers
		Prime31.TwitterManager.twitterInitializedEvent -= twitterInitializedEvent;
		Prime31.TwitterManager.loginSucceededEvent -= twitterLoginSucceeded;
		Prime31.TwitterManager.loginFailedEvent -= twitterLoginFailed;
		Prime31.TwitterManager.requestDidFinishEvent -= twitterRequestDidFinishEvent;
		Prime31.TwitterManager.requestDidFailEvent -= twitterRequestDidFailEvent;
	}


	void twitterInitializedEvent()
	{
	}


	void twitterLoginSucceeded(string username)
	{
		TwitterIsLoginFinish = true;
		TwitterIsLoginSucceeded = true;
	}


	void twitterLoginFailed(string error)
	{
		TwitterIsLoginFinish = true;
		TwitterIsLoginSucceeded = false;
	}

	void twitterRequestDidFailEvent(string error)
	{
		TwitterIsPostFinish = true;
		TwitterIsPostSucceeded = false;
	}


	/// <summary>
	/// A non-null result is also written out through Prime31.Utils.logObject.
	/// </summary>
	void twitterRequestDidFinishEvent(object result)
	{
		TwitterIsPostFinish = true;
		TwitterIsPostSucceeded = true;
		if (result != null)
		{
			Prime31.Utils.logObject(result);
		}
	}

	#endregion
}
