/*
 * Runs the friendly-match menu scene. On Awake it registers itself with SceneChanger and starts
 * inactive. Each frame it forwards back-button handling. On init it sets a footerless menu and
 * BGM, then starts CanvasFriend in friendly-match mode unless club information is shown.
 */
using UnityEngine;

public class FriendlyMatchScene : SceneBaseInMenuCommon
{
	public FriendList.CanvasFriend e_CanvasFriend = null;

	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.FRIENDLY_MATCH, this);
		ActivateScene(false, false);
	}


	private void Update()
	{
		// 戻るボタンを使用した際のイベント処理
		BackButtonManager.Instance.BackButtonProc(gameObject);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void init()
	{
		base.init();
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

		Sound.Play(Sound.BGM.ID_000, true);

		if (GameStateManager.mIsClubInformation == false)
		{
			e_CanvasFriend.Init(FriendList.CanvasFriend.Mode.FRIENDLY_MATCH, null);
		}

	}

	/// <summary>
	/// 終了
	/// </summary>
	protected override void exit()
	{
		// This uses the same guard as init, so the image cache clear and Uninit pair with the Init
		// run under that flag.
		if (GameStateManager.mIsClubInformation == false)
		{
			// 画像キャッシュの解放
			FriendList.FriendImageWindow.ClearImageCache();

			e_CanvasFriend.Uninit();
		}

		base.exit();

	}
}
