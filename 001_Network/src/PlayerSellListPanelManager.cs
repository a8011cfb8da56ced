/*
 * Builds the scrolling list of PlayerSellPanel objects for the sell screen, each linked to the
 * shared SellListManager so it can show sell-box state. SetListData creates panels up to the
 * scroll's limit and gives any extra players to the scroll as data only. It then activates and
 * fills the created panels one per frame and restores the scroll position. SetPlayer adds one
 * player by the same rule, and UpdateSortFiltering shows or hides the filter marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選手キャラ一覧と所持者情報保管の操作
/// </summary>
public class PlayerSellListPanelManager : PlayerPanelManager
{
	/// <summary>インスペクターで設定</summary>
	public SellListManager eSellManager;
	public GameObject e_SortFilteringObj;
	
	protected override void OnDestroy()
	{
		this.eSellManager = null;
		
		base.OnDestroy();
	}

	/// <summary>リストデータの追加（やトレード時に使用）</summary>
	public override void SetPlayer(Player _player)
	{
		GameObject next = null;
		
		// Once the scroll holds its limit of panels, further players are stored without a panel.
		if (eScroll.IsPanelLimitOver())
		{
			eScroll.AddPlayer(_player);
		}
		else
		{
			next = UnityEngine.GameObject.Instantiate(ePlayerPanel) as GameObject;
			PlayerSellPanel pp = next.GetComponent<PlayerSellPanel>();
			pp.SetAddInfo( this.eSellManager );
			// Category Invalid with the default display flag shows the player at once, unlike the
			// deferred path in SetListData.
			pp.SetPlayer(_player, PlayerPanelBase.Category.Invalid);
			eScroll.AddPanel(pp);
		}
	}
	
	public IEnumerator SetListData(List<Player> _list)
	{
		RectTransform rect = eScroll.eContentPanel.GetComponent<RectTransform>();
		// The content position is saved before ResetList and restored after the panels are added.
		Vector2 mPos = rect.anchoredPosition;

		ResetList();
		
		// A null or empty list leaves the scroll cleared with no panels.
		if(_list == null || _list.Count == 0)
		{
			yield break;
		}
		List<GameObject> panels = new List<GameObject>();
		List<PlayerSellPanel> profiles = new List<PlayerSellPanel>();
		
		// Example: 50 players with eLimitCount 20 give 20 panels here and 30 players passed to
		// AddPlayer.
		int dispNum = (_list.Count > eScroll.eLimitCount) ? eScroll.eLimitCount : _list.Count;
		
		GameObject panel = null;
		PlayerSellPanel panelProfile = null;
		for (int i = 0; i < _list.Count; ++i)
		{
			if (i < dispNum)		// 一定数まで表示する処理
			{
				panel = UnityEngine.GameObject.Instantiate(ePlayerPanel) as GameObject;
				panels.Add(panel);
				panelProfile = panel.GetComponent<PlayerSellPanel>();
				profiles.Add(panelProfile);
				panelProfile.SetAddInfo( this.eSellManager );
				// Panels start inactive with only the player assigned, so their display cost comes
				// later, in the per-frame loop.
				panel.SetActive(false);
				
				panelProfile.SetPlayerOnly(_list[i], PlayerPanelBase.Category.Invalid);
				
				eScroll.AddPanel(panelProfile);
			}
			else					// あとはリストに登録するだけ
			{
				eScroll.AddPlayer(_list[i]);
			}
		}
		rect.anchoredPosition = mPos;
		
		// 処理を後回しにするため一定数分だけ回す
		for (int i = 0; i < dispNum; ++i)
		{
			// 毎フレーム1つ処理する
			panels[i].SetActive(true);

			profiles[i].SetDispPlayerParams();
			// One panel per frame, so 20 panels finish after 20 frames.
			yield return null;
		}
		
		ScrollRect scroll = eScroll.GetComponent<ScrollRect>();
		// Clamps the scroll to the 0–1 range after the content size changed.
		scroll.verticalNormalizedPosition = Mathf.Clamp01(scroll.verticalNormalizedPosition);
		
		panels.Clear();		//一応GC効かせておく
		panels = null;
		profiles.Clear();
		profiles = null;

		yield break;
	}

	public void UpdateSortFiltering( bool is_filtering )
	{
		e_SortFilteringObj.SetActive( is_filtering );
	}
	
}
