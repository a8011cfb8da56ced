/*
 * Controls the trade scene. Awake registers the scene with SceneChanger and starts it inactive.
 * init decides whether a GetTrade request is needed, and waitInit holds the scene until the
 * response callback sets m_isGetTradeEnded. Update sends the request once by passing through
 * GET_TRADE_START. The response either opens the trade canvas, when a trade exists, or opens the
 * friend list in trade mode. When mIsClubInformation is set, no request is sent and exit skips the
 * teardown.
 */
using UnityEngine;
using UnityEngine.UI;
using DataBase;
using Network;

public class TradeScene : SceneBaseInMenuCommon {

	public FriendList.CanvasFriend e_CanvasFriend = null;
	public CanvasTrade e_CanvasTrade = null;

	private enum State {
		NONE = 0,
		GET_TRADE_START = 1,
		NUM = 2
	}
	private State m_state = State.NONE;
	private bool m_isGetTradeEnded = false;

	private void Awake()
	{
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.TRADE, this );
			
		ActivateScene(false, false);
	}

	private void Update()
	{
		switch (m_state) {
			case State.GET_TRADE_START :
				stateGetTradeStart();
				break;
		}

		BackButtonManager.Instance.BackButtonProc(this.gameObject);
	}

	/// <summary>
	/// The flag starts true so that waitInit passes at once in the club-information case. Otherwise
	/// it goes false and both canvases stay hidden until the response arrives. MaxFootballer data
	/// is loaded only when its manager is empty.
	/// </summary>
	protected override void init() {
		base.init();

		MenuCommon.Instance.ChangeMenuType( MenuCommon.MENU_TYPE.OTHER_NOFOOTER );
			
		// BGM再生
		Sound.Play(Sound.BGM.ID_000, true);
		m_isGetTradeEnded = true;

		if ( !GameStateManager.mIsClubInformation )
		{
			if ( MaxFootballerDataManager.Count == 0 ) {
				MaxFootballerDataManager.Instance.Load( -1 );
			}

			e_CanvasFriend.gameObject.SetActive( false );
			e_CanvasTrade.SetActive( false );
			m_state = State.GET_TRADE_START;
			m_isGetTradeEnded = false;
		}
	}

	protected override bool waitInit() {
		return m_isGetTradeEnded;
	}
	
	protected override void exit() {
		if ( !GameStateManager.mIsClubInformation )
		{
			FriendList.FriendImageWindow.ClearImageCache();
			e_CanvasFriend.Uninit();
			e_CanvasTrade.Close();
		
			if ( MaxFootballerDataManager.IsExistInstance )
			{
				MaxFootballerDataManager.Instance.Reset();
			}
		}

		base.exit();
	}

	//-------------------------------------------
	// state methods
	//-------------------------------------------
	private void stateGetTradeStart() {
		new MessageGetTrade( callbackMessageGetTrade ).Send();
		m_state = State.NONE;
	}

	//-------------------------------------------
	// message callbacks
	//-------------------------------------------
	private bool callbackMessageGetTrade( Core.NetworkMessage message ) {
		MessageGetTrade msg = (MessageGetTrade)message;
		bool res = true;
		if (msg.IsSuccess)
		{
			GameStateManager.OwnedFootballerDataReSetup(msg.mUserFootballers);

			if ( msg.mTrade != null )
			{
				// The trade canvas gets the summed item count, not the number of stacks.
				int item_num = TradeUtil.CalcItemTotalNum( msg.mUserItemStacks );
				e_CanvasTrade.Open( item_num, msg.mTradeNotify, msg.mTrade );
			} else
			{
				e_CanvasFriend.Init( FriendList.CanvasFriend.Mode.TRADE, msg.mTradeNotify );
				e_CanvasFriend.SetFriendList( msg.mFriends );
				e_CanvasFriend.SetCanvasTrade( e_CanvasTrade );
			}
		}
		else
		{
			res = false;
		}

		m_isGetTradeEnded = true;

		return res;
	}
}
