/*
 * State machine for the player list scene. Awake registers it with SceneChanger and deactivates
 * it, and init sets state IN. The first IN update runs PlayerList.Init, hides the loading circle
 * and moves to WAIT. WAIT polls mNextScene each frame. SELL_CLUB_HOUSE opens the stockyard in sell
 * mode and any other value opens TOP; then OUT stops further changes.
 */
using UnityEngine;
using Chara;

public class PlayerListScene : SceneBaseInMenuCommon {

	public PlayerList ePlayerList;

	//ステート
	private enum State {
		IN, WAIT, OUT
	};
	private State m_state;

	public enum Next {
		INVALID = -1,
		DEFAULT,
		SELL_CLUB_HOUSE,
	}
	
	public void Awake() {
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.PLAYER_LIST, this);

		ActivateScene(false, false);

	}

	public void Start() {
		
	}

	void OnApplicationQuit() {
		Destroy(this);
	}

	protected override void init() {

		GameStateManager.GetInstance().SetLoadingCircle(true, true);

		base.init();

		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

		m_state = State.IN;
	}

	public void Update() {
		switch (m_state) {
		case State.IN: ProcIn(); break;
		case State.WAIT: ProcWait(); break;
		case State.OUT: break;
		}
	}

	/// <summary>
	/// IN
	/// </summary>
	private void ProcIn() {

			ePlayerList.Init();
			m_state = State.WAIT;

		// The circle is hidden right after Init starts its coroutine, which may still be waiting
		// for team setup.
		GameStateManager.GetInstance().SetLoadingCircle(false, true);
	}


	/// <summary>
	/// UPDATE
	/// </summary>
	private void ProcWait() {
		int nextId = ePlayerList.mNextScene;

		if (nextId != (int)Next.INVALID) {
			switch (nextId) {
			case (int)Next.SELL_CLUB_HOUSE	:
				// The stockyard type is set before the scene change is requested.
				StockyardDataManager.mType = StockyardDataManager.StockyardType.PLAYER_SELL;
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.STOCKYARD, false);
				break;
			default:
				SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
				break;
			}

			m_state = State.OUT;
		}

		//バックボタン
		BackButtonManager.Instance.BackButtonProc(gameObject);
	}

}
