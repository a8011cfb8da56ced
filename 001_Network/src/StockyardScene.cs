/*
 * Runs the stockyard scene: Awake registers it with SceneChanger, and Update drives a three-state
 * machine. init picks the menu type from StockyardDataManager.mType and then releases the data
 * manager. ProcIn runs once and reads mType again to choose sell mode, so mType must still hold
 * the launch type after that release. WAIT then polls eStockyard.mNextScene every frame, and OUT
 * ignores everything once a scene change has started.
 */
using UnityEngine;

public class StockyardScene : SceneBaseInMenuCommon
{
	public Stockyard eStockyard;
	public DragBase eDragObj;
	public DragBase eDragSellObj;

	private State m_state;

	public void Awake()
	{
		//シーンオブジェクト登録
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.STOCKYARD, this);

		ActivateScene(false, false);
	}
	
	public void Start()
	{}

	protected override void init()
	{
		base.init();
		
		// FORMATION_EDIT gets the formation menu; DEFAULT, PLAYER_SELL and any other value get
		// OTHER_NOFOOTER.
		switch( StockyardDataManager.mType )
		{
			case StockyardDataManager.StockyardType.FORMATION_EDIT:
				MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.FORMATION);
				break;
				
			case StockyardDataManager.StockyardType.DEFAULT:
			case StockyardDataManager.StockyardType.PLAYER_SELL:
			default:
				MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
				break;
		}
		
		//データマネージャ後片付け
		if(null != StockyardDataManager.mInstance)
		{	StockyardDataManager.Release();	}
		
		//フェード解除
		m_state = State.IN;
	}
	
	protected override void exit()
	{
		// eStockyard.exit runs before the data manager is released and before base.exit.
		eStockyard.exit();
		
		//データマネージャー後片付け
		if(null != StockyardDataManager.mInstance)
		{	StockyardDataManager.Release();	}
		
		//描画用のレンダーテクスチャバックアップをリセット
		if(RenderPlayer.IsExistInstance) {
			RenderPlayer.mInstance.ResetTextureBackUp();
		}
		
		base.exit();
	}
	
	void OnApplicationQuit()
	{
		//クラスター構成上、ここからDestroyできないかもしれないのでシーンで直接書く
		Destroy(this);
	}
	
	public void Update()
	{
		switch( m_state )
		{
			case State.IN:
				ProcIn();
				break;
			case State.WAIT:
				ProcWait();
				break;
			case State.OUT:
				//特にやることはない
				break;
		}
	}
	
	private void ProcIn()
	{
		//起動パラメータから構成読み出し
		bool isModeSell = StockyardDataManager.mType == StockyardDataManager.StockyardType.PLAYER_SELL;

		//初期化する
		eStockyard.Init(isModeSell);
		// Only the drag object that matches the mode is linked; a null reference is skipped.
		if(isModeSell)
		{
			if(null != eDragSellObj)
			{	eDragSellObj.InitLink();	}
		}
		else
		{
			if(null != eDragObj)
			{	eDragObj.InitLink();	}
		}
		
		//次のプロセスへ
		m_state = State.WAIT;
	}
	
	/// <summary>
	/// Called only in WAIT. The back button is processed on every WAIT frame, including the frame
	/// in which a transition starts.
	/// </summary>
	private void ProcWait()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;
		StockyardDefine.NextScene nextScene = eStockyard.mNextScene;
		
		//シーン切り替え
		if(nextScene != StockyardDefine.NextScene.Invalid)
		{
			// Any value other than Invalid issues a scene change and then moves the state to OUT,
			// so each transition is requested only once.
			switch( nextScene )
			{
				case StockyardDefine.NextScene.End:
				default:
					// End and unknown values go back to the previous scene when mIsClubInformation
					// is set; otherwise None and Top go to TOP, and other game modes go back.
					if(GameStateManager.mIsClubInformation)
					{
						//クラブ輸入から遷移していたらそこに戻る
						sceneChanger.GotoPrevScene();
					}
					else
					{
						//それ以外はゲームの遷移モードを見てよりよい場所へ
						switch(GameStateManager.mGameMode)
						{
							case GameStateManager.GameMode.None:
							case GameStateManager.GameMode.Top:
								sceneChanger.SceneChange(SceneChanger.SceneName.TOP, true);
								break;
							default:
								sceneChanger.GotoPrevScene();
								break;
						}
					}
					break;
				case StockyardDefine.NextScene.Formation:
					sceneChanger.SceneChange(SceneChanger.SceneName.FORMATION, false);
					break;
				// FormationReserve opens the same FORMATION scene as Formation.
				case StockyardDefine.NextScene.FormationReserve:
					sceneChanger.SceneChange(SceneChanger.SceneName.FORMATION, false);
					break;
				case StockyardDefine.NextScene.PlayerListSell:
					sceneChanger.SceneChange(SceneChanger.SceneName.PLAYER_SELL_LIST, false);
					break;
			}
			
			//シーン切り替え始まったら終わるまでなにしても無視する
			m_state = State.OUT;
		}
		
		//戻るボタン行動処理
		BackButtonManager.Instance.BackButtonProc(this.gameObject);
	}
	
	/// <summary>
	/// IN runs for a single frame and WAIT repeats until a transition starts; nothing in this class
	/// leaves OUT.
	/// </summary>
	private enum State
	{
		IN,
		WAIT,
		OUT
	}
}
