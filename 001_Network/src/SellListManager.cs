/*
 * Holds the players chosen for sale and keeps the sell screen in step with them. AddPanelInfo and
 * DeletePanelInfo change the list, then lock or unlock the sell button. They also let the
 * SellBoxPanel recheck its 10-player cap and recompute the money and medal totals through
 * CalculateSell. OnClickSellBtn opens the SellCheckWindow with the current list and totals. When
 * that window reports back, it hides the window, lowers its touch filter and passes the result on.
 */
using Network.ProductApi.Data;
using Network.ProductApi.Request;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SellListManager : MonoBehaviour
{
	/// <summary>
	/// Receives true after a completed sale and false when the check window is cancelled.
	/// </summary>
	public delegate void SellResultCallback(bool result);

	#region Field

	public Text				eMoneyCount				= null;
	public Text				eMedalCount				= null;		//メダル枚数表示label
	public SellCheckWindow	eCheckWindow			= null;
	public SellBoxPanel		eIconPanel				= null;
	public Button			eSellBtn				= null;

	/// <summary>
	/// Taken from eSellBtn in Awake; locked while the list is empty.
	/// </summary>
	private LockButton		m_lockBtn				= null;

	/// <summary>
	/// When set, sale data is looked up in StockyardDataManager instead of the owned footballer
	/// data.
	/// </summary>
	public Stockyard		eStockyard				= null;

	/// <summary>
	/// Entries are matched by mNumberInTheClub in removal, lookup and price calculation.
	/// </summary>
	private List<Player>	m_sellPlayers			= new List<Player>();
	private long			m_after_money			= 0;		//売却した後の通帳の合計金額
	private long			m_after_medal			= 0;		//売却した後のメダルの枚数

	#endregion

	#region プロパティ
	public List<Player> mSellPlayers
	{
		get
		{
			return m_sellPlayers;
		}
	}

    public int PlayerCount
    {
        get
        {
            return m_sellPlayers.Count;
        }
    }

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
				eMoneyCount.text = string.Format(TextDataManager.Change("MSG_PLAYERRELEASE_T_INFO_04"),m_after_money.ToString());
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
				eMedalCount.text = string.Format(TextDataManager.Change("MSG_PLAYERRELEASE_T_INFO_05"),m_after_medal.ToString());
			}
		}
	}
	#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// Awake dereferences eSellBtn, eCheckWindow and, through Reset, eIconPanel, so all three
		// must be assigned.
		m_lockBtn = eSellBtn.gameObject.GetComponent<LockButton>();
		eCheckWindow.gameObject.SetActive(false);
		eCheckWindow.SetTouchFilter(false);	//2重タップ防止の為

		Reset();
	}

	#region MonoBehaviour functions
	protected virtual void OnDestroy()
	{
		eMoneyCount					= null;	
		eMedalCount					= null;			
		eCheckWindow				= null;	
		eIconPanel					= null;		
		eSellBtn					= null;
		m_lockBtn					= null;	
		eStockyard					= null;
		m_sellPlayers				= null;
	}
	#endregion

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        //売却する選手一覧
        m_sellPlayers.Clear();

		//売却した後の金額
		AfterMoney				= 0;
		AfterMedal				= 0;

        //売却ボタンのロック
        CheckBtn();

		//menter数の限界チェック
		eIconPanel.UpdatePanelLimit();

        // Forced true after UpdatePanelLimit, so a reset always leaves the icon panel accepting
        // drops.
        eIconPanel.mActionEnable = true;
    }

    /// <summary>
    /// 外部用の売却するかもしれない選手一覧に追加
    /// </summary>
    /// <param name="_panel"></param>
    public void AddPanelInfo(PlayerPanelBase _panel)
    {
		if(_panel != null)
		{
			//売却するかもしれない選手一覧
			m_sellPlayers.Add( _panel.mPlayer.Clone() );

			//売却ボタン
			CheckBtn();

			//上限を超えると出られなくする
			eIconPanel.UpdatePanelLimit();

			CalculateSell();
		}
    }

    /// <summary>
    /// 外部用の売却するかもしれない選手一覧から削除
    /// </summary>
    /// <param name="_panel"></param>
    public void DeletePanelInfo(PlayerPanelBase _panel)
    {
		if (_panel != null)
		{
			RemovePlayerInList(_panel.mPlayer);

			//売却ボタン
			CheckBtn();

			//上限を超えると出られなくする
			eIconPanel.UpdatePanelLimit();

			CalculateSell();
		}
    }

    /// <summary>
    /// list内から削除
    /// </summary>
    /// <param name="_player"></param>
    private void RemovePlayerInList(Player _player)
    {
		if (_player == null) { return; }
        Player outputPlayer  = null;
        // Searches from the end and removes only the first match by mNumberInTheClub, so if a
        // number appears twice only the later entry goes.
        for (int i = m_sellPlayers.Count - 1; i >= 0; --i)
        {
            outputPlayer  = m_sellPlayers[i];
            if (outputPlayer .mNumberInTheClub == _player.mNumberInTheClub)
            {
                m_sellPlayers.Remove(outputPlayer );
                break;
            }
        }
    }

    /// <summary>
    /// 中身登録確認
    /// </summary>
    public bool IsInBoxPlayer(Player _player)
    {
        if (_player != null)
        {
            foreach (var playerInSummon in m_sellPlayers)
            {
				if (playerInSummon.mNumberInTheClub == _player.mNumberInTheClub)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// ボタンチェック
    /// </summary>
    private void CheckBtn()
    {
        if (m_lockBtn != null)
        {
            if (PlayerCount == 0)
            {
                m_lockBtn.mLocked = true;
            }
            else
            {
                m_lockBtn.mLocked = false;
            }
        }
    }


	/// <summary>
	/// 売却額表記をプレイヤー追加ごとに計算する
	/// </summary>
	public void CalculateSell()
	{
		// Totals are rebuilt from scratch on each call. Example: prices 100 and 200 with level
		// bonuses 10 and 0 give money 310, while medals are summed with no bonus. Players whose
		// data is not found are skipped.
		m_after_money			= 0;
		m_after_medal			= 0;

        foreach (var player in m_sellPlayers)
        {
			OwnedFootballerData ownedFootballerData = null;
			long id = player.mNumberInTheClub;

			if(eStockyard == null) {
				ownedFootballerData = GameStateManager.mOwnedFootballerData.mValue[id];
			} else {
				ownedFootballerData = StockyardDataManager.mInstance.Get(id);
			}

			if ( ownedFootballerData != null) { 
				long levelBonus = GetLevelBonus(ownedFootballerData);
				m_after_money += ownedFootballerData.pcData.other_sell_price + levelBonus;
				m_after_medal += ownedFootballerData.pcData.other_sell_medal;
			}
        }
		// Assigning through the properties refreshes both labels.
		AfterMedal			= m_after_medal;
		AfterMoney			= m_after_money;
	}

	private int GetLevelBonus(OwnedFootballerData player)
	{
		int result = 0;

		// The bonus depends on rarity and level; it is 0 when no level entry exists.
		FootballerLevelData footballerLevelData = FootballerLevelDataManager.Get(player.commonData.rarity_id, player.level);
		if (footballerLevelData != null)
		{
			result	= footballerLevelData.add_sell_price;
		}

		return result;
	}

	public void OnClickSellBtn(SellResultCallback _cb)
	{
		eCheckWindow.gameObject.SetActive(true);
		// The window receives the current list and totals. Its callback hides it, lowers the touch
		// filter that its OnEnable raised, then forwards the result.
		eCheckWindow.Init(m_sellPlayers, m_after_money, m_after_medal, (result) =>
		{
			eCheckWindow.gameObject.SetActive(false);
			eCheckWindow.SetTouchFilter(false);	//2重タップ防止の為

			if (_cb != null)
			{
				_cb.Invoke(result);
			}
		});
	}
}
