/*
 * Menu scene base that, on init, registers with the back-button list and starts the shared menu.
 * It completes the menu start after activation and undoes both on exit.
 */
using UnityEngine;
using Http;

public class SceneBaseInMenuCommon : SceneBase {

	#region サブクラスでオーバーライド前提
	override protected void init()
	{
		base.init();

		BackButtonManager.Instance.AddList(gameObject, false);

		// 各シーンにあるメニューボタンを操作できるようにする
		MenuCommon.Instance.StartMenu();
	}

	override protected void afterInit()
	{
		base.afterInit();

		// 各シーンにあるメニューボタンを操作できるようにする
		MenuCommon.Instance.StartMenuAfterInit();
	}

	override protected void exit()
	{
		base.exit();

		BackButtonManager.Instance.DeleteList(gameObject);

		// 各シーンにあるメニューボタンを操作できないようにする
		MenuCommon.Instance.ExitMenu();
	}
	#endregion
}
