using UnityEngine;

/// <summary>
/// ショップシーン．
/// The shop as a scene (SCOUT › Shop, a shop banner): registers itself with SceneChanger on Awake
/// and starts hidden. On init it opens its shop as the header's coin button does: on the coin tab
/// once the youth protection lets it (declined, on the item tab), or on the tab and item a banner
/// asked for (ItemShopDialog.Init reads them).
/// </summary>
public class ItemShopScene : SceneBaseInMenuCommon
{
	public ItemShopDialog eItemShopDialog;

	protected override void init()
	{
		base.init();

		// メインメニューの表示タイプを更新
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);

		ItemShopDialog.ShowYoungProtectIfNeed(delegate()
		{
			eItemShopDialog.Init();
		},
		delegate()
		{
			eItemShopDialog.Init(ItemShopDialog.DrawType.ITEM);
		});
	}

	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.ITEM_SHOP, this);
		// Starts hidden; init runs when the scene is activated.
		ActivateScene(false, false);
	}

	/// <summary>
	/// The shop lets the store go before the base teardown.
	/// </summary>
	protected override void terminate()
	{
		if (eItemShopDialog != null)
		{
			eItemShopDialog.ExitProc();
		}

		base.terminate();
	}
}
