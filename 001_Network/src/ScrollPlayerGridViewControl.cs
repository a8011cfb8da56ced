using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 選手パネルのスクロール．
/// Holds every player of the list but at most eLimitCount panels. The content is sized for all
/// players; the panels show the rows at the scroll position and are filled again as it moves, the
/// grid's top padding moving them down to those rows.
/// </summary>
public class ScrollPlayerGridViewControl : ScrollGridViewControl
{
	//! パネルの最大数
	public int eLimitCount = 20;

	//! 一覧の選手
	private List<Player> m_players = new List<Player>();

	//! パネルが表示している先頭の行（-1 で未表示）
	private int m_topRow = -1;
	private int m_paddingTop = -1;

	/// <summary>
	/// Counts the players of the list, not the panels.
	/// </summary>
	public new int mLength
	{
		get{ return m_players.Count; }
	}

	void LateUpdate()
	{
		if (eContentPanel != null && m_objectList.Count > 0 && getScrollRow() != m_topRow)
		{
			UpdateDisplay();
		}
	}

	//! パネルが上限に達しているか
	public bool IsPanelLimitOver()
	{
		return m_objectList.Count >= eLimitCount;
	}

	//! パネルとその選手を追加
	public void AddPanel(PlayerPanelBase panel)
	{
		AddObject(panel.gameObject);
		m_players.Add(panel.mPlayer);
		updateContentSize();
	}

	//! 選手だけを追加（パネルはスクロールで使い回す）
	public void AddPlayer(Player player)
	{
		m_players.Add(player);
		updateContentSize();
	}

	public Player GetPlayer(int no)
	{
		if (no < 0 || no >= m_players.Count)
		{
			return null;
		}
		return m_players[no];
	}

	public int GetPlayerIndex(Player player)
	{
		return m_players.IndexOf(player);
	}

	//! no 番目のパネル
	public PlayerPanelBase GetPlayerPanel(int no)
	{
		GameObject obj = GetItemObject(no);
		if (obj == null)
		{
			return null;
		}
		return obj.GetComponent<PlayerPanelBase>();
	}

	//! no 番目の選手を入れ替える
	public bool ChangePlayer(int no, Player player)
	{
		if (no < 0 || no >= m_players.Count)
		{
			return false;
		}
		m_players[no] = player;
		UpdateDisplay();
		return true;
	}

	//! 選手を一覧から外す
	public void DeletePlayer(Player player)
	{
		if (m_players.Remove(player))
		{
			removeSurplusPanels();
			updateContentSize();
			UpdateDisplay();
		}
	}

	/// <summary>
	/// Takes the panel's player out of the list. _isDestroy also removes the panel; otherwise the
	/// panel stays to show the next player, unless no player is left for it.
	/// </summary>
	public void DeletePanel(PlayerPanelBase panel, bool _isDestroy)
	{
		m_players.Remove(panel.mPlayer);
		if (_isDestroy)
		{
			DeleteObject(panel.gameObject);
		}
		removeSurplusPanels();
		updateContentSize();
		UpdateDisplay();
	}

	//! 全削除
	public new void Reset()
	{
		m_players.Clear();
		m_topRow = -1;
		base.Reset();
		setPaddingTop(0);
	}

	//! 先頭に戻す
	public void ResetPosition()
	{
		if (eContentPanel == null)
		{
			return;
		}
		RectTransform content_transform = eContentPanel.GetComponent<RectTransform>();
		Vector2 pos = content_transform.anchoredPosition;
		pos.y = 0.0f;
		content_transform.anchoredPosition = pos;
		UpdateDisplay();
	}

	/// <summary>
	/// Fills the panels with the players of the rows at the scroll position.
	/// </summary>
	public void UpdateDisplay()
	{
		int constraint = getConstraint();
		int panel_rows = (m_objectList.Count + constraint - 1) / constraint;
		int player_rows = (m_players.Count + constraint - 1) / constraint;
		int row = Mathf.Clamp(getScrollRow(), 0, Mathf.Max(0, player_rows - panel_rows));
		m_topRow = getScrollRow();

		for (int i = 0; i < m_objectList.Count; i++)
		{
			PlayerPanelBase panel = m_objectList[i].GetComponent<PlayerPanelBase>();
			int index = row * constraint + i;
			Player player = (index < m_players.Count) ? m_players[index] : null;
			if (panel.mPlayer != player)
			{
				panel.SetPlayer(player);
				(panel as PlayerPanel)?.UpdateParam();
			}
		}
		setPaddingTop(Mathf.RoundToInt(row * ItemScale));
	}

	// スクロール位置の行
	private int getScrollRow()
	{
		if (eContentPanel == null || ItemScale <= 0f)
		{
			return 0;
		}
		float y = eContentPanel.GetComponent<RectTransform>().anchoredPosition.y;
		return Mathf.Max(0, Mathf.FloorToInt(y / ItemScale));
	}

	private int getConstraint()
	{
		GridLayoutGroup layout = mLayout;
		if (layout == null || layout.constraintCount < 1)
		{
			return 1;
		}
		return layout.constraintCount;
	}

	// 選手が残らないパネルを消す
	private void removeSurplusPanels()
	{
		for (int i = m_objectList.Count - 1; i >= m_players.Count; i--)
		{
			DeleteObject(m_objectList[i]);
		}
	}

	// コンテンツの高さを選手数に合わせる
	private void updateContentSize()
	{
		if (eContentPanel == null || mLayout == null)
		{
			return;
		}
		int constraint = getConstraint();
		int rows = (m_players.Count + constraint - 1) / constraint;
		float height = rows * mLayout.cellSize.y;
		if (rows > 1)
		{
			height += (rows - 1) * mLayout.spacing.y;
		}
		height += getBasePaddingTop() + mLayout.padding.bottom;

		RectTransform content_transform = eContentPanel.GetComponent<RectTransform>();
		content_transform.sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, height);
	}

	private int getBasePaddingTop()
	{
		if (m_paddingTop < 0 && mLayout != null)
		{
			m_paddingTop = mLayout.padding.top;
		}
		return Mathf.Max(0, m_paddingTop);
	}

	// パネルを表示行まで下げる
	private void setPaddingTop(int offset)
	{
		if (mLayout == null)
		{
			return;
		}
		mLayout.padding.top = getBasePaddingTop() + offset;
	}
}
