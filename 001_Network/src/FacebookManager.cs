using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook login, link sharing and the app link, over the Facebook SDK. Each request is started by
/// an FBM* call and its result is polled with the matching FBM*Check calls (see SocialNetwork).
/// </summary>
public class FacebookManager : Singleton<FacebookManager>
{
	// シェアの結果 (SocialNetwork.FacebookFeedShareResult と同じ値)
	private const int SHARE_RESULT_ERROR	= 0;
	private const int SHARE_RESULT_SUCCESS	= 1;
	private const int SHARE_RESULT_INVALID	= -1;

	/// <summary>
	/// The app's link, shared with each post; FBMGetAppLink fetches it.
	/// </summary>
	public static string AppLinkURL = string.Empty;

	private bool	m_loginFinish	= false;
	private bool	m_loginSucceeded	= false;
	private bool	m_loginCancel	= false;
	private bool	m_shareFinish	= false;
	private int		m_shareResult	= SHARE_RESULT_INVALID;

	/// <summary>
	/// Logs in asking for the given publish permissions; the SDK is initialised first when needed.
	/// </summary>
	public void FBMLoginPublish(List<string> permissions)
	{
		m_loginFinish		= false;
		m_loginSucceeded	= false;
		m_loginCancel		= false;

		if (!FB.IsInitialized)
		{
			FB.Init(() => FB.LogInWithPublishPermissions(permissions, OnLogin));
			return;
		}
		FB.LogInWithPublishPermissions(permissions, OnLogin);
	}

	private void OnLogin(ILoginResult result)
	{
		m_loginCancel		= result.Cancelled;
		m_loginSucceeded	= !result.Cancelled && string.IsNullOrEmpty(result.Error);
		m_loginFinish		= true;
	}

	public bool FBMLoginFinishCheck()
	{
		return m_loginFinish;
	}

	/// <summary>
	/// True when the login finished without an error.
	/// </summary>
	public bool FBMLoginErrorCheck()
	{
		return m_loginFinish && m_loginSucceeded;
	}

	public bool FBMLoginCancelCheck()
	{
		return m_loginCancel;
	}

	public bool FBMLoginCheck()
	{
		return FB.IsInitialized && FB.IsLoggedIn;
	}

	public void FBMLogout()
	{
		FB.LogOut();
	}

	/// <summary>
	/// Shares a link with a picture, a title and a text.
	/// </summary>
	public void FBMShareLink(string url, string photoUrl, string title, string description)
	{
		m_shareFinish	= false;
		m_shareResult	= SHARE_RESULT_INVALID;

		FB.ShareLink(ToUri(url), title, description, ToUri(photoUrl), (IShareResult result) =>
		{
			bool succeeded	= !result.Cancelled && string.IsNullOrEmpty(result.Error);
			m_shareResult	= succeeded ? SHARE_RESULT_SUCCESS : SHARE_RESULT_ERROR;
			m_shareFinish	= true;
		});
	}

	public bool FBMShareLinkFinishCheck()
	{
		return m_shareFinish;
	}

	/// <summary>
	/// 1 when the share succeeded, 0 when it failed or was cancelled, -1 while there is no result.
	/// </summary>
	public int FBMShareLinkErrorCheck()
	{
		return m_shareResult;
	}

	/// <summary>
	/// Fetches the app link into AppLinkURL; a failed request leaves it as it was.
	/// </summary>
	public void FBMGetAppLink()
	{
		FB.GetAppLink((IAppLinkResult result) =>
		{
			if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.Url))
			{
				AppLinkURL = result.Url;
			}
		});
	}

	// 空の URL は渡さない
	private static Uri ToUri(string url)
	{
		if (string.IsNullOrEmpty(url))
		{
			return null;
		}
		return new Uri(url);
	}
}
