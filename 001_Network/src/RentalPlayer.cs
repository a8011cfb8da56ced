using UnityEngine;

/// <summary>
/// 選手を借りる（レンタル選手設定）シーン．
/// Loaded beside the cup menus and shown over them: the caller loads it, waits for IsLoaded,
/// activates it and opens one of its windows with Init; closing deactivates the scene, which the
/// caller takes as the end.
/// </summary>
public class RentalPlayer : SceneBase
{
	public enum WINDOW
	{
		HELPER,		// カップのヘルパー設定
		FRIEND,		// フレンドから借りる
		GUILD,		// ユニオンのヘルパー設定
	}

	// ウィンドウ（WINDOW順）
	public GameObject[]		eWindow;

	/// <summary>
	/// Set while one panel has a window open over the scene, so a second one does not open.
	/// </summary>
	public bool				mExclusion { get; set; }

	private WINDOW			m_window;

	public static bool IsActive()
	{
		return SceneChanger.Instance.IsActive(SceneChanger.SceneName.RENTAL_PLAYER);
	}

	public static RentalPlayer GetScene()
	{
		GameObject obj = SceneChanger.Instance.GetScene(SceneChanger.SceneName.RENTAL_PLAYER);
		if (obj == null)
		{
			return null;
		}
		return obj.GetComponent<RentalPlayer>();
	}

	public static void SceneLoad()
	{
		SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.RENTAL_PLAYER);
	}

	public static bool IsLoaded()
	{
		return SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.RENTAL_PLAYER);
	}

	public static void SceneSetActive(bool active)
	{
		GetScene().ActivateScene(active, true);
	}

	/// <summary>
	/// Callback of the scene's message dialogs: the dialog ends the rental scene.
	/// </summary>
	public static void CallBackDialogCommon(Dialog dialog, int result)
	{
		if (IsActive())
		{
			SceneSetActive(false);
		}
	}

	void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.RENTAL_PLAYER, this);
		ActivateScene(false, false);
	}

	protected override void init()
	{
		base.init();
		BackButtonManager.Instance.AddList(gameObject);
	}

	protected override void exit()
	{
		base.exit();
		mExclusion = false;
		// The windows close with the scene, so the next Init alone starts its window's request.
		for (int i = 0; i < eWindow.Length; i++)
		{
			eWindow[i].SetActive(false);
		}
		BackButtonManager.Instance.DeleteList(gameObject);
	}

	void Update()
	{
		if (mExclusion == false)
		{
			BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
		}
	}

	/// <summary>
	/// Opens one window; is_set_return makes the header's back button close the scene.
	/// </summary>
	public void Init(WINDOW window, bool is_set_return)
	{
		m_window = window;
		mExclusion = false;
		for (int i = 0; i < eWindow.Length; i++)
		{
			eWindow[i].SetActive(i == (int)m_window);
		}
		if (is_set_return)
		{
			MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickClose);
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void OnButtonClickClose()
	{
		if (mExclusion)
		{
			return;
		}
		Sound.PlayCancelSE();
		SceneSetActive(false);
	}
}
