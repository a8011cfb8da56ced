/*
 * Drives the formation scene with a polled state machine: IN starts a coroutine that shows the
 * menu for the next state and fades in, PROC watches the menu's requested next state, and OUT
 * fades out and returns to IN. WAIT holds while a coroutine runs; each coroutine sets it before
 * its first yield, so only one starts per step. init and exit set the state back to IN with
 * INVALID, which inUpdate maps to FORMATION.
 */
using UnityEngine;
using System.Collections;
using FormationMenu;

public class FormationScene : SceneBaseInMenuCommon
{


	enum CHANGE_STATE
	{
		IN,		//---タブ切り替え更新(入).
		PROC,	//---タブ切り替え更新(処理中).
		OUT,	//---タブ切り替え更新(出).
		WAIT,	//---タブ切り替え更新(待機中).
	}
	private CHANGE_STATE m_changeState;

	private FormationMenu.Base.STATE			m_state;
	private FormationMenu.Base.STATE			m_nextState;
	private GameObject[]					m_menu;
	private FormationMenu.Base	m_current;

	public void Awake()
	{
		// One slot per menu state; only slot 0 is filled here, and an empty slot makes inUpdate
		// send the scene to TOP.
		m_menu			= new GameObject[(int)FormationMenu.Base.STATE.MAX];

		m_menu[0] = transform.Find("FormationMenu").gameObject;

		for (int i=0; i<(int)FormationMenu.Base.STATE.MAX; i++)
		{
			if (m_menu[i])
				this.m_menu[i].SetActive(false);
		}
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.FORMATION, this);
		ActivateScene(false, false);
	}

	public void Start()
	{
		m_state = Base.STATE.FORMATION;
		m_nextState = Base.STATE.FORMATION;
		m_changeState = CHANGE_STATE.IN;
	}

	protected override void init()
	{
		base.init();
		Sound.Play(Sound.BGM.ID_004, true);
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.FORMATION);
		m_changeState = CHANGE_STATE.IN;
		m_state = Base.STATE.INVALID;
	}

	protected override void exit()
	{

		if (m_current != null)
		{
			m_current.Exit();
			m_current.mTouchable = false;
			m_current.ResetNext();
		}

		if ((m_state > Base.STATE.INVALID) && (m_state < Base.STATE.MAX))
		{
			if (m_menu[(int)m_state])
				this.m_menu[(int)m_state].SetActive(false);
		}
		m_changeState = CHANGE_STATE.IN;
		m_state = Base.STATE.INVALID;
		RenderPlayer.mInstance.ResetTextureBackUp();
		NowLoadingImage.Instance.Disable(false);

		base.exit();
	}

	void OnApplicationQuit()
	{
		Destroy(this);
	}

	public void Update()
	{
		switch (m_changeState)
		{
			case CHANGE_STATE.IN:
			{
				StartCoroutine(inUpdate());
				break;
			}
			case CHANGE_STATE.PROC:
			{
				procUpdate();
				break;
			}
			case CHANGE_STATE.OUT:
			{
				StartCoroutine(outUpdate());
				break;
			}
			case CHANGE_STATE.WAIT:
			{
				break;
			}
		}

	}

	IEnumerator inUpdate()
	{
		m_changeState = CHANGE_STATE.WAIT;

		m_state = m_nextState;
		// INVALID and every state whose integer value is from 1 to 4 are shown as FORMATION.
		if ((m_state == Base.STATE.INVALID) || (((int)m_state >= 1) && ((int)m_state < 5))) {
			m_state = Base.STATE.FORMATION;
			m_nextState = Base.STATE.FORMATION;
		}

		if (!m_menu[(int)m_state])
			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.TOP, true);
		else {
			this.m_menu[(int)m_state].SetActive(true);
			m_current = this.m_menu[(int)m_state].GetComponent<Base>();
			m_current.Init();
			Fader fader = Fader.Instance;

			if (fader.IsFade() == false)
			{
				fader.FadeStart(Fader.Type.FADE_IN ,0.25f, false);
				while (fader.IsFade()) {
					yield return null;
				}
			}
				
			// Touch is enabled only after the fade-in ends.
			m_current.mTouchable = true;
			m_changeState = CHANGE_STATE.PROC;
		}
	}

	private void procUpdate ()
	{

		SceneChanger sc = SceneChanger.Instance;
		Base.STATE next = m_current.mNext;
		// The same state or INVALID means nothing was requested; the back button is then handled
		// instead.
		if ((next != m_state) && (next != Base.STATE.INVALID))
		{
			if (next == Base.STATE.END)
			{
				if( GameStateManager.mIsClubInformation )
				{
					sc.GotoPrevScene();
				}
				else
				{
					switch (GameStateManager.mGameMode)
					{
						case GameStateManager.GameMode.Top:
						case GameStateManager.GameMode.None:
						{
							sc.SceneChange(SceneChanger.SceneName.TOP, true);
							break;
						}
						default:
						{
							sc.GotoPrevScene();
							break;
						}
					}
				}
			}
			else if (next == Base.STATE.GAMEEND)
			{
				m_nextState = next;
			}
			else if (next == Base.STATE.GAMESTOPEND)
			{
				sc.SceneChange(SceneChanger.SceneName.TOP, true);
			}
			else if (next == Base.STATE.GIVEUPEND)
			{
				sc.SceneChange(FormationEditMenu.mSuspendNextScene, true);
			}
			else if ((int)next <= 5)
			{
				// Other states with values up to 5 (END, GAMEEND, GAMESTOPEND and GIVEUPEND were
				// already checked) open the stockyard in formation-edit mode.
				StockyardDataManager.mType = StockyardDataManager.StockyardType.FORMATION_EDIT;
				sc.SceneChange(SceneChanger.SceneName.STOCKYARD, false);
			}
			else
			{
				m_nextState = next;
			}
			// Each handled request moves to OUT and clears the menu's request, so it is handled
			// once.
			m_changeState = CHANGE_STATE.OUT;
			m_current.mTouchable = false;
			m_current.ResetNext();
			return;
		}
		BackButtonManager.Instance.BackButtonProc(gameObject);
	}

	IEnumerator outUpdate()
	{
		m_changeState = CHANGE_STATE.WAIT;

		// GAMEEND skips the fade and leaves the state at WAIT.
		if (m_nextState != Base.STATE.GAMEEND) {
			Fader fader = Fader.Instance;
			if (fader.IsFade() == false) {
				fader.FadeStart(Fader.Type.FADE_OUT ,0.25f, false);
				while (fader.IsFade()) {
					yield return null;
				}

				this.m_menu[(int)m_state].SetActive(false);
				m_changeState = CHANGE_STATE.IN;
			}
		}
	}

}
