using UnityEngine;

public abstract class ZendeskManager<T> where T : ZendeskManager<T>, new()
{
    private static string DEFAULT_HELPCENTER_TAG = "HelpCenter";

    protected bool m_enableDebug = false;

    public static bool s_Initialized { get; set; }

    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new T();
            }
            return s_instance;
        }
    }

    protected abstract string getAppID();
    protected abstract string getHelpURL();
    protected abstract string getOAuthToken();

    protected ZendeskManager()
    {
    }

    public void Initialize()
    {
        __setDebuggable(m_enableDebug);
        __initialize(getHelpURL(), getAppID(), getOAuthToken());
    }

    /// <summary>
    /// ZENに認証を通す処理
    /// </summary>
    public void InitUser()
    {
        authenticate();
    }

    public void OpenHelpCenter()
    {
        if (!s_Initialized)
        {
            Initialize();
        }

        __openHelpCenter(string.Empty, getUserInfoBase(), getTag(new string[] { DEFAULT_HELPCENTER_TAG }));
    }

    public void OpenTicketWindow()
    {
        if (!s_Initialized)
        {
            Initialize();
        }

        __openTicketList();
    }

    public void OpenCreateTicketWindow(string title = "", string[] tags = null)
    {
        if (!s_Initialized)
        {
            Initialize();
        }

        __openTicketRequest(title, getUserInfoBase(), getTag(tags));
    }

    /// <summary>
    /// ユーザー情報を取得する
    /// </summary>
    /// <returns></returns>
    private string getUserInfoBase()
    {
        // デフォルトで取得するユーザー情報
        string ret = string.Empty;
        ret += getUserInfo();
        return ret;
    }

    private string[] getTag(string[] tags = null)
    {
        // タグ情報追加
        int tagCnt = 0;
        if (tags != null)
        {
            tagCnt = tags.Length;
        }

        string[] defTags = getDefaultTag();
        string[] resultsTags = new string[tagCnt + defTags.Length];
        for (int i = 0; i < resultsTags.Length; ++i)
        {
            if (i < tagCnt)
            {
                resultsTags[i] = tags[i];
            }
            else
            {
                resultsTags[i] = defTags[i - tagCnt];
            }
        }

        return resultsTags;
    }

    protected abstract void authenticate();

    protected abstract string[] getDefaultTag();
    protected abstract string getUserID();
    protected abstract string getUserName();
    protected abstract string getUserMailAddress();
    protected abstract string getUserInfo();

    #region ネイティブ連携用関数

    public static void __initialize(string url, string appId, string oauth)
    {
#if UNITY_ANDROID
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.miladex.unity.zendesk.ZendeskBridge"))
                {
                    using (AndroidJavaObject pluginObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance", activity))
                    {
                        pluginObject.Call("__initialize", url, appId, oauth);
                    }
                }
            }
        }
#endif
    }

    public static void __updateUserIdentity(string email, string userName, string userId)
    {
#if UNITY_ANDROID
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.miladex.unity.zendesk.ZendeskBridge"))
				{
					using (AndroidJavaObject pluginObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance", activity))
					{
						pluginObject.Call("__updateUserIdentity", email, userName, userId);
					}
				}
			}
		}
#endif
    }

    public static void __openTicketRequest(string subject, string addtional, string[] tags)
    {
#if UNITY_ANDROID
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.miladex.unity.zendesk.ZendeskBridge"))
                {
                    using (AndroidJavaObject pluginObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance", activity))
                    {
                        pluginObject.Call("__openTicketRequest", subject, addtional, tags);
                    }
                }
            }
        }
#endif
    }

    public static void __openTicketList()
    {
#if UNITY_ANDROID
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.miladex.unity.zendesk.ZendeskBridge"))
                {
                    using (AndroidJavaObject pluginObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance", activity))
                    {
                        pluginObject.Call("__openTicketList");
                    }
                }
            }
        }
#endif
    }

    public static void __openHelpCenter(string subject, string addtional, string[] tags)
    {
#if UNITY_ANDROID
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.miladex.unity.zendesk.ZendeskBridge"))
                {
                    using (AndroidJavaObject pluginObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance", activity))
                    {
                        pluginObject.Call("__openHelpCenter", subject, addtional, tags);
                    }
                }
            }
        }
#endif
    }

    public static void __setDebuggable(bool debbagable)
    {
#if UNITY_ANDROID
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("jp.co.miladex.unity.zendesk.ZendeskBridge"))
                {
                    using (AndroidJavaObject pluginObject = pluginClass.CallStatic<AndroidJavaObject>("getInstance", activity))
                    {
                        pluginObject.Call("__setDebuggable", debbagable);
                    }
                }
            }
        }
#endif
    }

    #endregion ネイティブ連携用関数
}
