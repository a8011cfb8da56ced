/*
 * Shows a window that logs the player in to Facebook. CreateInstance makes it from a prefab,
 * hidden, only when no instance exists; the caller activates it. While active it is registered
 * with the back button manager, whose back press closes it. OK starts one login; LateUpdate waits
 * for it to end, destroys the window on success and shows a failure dialog unless the login was
 * cancelled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 機種変更のSNS（Facebook）連携ウィンドウ．OK logs in to Facebook; the window closes once the login has finished.
/// </summary>
public class SNSNext : MonoBehaviour
{
	private static readonly string	PREFAB = "Common/SnsConnect/SnsNext";

	private static SNSNext	s_instance = null;

	public static SNSNext Instance
	{
		get
		{
			return s_instance;
		}
	}

	public static bool IsInstance
	{
		get
		{
			return s_instance != null;
		}
	}

	/// <summary>
	/// ウィンドウを作る（非表示）．The caller shows it.
	/// </summary>
	public static void CreateInstance()
	{
		if (s_instance != null)
		{
			return;
		}
		GameObject obj = Instantiate(Resources.Load(PREFAB)) as GameObject;
		obj.SetActive(false);
		s_instance = obj.GetComponent<SNSNext>();
	}

	void OnEnable()
	{
		BackButtonManager.Instance.AddList(gameObject);
	}

	void OnDisable()
	{
		BackButtonManager.Instance.DeleteList(gameObject);
	}

	void OnDestroy()
	{
		// Only the live instance clears the static reference.
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
	}

	private bool	m_isLogin = false;

	/// <summary>
	/// 決定：Facebook にログインする
	/// </summary>
	public void OnButtonClickOk()
	{
		if (m_isLogin)
		{
			return;
		}
		Sound.PlayDecideSE();
		SocialNetwork.Instance.FacebookLogin();
		// Blocks a second OK until LateUpdate sees the login finish.
		m_isLogin = true;
	}

	void LateUpdate()
	{
		if (m_isLogin && SocialNetwork.Instance.FacebookIsLoginFinish())
		{
			m_isLogin = false;
			if (SocialNetwork.Instance.FacebookIsLoginSucceeded())
			{
				Destroy(gameObject);
			}
			else if (!SocialNetwork.Instance.FacebookIsLoginCanceled())
			{
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_SNS_D_LOGINFAILED"), BaseDialog.ButtonType.Ok, null);
			}
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void OnButtonClickClose()
	{
		Sound.PlayCancelSE();
		Destroy(gameObject);
	}
}
