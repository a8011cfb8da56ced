/*
 * Drives a paged grid of coach item panels: SetListData sorts the given stacks, expands each stack
 * into one panel per unit, and shows up to 100 panels per page. Panel clicks toggle entries in a
 * selection list of at most 10, each holding the unit's position across all pages and its item id.
 * A selection change only raises a flag. The next Update passes the selected ids to the coaching
 * scene and reads back money, experience and a max-level flag. It then refreshes the cost window,
 * locks unpicked panels at max level and enables OK only when something is picked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CoachingItemList : MonoBehaviour
{
  public delegate void PressOKButton();

	/// <summary>
	/// One pick: listno is the unit's position in the sorted, expanded list across all pages (page
	/// * 100 + slot), and itemid is the item it came from.
	/// </summary>
	public struct SelectItem
	{
		public int listno;
		public int itemid;
	}

	public static int COACHLIST_PAGE_ITEM = 0;
	public static int COACHING_DEBUG_MAX_NUM = 0;

	public CoachingScene e_CoachingScene;
	public CoachingExpWindow e_ExpWindow;

	public GameObject eCoachObjectPrefab;

	public GameObject e_PageObj;
	public Text e_PageSlashText;
	public Text e_PageNowText;
	public Text e_PageMaxText;
	public GameObject e_PageLeftObj;
	public GameObject e_PageRightObj;

	public Text e_CoachListTitle;
	public Text e_CoachNumText;
	public GameObject eScrollView;
	public ScrollRect eScrollRect;
	public GameObject eScrollbar;

	/// <summary>
	/// Mirrors the selection count, but is refreshed only when e_CoachNumText is set.
	/// </summary>
	public int e_CoachSelectNum = 0;
	/// <summary>
	/// Zero-based current page; e_PageMax is the last valid page index, not the page count.
	/// </summary>
	public int e_PageNum = 0;
	public int e_PageMax = 0;

	public LockButton e_OKButton;
	public Text e_OKText;

	/// <summary>
	/// Set by the arrow buttons and consumed by PageController on the next Update.
	/// </summary>
	private bool m_is_page_left	= false;
	private bool m_is_page_right= false;
	public long m_PlayerId;
	private int m_UseCoach_Money;
	private int m_UseCoach_Exp;
	/// <summary>
	/// Result of GetCoachExpParam; when true, unpicked panels are locked.
	/// </summary>
	private bool m_max_level_flag = false;

	// アイテムリスト
	private List<GameObject> m_objectList = new List<GameObject>();
	// 選択アイテムリスト
	private List<SelectItem> m_SelectItemList = new List<SelectItem>();

	// 元アイテムリスト
	private List<ItemStack> m_StackItemList;

	// 多重処理防止
	private bool m_toggle_on = false;

	// 何かあったら演出準備ボタンを転換する
	private bool m_is_selected_change = false;

	/// <summary>
	/// Copy of the selection taken in OnEnable, put back by CoachRestoreBackupList.
	/// </summary>
	private List<SelectItem> m_BackupSelectItemList;

	/// <summary>
	/// Called by ClickOKButton; nothing happens until SetOKButtonCallback supplies it.
	/// </summary>
	private PressOKButton m_CallOKButton;

	private void Awake()
	{
		// Clears any selection and resets paging, then fills the fixed labels from localized text
		// keys.
		if( m_SelectItemList == null )
		{
			m_SelectItemList = new List<SelectItem>();
		}
		m_SelectItemList.Clear();
		
		e_PageNum		= 0;
		e_PageMax		= 0;
		m_max_level_flag= false;
		
		string text = string.Empty;
		if( e_CoachListTitle != null )
		{
			text = "MSG_COACHING_T_COACH_SELECT_HEADLINE";
			text = TextDataManager.Change( text );
			e_CoachListTitle.text = text;
		}
		
		if( e_PageSlashText != null )
		{
			text = "MSG_COMMON_T_PARTITION4FRACTION";
			text = TextDataManager.Change( text );
			e_PageSlashText.text = text;
		}
		
		if( e_OKText != null )
		{
			text = "MSG_COMMON_B_OK";
			text = TextDataManager.Change( text );
			text = string.Format( text );
			e_OKText.text = text;
		}
	}
	
	void Start()
	{
	}


	public void OnDestroy()
	{

		if( m_SelectItemList != null )
		{
			m_SelectItemList.Clear();
			m_SelectItemList = null;
		}

		if( m_BackupSelectItemList != null )
		{
			m_BackupSelectItemList.Clear();
			m_BackupSelectItemList = null;
		}

		clearScrollObject();
		m_objectList = null;
	}

	public void OnEnable()
	{
		// Hidden until SetListData rebuilds the panels; the selection is snapshotted so it can be
		// restored, and the flag forces a full recalculation on the next Update.
		eScrollView.SetActive( false );

		if( m_BackupSelectItemList != null )
		{
			m_BackupSelectItemList.Clear();
		}
		m_BackupSelectItemList = new List<SelectItem>(m_SelectItemList);
		m_is_selected_change = true;
		CoachExpSet();
		SetListButtonStatus();
	}

	public void ClickPageLeftButton()
	{
		m_is_page_left = true;
		Sound.PlayDecideSE();
	}

	public void ClickPageRightButton()
	{
		m_is_page_right = true;
		Sound.PlayDecideSE();
	}


	//演出準備ボタン非活性化処理
	public void SwitchDisableOKButton( bool flag )
	{
		// flag true unlocks the button and false locks it; a missing button is ignored.
		if( e_OKButton != null )
		{
			if (flag)
			{
				e_OKButton.mLocked = false;
			}
			else
			{
				e_OKButton.mLocked = true;
			}
		}
	}

	//演出準備ボタンタップ処理
	public void ClickOKButton()
	{
		Sound.PlayDecideSE();

		if (m_CallOKButton != null)
		{
			m_CallOKButton();
		}
	}

	public void SetOKButtonCallback(PressOKButton eventMethod)
	{
		m_CallOKButton = eventMethod;
	}

	//コーチ選択ボタンタップ処理
	public void OnClickItemButton( int _listno, int _itemid )
	{
		// Ignores a second click in the same frame; Update clears the guard.
		if( m_toggle_on )
		{
			return;
		}
		m_toggle_on = true;
		bool flag = false;
		int index = 0;
		// Linear search by listno; index ends at the match's position.
		if( m_SelectItemList.Count > 0 )
		{
			foreach( var v in m_SelectItemList )
			{
				if( v.listno == _listno )
				{
					flag = true;
					break;
				}
				index++;
			}
		}
		if( flag )
		{
			m_SelectItemList.RemoveAt( index );
			
			// Converts the global position to an index into the current page's panels, e.g. listno
			// 105 on page 1 gives panel 5.
			int page_list_no = _listno - e_PageNum * 100;
			CoachingItemPanelInfo info = m_objectList[page_list_no].GetComponent<CoachingItemPanelInfo>();
			// Clears the checkmark and sets its order number to 0 so the max-level lock applies to
			// it again; SetListButtonStatus then renumbers the remaining picks.
			info.SetButtonStatus( false );
			SetListButtonStatus();

			Sound.PlayDecideSE();
		}
		else if( m_SelectItemList.Count < 10 )
		{
			SelectItem select_item;
			select_item.listno = _listno;
			select_item.itemid = _itemid;
			m_SelectItemList.Add(select_item);
			SetListButtonStatus();

			Sound.PlayDecideSE();
		}
		else
		{
			// no play
		}
	}

	/// <summary>
	/// CoachMaxLevelCheck here still uses the max-level flag from the last recalculation; Update
	/// runs it again after refreshing the flag.
	/// </summary>
	public void SetListButtonStatus()
	{
		SetListButtonDisp();
		CoachMaxLevelCheck();

		if( e_CoachNumText != null )
		{
			int num = m_SelectItemList.Count;
			
			string text = "MSG_COACHING_T_COACH_SELECT_NUM";
			text = TextDataManager.Change( text );
			text = string.Format( text, num );
			e_CoachNumText.text = text;

			e_CoachSelectNum = num;
		}

		m_is_selected_change = true;
	}

	public void SetListButtonDisp()
	{
        int idx = 0;
		// idx counts every pick, including those on other pages, so a panel shows its global pick
		// order; picks not on this page match no panel.
		foreach( SelectItem select in m_SelectItemList )
		{
			int select_id = select.listno;
			foreach( var v in m_objectList )
			{
				CoachingItemPanelInfo info = v.GetComponent<CoachingItemPanelInfo>();
				if( info.eListNo == select_id )
				{
					info.SetButtonStatus( true, idx + 1);
					break;
				}
			}
			idx++;
		}
	}

	public void SetDisable()
	{
		clearScrollObject();
	}

	/// <summary>
	/// Destroy takes effect at frame end, so the children are still present in eScrollView during
	/// the current frame.
	/// </summary>
	private void clearScrollObject()
	{
		if( m_objectList != null )
		{
			m_objectList.Clear();
		}
		foreach (Transform child in eScrollView.transform)
		{
			Destroy(child.gameObject);
		}
	}

	public void Update()
	{
		//再計算
		if( m_is_selected_change )
		{
			// Order matters: CoachCalcExp must refresh the flag and costs before
			// CoachMaxLevelCheck and CoachExpSet use them.
			m_is_selected_change = false;
			CoachCalcExp();
			CoachMaxLevelCheck();
			CoachExpSet();
			SwitchDisableOKButton( (m_SelectItemList.Count > 0) );
		}

		//多重処理防止解消
		if( m_toggle_on )
		{
			// Clearing here allows one panel click per frame.
			m_toggle_on = false;
		}

		PageController();
	}

	// コーチマネージャに受け渡すリストの作成　IDのみ受け渡すので
	public void CoachOffestList2ItemList( List<int> _item_list )
	{
		// Replaces the list content with the picked item ids in pick order; a null list is
		// ignored, and an id repeats when several units of one item are picked.
		if( _item_list != null )
		{
			_item_list.Clear();
			if( m_SelectItemList.Count > 0 )
			{
				foreach( var v in m_SelectItemList )
				{
					_item_list.Add( v.itemid);
				}
			}
		}
	}

	// パネル用のデータに変換
	public void SetListData( List<ItemStack> _item_list )
	{
		// The sorted stacks and page count must exist before the page is built and its number
		// shown.
		CoachListPageInit( _item_list );
		CoachListPageChage();
		PageChangeDisp();
		
		eScrollView.SetActive( true );
	}

	// 選択中リストをリセットする
	public void ResetSelectedList()
	{
		// Does not rebuild panels or clear their checkmarks, and does not set
		// m_is_selected_change; only the data and the scene's selection are reset.
		m_SelectItemList.Clear();
		e_PageNum = 0;
		e_PageObj.SetActive( false );
		CoachCalcExp();
	}

	// 選択リストを戻す
	public void CoachRestoreBackupList()
	{
		m_SelectItemList.Clear();
		if( m_BackupSelectItemList != null )
		{
			m_SelectItemList.AddRange( m_BackupSelectItemList );
		}
		CoachCalcExp();
	}


	private void CoachCalcExp()
	{
		// Sends the current ids to the scene, which fills player id, money and experience through
		// the ref arguments and returns the max-level flag.
		List<int> tmp = new List<int>();

		// コーチマネージャに選択したコーチ情報渡す
		CoachOffestList2ItemList( tmp );
		e_CoachingScene.SetSelectedCoach( tmp );

		// 支払い金額、獲得経験値を取得する
		m_max_level_flag = e_CoachingScene.GetCoachExpParam( ref m_PlayerId,  ref m_UseCoach_Money, ref m_UseCoach_Exp);
	}

	// 費用表記関連
	private void CoachExpSet()
	{
		e_ExpWindow.CoachExpSet( m_PlayerId,  m_UseCoach_Money, m_UseCoach_Exp);
	}

	// スクロールパネル内の選択ボタンの有効無効を判定
	private void CoachMaxLevelCheck()
	{
		// Picked panels (eSelectedNum above 0) stay clickable so they can still be deselected; the
		// rest lock or unlock with the flag.
		bool is_lock = m_max_level_flag;
		foreach( var v in m_objectList )
		{
			CoachingItemPanelInfo info = v.GetComponent<CoachingItemPanelInfo>();
			if (info != null && info.eSelectedNum == 0)
			{
				info.LockButtonStatus( is_lock );
			}
		}
	}

	// コーチ選択パネルの描画ページの内容を作る
	public void CoachListPageInit( List<ItemStack> _item_list )
	{
		// Keeps ItemStacks whose item is found, grouped by item id in ascending seq order, and
		// computes the last page index.
		e_PageMax = 0;
		if( m_StackItemList == null )
		{
			m_StackItemList = new List<ItemStack>();
		}
		m_StackItemList.Clear();

		if( _item_list == null )
		{
			return;
		}

		// レアリティ別ソート
		List<coachSort> tmp_sort = null;
		// Each id enters tmp_sort once, so stacks sharing an id are gathered together below;
		// stacks whose item is not found are dropped.
		if( _item_list.Count > 0 )
		{
			tmp_sort = new List<coachSort>();
			for( int i = 0; i < _item_list.Count; i++ )
			{
				ItemData item_data = DataBase.ManagerBase<ItemDataManager,ItemData>.Get( _item_list[i].item_id );
				if( item_data != null && !tmp_sort.Exists( s => s.itemid == item_data.id ) )
				{
					coachSort tmp_sort_info;
					tmp_sort_info.itemid = item_data.id;
					tmp_sort_info.seq = item_data.seq;

					tmp_sort.Add(tmp_sort_info);
				}
			}
			tmp_sort.Sort((a, b) => { return a.seq - b.seq; });
		}
		if ( tmp_sort != null )
		{
			for( int i = 0; i < tmp_sort.Count; i++ )
			{
				int now_item_id = tmp_sort[i].itemid;
				for( int j = 0; j < _item_list.Count; j++ )
				{
					if( now_item_id == _item_list[j].item_id )
					{
						m_StackItemList.Add( _item_list[j] );
					}
				}
			}
		}
		else
		{
			// Reached only for an empty input list, which is then shared rather than copied.
			m_StackItemList = _item_list;
		}

		// Pages hold 100 units: counts summing to 250 give (249)/100 = 2, i.e. pages 0 to 2; a
		// total of 100 gives one page, and 0 leaves e_PageMax at 0.
		int max_num = 0;
		foreach( var selected in m_StackItemList )
		{
			int num = selected.cnt;
			max_num += num;
		}
		if( max_num > 0 )
		{
			e_PageMax = (max_num - 1) / 100;
		}
	}

	// コーチ選択パネルを描画する
	public void CoachListPageChage()
	{
		// disp_y accumulates the content height; moji_cnt counts panels created on this page.
		float disp_y = 0;
		float spacing_y = 0;
		int moji_cnt = 0;

		// スクロールバーを初期化するため、大きさを0にする
		RectTransform rect_transform = eScrollView.GetComponent<RectTransform>();
		RectTransform rectTransform  = rect_transform;
		rectTransform.sizeDelta = new Vector2( rect_transform.sizeDelta.x, 0 );

		// スクロールパネルの子にあるグリッドコンポーネント情報取得
		GridLayoutGroup layout = eScrollView.GetComponent<GridLayoutGroup>();
		if( (bool)layout )
		{
			disp_y = layout.padding.top;
			spacing_y = layout.cellSize.y + layout.spacing.y;
		}

		// 衛星内容のアイテムが既に出力されていたら、消す
		m_objectList.Clear();
		foreach( Transform child in eScrollView.transform )
		{
			Destroy( child.gameObject );
		}

		// ソートされたリスト情報に沿って出力
		// 選択されたコーチの場合は通常の選択状態
		int start_no = e_PageNum * 100;
		int temp_num = 0;
		int page_num = 0;
		bool is_continue = false;
		foreach( var v in m_StackItemList )
		{
			int num = v.cnt;
			temp_num += num;
			// Whole stacks ending before the page are skipped in one step; e.g. on page 1 a
			// 60-unit stack is skipped and page_num becomes 60, then a 50-unit stack skips 40 more
			// units and creates panels 100 to 109.
			if( temp_num < start_no )
			{
				page_num += num;
				continue;
			}
			Texture tmp_texture	= null;
			ItemData item_data  = DataBase.ManagerBase<ItemDataManager,ItemData>.Get( v.item_id );
			if( item_data != null )
			{
				tmp_texture = item_data.LoadIcon();
			}
			for( int i = 0; i < num; i++ )
			{
				if( page_num >= start_no )
				{
					GameObject temp = UnityEngine.Object.Instantiate( eCoachObjectPrefab );
					temp.transform.SetParent( eScrollView.transform, false );
					temp.SetActive( true );
					m_objectList.Add(temp);

					CoachingItemPanelInfo panel_parts = temp.GetComponent<CoachingItemPanelInfo>();
					panel_parts.eListNo = page_num;
					panel_parts.eItemId = v.item_id;
					panel_parts.SetButtonEvent( OnClickItemButton );

					if( tmp_texture != null )
					{
						int level = 0;
						// Keeps the anisotropic level of the prefab's existing texture on the icon
						// assigned in its place.
						if ( panel_parts.eRawImage.texture != null )
						{
							level = panel_parts.eRawImage.texture.anisoLevel;
						}
						panel_parts.eRawImage.texture = tmp_texture;
						panel_parts.eRawImage.texture.anisoLevel = level;
					}
					// A new row starts every 5 panels; e.g. 12 panels add 3 rows of cell height
					// plus spacing to the top padding.
					if( ( moji_cnt % 5 ) == 0 )
					{
						disp_y += spacing_y;
					}

					moji_cnt++;
					page_num++;
					// Stops after 100 panels, the page size used by the page arithmetic.
					if( moji_cnt >= 100 ) {
						is_continue = true;
						break;
					}
				} else {
					page_num++;
				}
			}
			if ( is_continue ) break;
		}
		rect_transform.sizeDelta = new Vector2( rect_transform.sizeDelta.x, disp_y );

		Vector2 vector2 = rect_transform.anchoredPosition;
		vector2.y = 0;
		rect_transform.anchoredPosition = vector2;
		RectTransform scroll_rect = eScrollRect.transform.GetComponent<RectTransform>();
		// Scrolling and the scrollbar are enabled only when the rows are taller than the visible
		// area; the content is moved back to the top.
		bool is_active = disp_y > scroll_rect.rect.height;
		eScrollRect.enabled = is_active;
		eScrollbar.SetActive( is_active );

		if (eScrollRect != null) {
			eScrollRect.verticalNormalizedPosition = 1;
		}

		// 選択中ボタンのパネルを更新する
		SetListButtonDisp();
		// 最大レベルリミットの時はパネルロック
		CoachMaxLevelCheck();
	}


	public void PageChangeDisp()
	{
		string text = string.Empty;

		if( e_PageObj == null )
		{
			return;
		}
		e_PageObj.SetActive(true);

		text = "MSG_COMMON_T_PAGENUM01";
		text = TextDataManager.Change( text );
		text = string.Format( text, e_PageNum + 1 );
		if( e_PageNowText != null )
		{
			e_PageNowText.text = text;
		}

		text = "MSG_COMMON_T_PAGENUM02";
		text = TextDataManager.Change( text );
		text = string.Format( text, e_PageMax + 1 );
		if( e_PageMaxText != null )
		{
			e_PageMaxText.text = text;
		}

		// The left arrow shows on every page but the first, the right arrow on every page before
		// e_PageMax; page labels are 1-based.
		bool is_page_left  = ( e_PageNum != 0 )||
		                     ( false );
		bool is_page_right = ( e_PageNum < e_PageMax )||
		                     ( false );

		if( e_PageLeftObj != null )
		{
			e_PageLeftObj.SetActive( is_page_left );
		}
		if( e_PageRightObj != null )
		{
			e_PageRightObj.SetActive( is_page_right );
		}
	}

	public void PageController()
	{
		// Left is handled first; if both flags are set in one frame, right waits for the next
		// Update. A click at a boundary just clears its flag.
		if( m_is_page_left )
		{
			if( e_PageNum > 0 )
			{
				e_PageNum--;
				CoachListPageChage();
				PageChangeDisp();
			}
			m_is_page_left = false;
		}
		else if( m_is_page_right )
		{
			if( e_PageNum < e_PageMax )
			{
				e_PageNum++;
				CoachListPageChage();
				PageChangeDisp();
			}
			m_is_page_right = false;
		}
	}

	/// <summary>
	/// Sort key with one entry per distinct item id.
	/// </summary>
	private struct coachSort
	{
		public int itemid;
		public int seq;
	}
}
