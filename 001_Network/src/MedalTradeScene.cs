using UnityEngine;

/// <summary>
/// メダル交換シーン．
/// The medal trade as a scene (SCOUT › Medal): registers itself with SceneChanger on Awake and
/// starts hidden; on init it opens the medal trade list it holds.
/// </summary>
public class MedalTradeScene : SceneBaseInMenuCommon
{
	public MedalTradeDialog eMedalTradeDialog;

	protected override void init()
	{
		base.init();

		// メインメニューの表示タイプを更新
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);

		eMedalTradeDialog.Init();
	}

	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.MEDAL_TRADE, this);
		// Starts hidden; init runs when the scene is activated.
		ActivateScene(false, false);
	}

	protected override void terminate()
	{
		if (eMedalTradeDialog != null)
		{
			eMedalTradeDialog.ExitProc();
		}

		base.terminate();
	}
}
