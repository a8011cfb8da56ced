using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// アプリ共通のパラメータ
/// </summary>
public static class CommonParam
{
	/// <summary>
	/// Asset resolution saved in SaveData.m_Resolution. AssetBundleLoader reads 0 as the high
	/// folder, so HIGH_SPEC must stay 0.
	/// </summary>
	public enum RESOLUTION
	{
		HIGH_SPEC = 0,		// 高解像度
		NORMAL_SPEC = 1,	// 通常解像度
	}

	// 画面のデザインサイズ（縦画面）
	public static readonly float	GAME_SCREEN_WIDTH = 640f;
	public static readonly float	GAME_SCREEN_HEIGHT = 1136f;

	// フレームレートの初期値
	public static readonly int		DEFAULT_FRAME_RATE = 30;

	/// <summary>
	/// Taken when the class is first used. In a normal run that is AppRootScene.Awake (through the
	/// frame-rate table), while the first scene is still APP_ROOT.
	/// </summary>
	private static readonly bool	s_isAppRootStart = ( SceneManager.GetActiveScene().buildIndex == (int)SceneChanger.SceneName.APP_ROOT );

	/// <summary>
	/// アプリのルートから起動したか（シーン単体起動ではないか）
	/// </summary>
	public static bool IsAppRootStart()
	{
		return s_isAppRootStart;
	}
}
