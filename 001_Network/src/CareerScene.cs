using UnityEngine;

/// <summary>
/// キャリア画面．The career's area, league and difficulty selection (its CareerAreaSelect) under the
/// menu: GAME › CAREER and the way back from a league lead here.
/// </summary>
public class CareerScene : SceneBaseInMenuCommon
{
	public CareerAreaSelect eCareerAreaSelect;

	void Awake()
	{
		// シーンマネージャーへの登録
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.CAREER, this);

		ActivateScene(false, false);
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	protected override void init()
	{
		base.init();
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
		eCareerAreaSelect.Init();
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	protected override void exit()
	{
		eCareerAreaSelect.Exit();
		base.exit();
	}
}
