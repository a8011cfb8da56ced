/*
 * Manages the reserve player list. SetPlayer builds a panel per player, or, once the scroll's
 * panel limit is reached, only hands the player to the scroll. Sort results and deletions keep the
 * member count text and the empty-list message current. A sort made while the list is inactive is
 * remembered in m_sortChange, and the first eLimitCount panels are refreshed on the next enable.
 */
using UnityEngine;

public class ReserveManager : PlayerPanelManager
{
	public UnityEngine.UI.Text eMemberNumText;
	
	/// <summary>
	/// Current member count shown in the count text. DeletePlayer decrements it and SetMemberNum
	/// overwrites it.
	/// </summary>
	public int m_count = 0;
	private bool m_is_filtering = false;
	private bool m_sortChange = false;
	
	
	public UnityEngine.UI.Text e_EmptyText;		// プレイヤー排出時のテキスト
	public UnityEngine.GameObject eLockerRoomBtn;	// ロッカールームへ行くボタン
	public GameObject e_SortFilteringObj;


	protected override void OnDestroy()
	{
		eMemberNumText = null;
		e_EmptyText = null;
		eLockerRoomBtn = null;
		base.OnDestroy();
	}
	void OnEnable()
	{
		if (m_sortChange)
		{
			ScrollUpdate();
		}
	}

	public override void SetPlayer(Player _player)
	{
		//投入待機中に上限超えたらソートのみ(気用に合わせる)
		if (eScroll.IsPanelLimitOver())
		{
			eScroll.AddPlayer(_player);
		}
		else
		{
			GameObject panel = Instantiate(ePlayerPanel) as GameObject;
			PlayerPanel p_panel = panel.GetComponent<PlayerPanel>();
			p_panel.ResetImage();
			p_panel.SetPlayer(_player, PlayerPanel.Category.Reserve);
			p_panel.UpdateParam(); 	// 画像読み込み後に呼ぶとエラー
			eScroll.AddPanel(p_panel);
		}
	}
	public override void SetSortList(GameObject[] _list)
	{
		if (_list == null) return;
		m_sortChange = true;
		base.SetSortList(_list);
		checkEmptyMsg();
		
		if (this.gameObject.activeSelf)
		{
			ScrollUpdate();
			m_sortChange = false;
		}
	}

	public override void DeletePlayer(GameObject _panel)
	{
		// The count drops before the base delete, and the text is redrawn with the filtering state
		// last passed to SetMemberNum.
		m_count--;
		base.DeletePlayer(_panel);
		checkEmptyMsg();
		SetMemberNum(m_count, m_is_filtering);
	}

	private void checkEmptyMsg()
	{
		if (e_EmptyText != null)
		{
			int curCount = GameStateManager.mOwnedFootballerData.mValue.Count;
			// The empty message shows only when more than 16 players are owned and no panel is
			// listed. For example, 20 owned with 0 listed shows it, and 10 owned hides it.
			bool min_lim = curCount <= 16 ? true : false;
			bool on = !min_lim && PlayerCount == 0 ? true : false;
			e_EmptyText.gameObject.SetActive(on);
		}
	}

	public void SetMemberNum(int _count, bool is_filtering)
	{
		m_count = _count;
		m_is_filtering = is_filtering;

		// 選手数
		int curCount = GameStateManager.mOwnedFootballerData.mValue.Count;
		
		UserData userData = GameStateManager.mUserData.mValue;
		ClubLevelData level_data = ClubLevelDataManager.Get(userData.level);
		int maxCount;
		// While filtering, the shown maximum is the owned count instead of the club level's limit,
		// and the text turns yellow.
		if(m_is_filtering)
		{
			maxCount = curCount;
		}
		else
		{
			maxCount = level_data.footballer_cnt_max;
		}

		string resStr = TextDataManager.Change("MSG_COMMON_T_PLAYERNUMBER");
		eMemberNumText.text = StringUtility.Format(resStr, new object[] { m_count.ToString(), maxCount.ToString() });

		Color countColor;
		if(m_is_filtering)
		{
			countColor = Color.yellow;
		}
		else
		{
			countColor = Color.white;
		}
		eMemberNumText.color = countColor;

	}

	private void ScrollUpdate()
	{
		// Only indices below eLimitCount are refreshed, and slots without a PlayerPanel are
		// skipped.
		for (int i = 0; i < eScroll.eLimitCount; i++)
		{
			PlayerPanel panel = eScroll.GetPlayerPanel(i) as PlayerPanel;
			if (panel != null)
			{
				panel.UpdateParam();
			}
		}
	}

	// ソートで他の選手が常駐しているエリアに移送。
	// その状態で選手プレゼントをもらうと
	// 表示がずれるので、それの回避のための処理。
	public void ResetScrollPosition()
	{
		eScroll.ResetPosition();
	}

	// ソート・フィルタリング使用表示 (使用中 = true)
	// 色が変わるのは、変数 m_is_filtering で
	public void UpdateSortFiltering(bool is_filtering)
	{
		e_SortFilteringObj.SetActive( is_filtering );
	}
}
