/*
 * Scene controller for the sell list. Awake registers with SceneChanger and starts inactive, and
 * init shows the loading circle and a header-only menu. Update then runs a three-state loop. IN
 * initialises the PlayerSellList and the drag link once, and WAIT polls mNextScene every frame and
 * changes scene when it is not -1. After that the scene sits in OUT and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選手売却リストシーン
/// </summary>
public class PlayerSellListScene : SceneBaseInMenuCommon
{
	/// <summary>遷移先</summary>
	public enum Next
	{
		/// <summary>
		/// Same value PlayerSellList uses for staying on this screen.
		/// </summary>
		INVALID = -1,
		DEFAULT,				// Defaultに設定されているシーンへ
		
		SELL_CLUB_HOUSE,		// トレードへ
	}
	private enum State
	{
		IN = 0,
		WAIT,
		OUT,
	}
	
	public PlayerSellList ePlayerList;
	public DragBase eDragObj;
	
	private State m_state = State.IN;

	public void Awake()
	{
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PLAYER_SELL_LIST, this);
		ActivateScene(false, false);
	}
	
	public void Start()
	{
	}
	
	void OnApplicationQuit()
	{
		GameObject.Destroy(this);
	}

	protected override void init()
	{
		DialogManager.mInstance.DestroyDialog(DialogManager.CallType.ShopList);
		GameStateManager.GetInstance().SetLoadingCircle(true,true);
		
		base.init();
		//ヘッダーを表示、フッターは非表示
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
		
		// Returning to IN makes the next Update run ProcIn again.
		m_state = State.IN;
	}

	public void Update()
	{
		switch (m_state)
		{
		case State.IN:
			ProcIn();
			break;
		case State.WAIT:
			ProcWait();
			break;
		case State.OUT:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 所属状態
	/// </summary>
	private void ProcIn()
	{
		ePlayerList.Init();
		if(eDragObj)
		{
			eDragObj.InitLink();
		}
		m_state = State.WAIT;
		// Hides the loading circle turned on in init.
		GameStateManager.GetInstance().SetLoadingCircle(false,true);
	}

	/// <summary>
	/// 中間状態
	/// </summary>
	private void ProcWait()
	{
		int nextScene = ePlayerList.mNextScene;

		// Example: 1 sets the stockyard type to PLAYER_SELL and opens the stockyard. 0 or any
		// other value goes to the previous scene.
		if (nextScene != -1)
		{
			switch ((Next)nextScene)
			{
			case Next.SELL_CLUB_HOUSE:			// トレード画面
				StockyardDataManager.mType = StockyardDataManager.StockyardType.PLAYER_SELL;
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.STOCKYARD, false);
				break;
			case Next.DEFAULT:
			default:
				SceneChanger.Instance.GotoPrevScene();
				break;
			}
			// OUT stops the scene change from being requested again on later frames.
			m_state = State.OUT;
		}
		BackButtonManager.Instance.BackButtonProc(this.gameObject);
	}
}
