using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 機種変更用パスワードの設定ウィンドウ．The password typed in is saved on the server, and the window closes once that is done.
/// </summary>
public class PassSetting : MonoBehaviour
{
	private static readonly string	PREFAB = "Common/SnsConnect/PassSetting";

	private static PassSetting	s_instance = null;

	public static PassSetting Instance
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
		s_instance = obj.GetComponent<PassSetting>();
	}

	void OnEnable()
	{
		BackButtonManager.Instance.AddList(gameObject);
	}

	/// <summary>
	/// On the title there is no club on this device to set a password for: the password choice
	/// moves a club here, and the title's transfer view takes its ID and password.
	/// </summary>
	void Start()
	{
		if (SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TITLE && GameStateManager.Instance.mTitleScene != null)
		{
			GameStateManager.Instance.mTitleScene.GetComponent<TitleScene>().devicePasswordChange();
			Destroy(gameObject);
		}
	}

	void OnDisable()
	{
		BackButtonManager.Instance.DeleteList(gameObject);
	}

	void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
	}

	public InputField	e_InputField;

	/// <summary>
	/// 決定：パスワードを保存する
	/// </summary>
	public void OnButtonClickOk()
	{
		if (string.IsNullOrEmpty(e_InputField.text))
		{
			return;
		}
		Sound.PlayDecideSE();
		new Network.MessageSaveUserPassword((Core.NetworkMessage message) => {
			if (message.IsSuccess)
			{
				Destroy(gameObject);
			}
			return message.IsSuccess;
		}, e_InputField.text).Send();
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
