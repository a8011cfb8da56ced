/*
 * Confirms the sale of the players gathered by SellListManager. Init copies the player list, shows
 * the players through ePanelManager, builds one SellItem per player and displays the money and
 * medal totals after the sale. OnClickSellBtn asks for extra confirmation when the medal or money
 * total would pass its limit, then SendMessage posts the sale. On success or on cancel, the result
 * callback runs, the panel list resets and the window leaves the back-button list. The touch
 * filter is raised each time the window is enabled and lowered by the owner's callback.
 */
using Network;
using Network.ProductApi.Request;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SellCheckWindow : MonoBehaviour
{
	#region Field

	/// <summary>
	/// Raised in OnEnable to block repeated taps; SellListManager lowers it after the window
	/// closes.
	/// </summary>
	public GameObject							eTouchFilter		= null;		//吹っ飛ばし防止のボタン
	public Text									eInfomationText		= null;

	public Text									eMoneyLabel			= null;
	public Text									eMoneyCount			= null;
	public Text									eMedalLabel			= null;
	public Text									eMedalCount			= null;
	public PlayerPanelManager					ePanelManager		= null;		//選手生情パネルのマネージャー

	//選手売却開始時に指定
	public Network.MessageSellItem.ItemType		eItemType;

	/// <summary>
	/// Receives true after a successful sale and false on cancel.
	/// </summary>
	private SellListManager.SellResultCallback	m_callback			= null;	//コールバック
	/// <summary>
	/// One SellItem per player in m_sellPlayers, in the same order; this list is what
	/// MessageSellItem is given.
	/// </summary>
	private List<SellItem>						m_sellList			= new List<SellItem>();
	private List<Player>						m_sellPlayers		= new List<Player>();
	private long								m_after_money		= 0L;		//売却した後の通帳の合計金額
	private long								m_after_medal		= 0L;		//売却した後のメダルの枚数
	#endregion

	#region プロパティ
	public int PlayerCount{
		get{ return m_sellPlayers.Count;}
	}

	/// <summary>
	/// Setting either total also refreshes its label, so Reset and Init update the display as they
	/// assign.
	/// </summary>
	public long AfterMoney
	{
		get
		{
			return m_after_money;
		}

		set
		{
			m_after_money 	= value;
			if(eMoneyCount != null){
				eMoneyCount.text = string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_STATUS_01_NUM"),m_after_money.ToString());
			}
		}
	}

	public long AfterMedal
	{
		get
		{
			return m_after_medal;
		}

		set
		{
			m_after_medal 	= value;
			if(eMedalCount != null){
				eMedalCount.text = string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_STATUS_01_MEDAL_NUM"),m_after_medal.ToString());
			}
		}
	}

	#endregion
	
	#region MonoBehaviour functions
	protected virtual void OnDestroy()
	{
		eTouchFilter				= null;		
		eInfomationText				= null;
		eMoneyLabel					= null;
		eMoneyCount					= null;
		eMedalLabel					= null;
		eMedalCount					= null;
		ePanelManager				= null;
		m_callback					= null;	
		m_sellList					= null;
		m_sellPlayers				= null;
	}
	#endregion

    void OnEnable()
    {
		//2重タップ防止の為
		SetTouchFilter(true);
    }
	
	void Start()
	{
		//情報表記
		if(eInfomationText != null)
		{
			eInfomationText.text 	= TextDataManager.Change("MSG_PLAYERRELEASE_D_RELEASE_01");
		}

		if(eMoneyLabel != null){
			eMoneyLabel.text = TextDataManager.Change("MSG_PLAYERLIST_T_STATUS_01");
		}

		if(eMedalLabel != null){
			eMedalLabel.text = TextDataManager.Change("MSG_PLAYERLIST_T_STATUS_01_MEDAL");
		}
	}

	void Update()
	{
		//androidのBackキー用
		if (DialogManager.mInstance.IsExistDialogAll == false)
		{
			// Back-key handling, routed to OnClickCancelBtn, is requested each frame only while no
			// dialog is open.
			BackButtonManager.Instance.BackButtonProc(this.gameObject, new BackButtonManager.Callback(OnClickCancelBtn));
		}
	}

	public void Reset()
	{
		//売却した後の金額
		AfterMoney				= 0;
		AfterMedal				= 0;

		//売却するリスト
		m_sellPlayers.Clear();
		m_sellList.Clear();
	}
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="_list"></param>
	/// <param name="_money"></param>
	/// <param name="_medal"></param>
	/// <param name="_callback"></param>
	public void Init(List<Player> _list, long _money, long _medal, SellListManager.SellResultCallback _callback)
	{
		//リセット
		Reset();

		//コールバック
		m_callback				= _callback;
		
		//売却した後の金額
		AfterMoney				= _money;
		AfterMedal				= _medal;
		
		//売却するリスト
		m_sellPlayers 			= new List<Player>(_list);

		// m_sellPlayers is a new copy of _list, so later changes to the caller's list do not reach
		// this window. Each SellItem gets this same type id, the player's mID and 1.
		int itemTypeId 	= 2;

		foreach (var player in m_sellPlayers)
		{
			ePanelManager.SetPlayer(player);
			//売却時必要ないろんなデータ1
			SellItem item	= new SellItem(itemTypeId, player.mID, 1);
			m_sellList.Add(item);
		}

		//androidのBack用
		BackButtonManager.Instance.AddList(this.gameObject, false);
	}

	/// <summary>
	/// 売るボタンを押した時
	/// </summary>
	public void OnClickSellBtn()
	{	
		Sound.PlayDecideSE();

		// The medal limit is checked first. If it would be exceeded and the answer is 1, the money
		// limit is checked next, so up to two dialogs can appear before the sale is sent.
		if(GameStateManager.IsOverMedal(AfterMedal) == true)
		{
			string str = TextDataManager.Change("MSG_COMMON_D_LIMITOVER02");
			DialogManager.mInstance.CallAppliDialogBase(str, BaseDialog.ButtonType.YesNoClose, (_dialog,_result)=>
			{
				//売却の実行
				if (_result == 1)
				{
					//所持金の上限確認
					if (GameStateManager.IsOverMoney(AfterMoney) == true)
					{
						//メッセージだし
						str = TextDataManager.Change("MSG_COMMON_D_LIMITOVER03");
						DialogManager.mInstance.CallAppliDialogBase(str, BaseDialog.ButtonType.YesNoClose, (_dialog2, _result2) =>
						{
							if (_result2 == 1)
							{
								SendMessage();
							}
							else
							{
								OnClickCancelBtn();
							}
						}, true);

						// Returns so that the sale is sent only from the second dialog's answer.
						return;
					}

					// Medal warning accepted and money within its limit.
					SendMessage();
				}
				else
				{
					OnClickCancelBtn();
				}
			}, true);
			return;
		}

		//所持金の上限確認
		if (GameStateManager.IsOverMoney(AfterMoney) == true)
		{
			//メッセージだし
			string str = TextDataManager.Change("MSG_COMMON_D_LIMITOVER03");
			DialogManager.mInstance.CallAppliDialogBase(str, BaseDialog.ButtonType.YesNoClose, (_dialog, _result) =>
			{
				//売却の実行
				if (_result == 1)
				{
					SendMessage();
				}
				else
				{
					OnClickCancelBtn();
				}
			}, true);

			return;
		}

		//売却のメッセージを送る
		SendMessage();
	}

	/// <summary>
	/// 売却メッセージを送る関数
	/// </summary>
    void SendMessage()
    {
		new Network.MessageSellItem((Core.NetworkMessage message) =>
        {
            // ON is both passed to the result callback and returned from the handler.
            bool ON = message.IsSuccess;

			if (message.IsSuccess)
			{
				Network.MessageSellItem serverData = message as Network.MessageSellItem;
				// Only deck-member sales refresh owned footballers and teams from the response;
				// ToDictionary keys them by id and throws if an id repeats.
				if (eItemType == Network.MessageSellItem.ItemType.DECK_MEMBER)
				{
					Dictionary<long, OwnedFootballerData> footballerList = serverData.mUserFootballers.ToDictionary(ownedFootballerData => ownedFootballerData.id);
					GameStateManager.mOwnedFootballerData.UpdateData(footballerList);
					GameStateManager.UpdateTeamData(serverData.mUserTeams);
				}

				//売却成功確認
				if (m_callback != null)
				{
					m_callback(ON);
				}

				//人数確認の初期化
				ePanelManager.ResetList();

				BackButtonManager.Instance.DeleteList(this.gameObject);
			}
			else
			{
				// On failure none of the success steps run: no callback, no list reset, and the
				// window stays open and registered for the back key. The listed status codes lead
				// to no further action here.
				switch (message.Status)
				{
					case StatusCode.USER_FOOTBALLER_NOT_FOUND:
					case StatusCode.ITEM_CANNOT_SELL:
					case StatusCode.ITEM_CANNOT_SELL_ON_TRADE:
					case StatusCode.ITEM_CANNOT_SELL_ON_DECK:
					case StatusCode.ITEM_CANNOT_SELL_ON_ABROAD:
					case StatusCode.USER_ITEM_NOT_FOUND:
						break;
				}
			}

            return ON;
        },
		m_sellList).Send();
    }

	/// <summary>
	/// キャンセルを押した時
	/// </summary>
	public void OnClickCancelBtn()
	{
		Sound.PlayCancelSE();

		//売却失敗のコールバック
		if (m_callback != null)
		{
			// Cancel reports false; SellListManager's callback then hides the window.
			m_callback(false);
		}

		//人数確認の初期化
		ePanelManager.ResetList();

		BackButtonManager.Instance.DeleteList(this.gameObject);
	}

    /// <summary>
    /// タッチフィルターセット
    /// </summary>
    /// <param name="active"></param>
    public void SetTouchFilter(bool active)
    {
        if (eTouchFilter != null)
        {
            eTouchFilter.SetActive(active);
        }
    }
}
