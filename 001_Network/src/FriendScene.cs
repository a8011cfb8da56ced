/*
 * Scene wrapper for the friend list: on Awake it registers itself with SceneChanger and starts
 * hidden. On init it sets the menu type, plays the BGM and opens CanvasFriend in FRIENDS mode,
 * unless the scene was entered from club information.
 */
using UnityEngine;

// フレンドリスト画面のシーンクラス
public class FriendScene : SceneBaseInMenuCommon
{
	public FriendList.CanvasFriend e_CanvasFriend;

	void Awake()
	{
		// シーン管理者に登録
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.FRIEND, this );

		// シーンをOFF
		ActivateScene( false, false );
	}

	/// <summary>
	/// Runs every frame so the back key is handled while the scene is active.
	/// </summary>
	void Update()
	{
		//Androidの物理キーバックボタン対応
		BackButtonManager.Instance.BackButtonProc( gameObject );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void init()
	{
		base.init();

		// メニューの表示設定
		MenuCommon.Instance.ChangeMenuType( MenuCommon.MENU_TYPE.OTHER_NOFOOTER );

		// BGM（フレンドシーンのBGMは000）
		Sound.Play( Sound.BGM.ID_000, true );

		// クラブコンテンツから表示した時は
		// CanvasFriend.Init()を実行せず真っ暗になるのを回避
		if( ! GameStateManager.mIsClubInformation )
		{
			// フレンド一覧キャンバスを開く
			e_CanvasFriend.Init( FriendList.CanvasFriend.Mode.FRIENDS, null );
		}
	}

	/// <summary>
	/// 終了
	/// </summary>
	protected override void exit()
	{
		// Uses the same flag as init, so the emblem cache is cleared and the canvas uninitialised
		// only when init opened it.
		if( ! GameStateManager.mIsClubInformation )
		{
			FriendList.FriendImageWindow.ClearImageCache();
			e_CanvasFriend.Uninit();
		}

		base.exit();
	}

}
