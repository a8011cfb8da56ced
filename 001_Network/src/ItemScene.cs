/*
 * Menu scene that hosts the item list. Awake registers it with SceneChanger under ITEM and
 * deactivates it. init switches the main menu to the OTHER type and initialises the embedded list
 * with no category. terminate calls Exit on the list before the base teardown.
 */
using UnityEngine;

public class ItemScene : SceneBaseInMenuCommon
{
	// ===============================================================
	// Inspecter Parameters
	// ===============================================================
	public ItemBaseScene eItemBaseScene;


	// ===============================================================
	// Monobehaviour virtual func
	// ===============================================================
	protected override void init ()
	{
		base.init();

		// メインメニューの表示タイプを更新
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);

		// 初期化
		this.eItemBaseScene.Init( ItemCategoryId.NONE );
	}

	private void Awake ()
	{
		// 親クラスで初期化したいので、SceneChangerに登録・非アクティブへ変更
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.ITEM, this);
		this.ActivateScene(false, false);
	}
	
	// Use this for initialization
	void Start () 
	{
		// 親クラスより先に初期化したいので、SceneChangerから初期化
	}

	// Update is called once per frame
	void Update () 
	{

	}

	// ===============================================================
	// Function

	protected override void terminate ()
	{
		if( this.eItemBaseScene != null )
		{
			this.eItemBaseScene.Exit();
		}

		base.terminate();
	}
}
