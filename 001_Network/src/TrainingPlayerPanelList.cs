/*
 * Builds a two-column scrolling list of the players who can be trained and reuses a pool of at
 * most 16 panel objects while the user scrolls. The players come from TeamManager's sort using
 * m_sortSetting, which DispInit loads from save data and DispInitTutorial sets to a fixed rarity
 * sort, so one of these must run first. SetListData drops starting members (when eDeckFlag is set)
 * and players who are trading, studying abroad or at their level cap, stores a position for each
 * remaining player in m_paneldata_list and creates the pool. On every Update, ScrollDisp turns the
 * normalized scroll position into a top row and rebinds the pooled panels whose eListNo differs
 * from the wanted index. A chosen player goes once to the callback set by SetSelectPlayerCallback,
 * and the sort dialog coroutine saves new settings and rebuilds the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrainingPlayerPanelList : MonoBehaviour
{
	//表示パネル数
	static int PANEL_LINE_NUM;
	static int PANEL_NUMS;

	public GameObject ePlayerObjectPrefab;
	public GameObject eScrollView;
	public Text e_PlayerListTitle;
	public int eOwnedPlayerNo = -1;
	/// <summary>
	/// When true, players found in the starting lineup are left out of both the list and the count.
	/// </summary>
	public bool eDeckFlag = false;

	public ScrollRect eScrollRect;
	/// <summary>
	/// Copy of the ScrollRect's vertical normalized position, refreshed in ScrollDisp.
	/// </summary>
	public float eScrollVpos = 0.0f;
	/// <summary>
	/// Row index at the top of the view, derived from eScrollVpos.
	/// </summary>
	public int eScrollTop = 0;
	public GameObject eScrollbar;
	// 検索後の絞り込みパネル表示
	public GameObject e_SortFilteringObj;

	[System.Serializable]
	public class TextObject
	{
		public GameObject e_Object;
		public Text e_Text;
	}
	public TextObject e_TextSearchNotFind;


	//オブジェクトリスト
	List<GameObject> m_objectList = new List<GameObject>();
	/// <summary>
	/// Top row from the previous frame, so panels are rebound only when the top row changes.
	/// </summary>
	int m_scroll_top_old;

	//パネルデータ
	public struct PanelData
	{
		/// <summary>
		/// Index into m_SortPlayerList, with the panel's local position in the scroll content.
		/// </summary>
		public int listno;
		public float xpos;
		public float ypos;
	};
	List<PanelData> m_paneldata_list = new List<PanelData>();

	//リスト参照数
	int m_page_listnum;
	/// <summary>
	/// Normalized scroll distance that moves the top row by one.
	/// </summary>
	float m_page_per_val;


	/// <summary>
	/// Last player chosen through OnClickPlayerButton.
	/// </summary>
	Player m_PlayerData;

	//選手を選んだ後のコールバック
	public delegate void SelectedPlayer( Player _player );
	private SelectedPlayer m_CallSelectPlayer;

	/// <summary>
	/// Set after the first selection is forwarded; DispInit and DispInitTutorial clear it.
	/// </summary>
	bool m_select_player = false;

	//選手リスト
	List<Player> m_SortPlayerList = new List<Player>();

	// スキャウトソートのセーブ情報
	private PlayerSort.SettingData m_sortSetting;
	private bool m_is_sorting = false; // ソートボタン押下中フラグ

	public void SetDeckCheckFlag(bool flag)
	{
		eDeckFlag = flag;
	}

	public void Awake()
	{
		// The title is localized only when a title Text is assigned.
		string str = "MSG_COMMON_T_PLAYERSELECTION";
		if( e_PlayerListTitle != null )
		{
			str = TextDataManager.Change( str);
			e_PlayerListTitle.text = str;
		}

		str = TextDataManager.Change("MSG_SORT_NOT_FOUND_02");
		e_TextSearchNotFind.e_Text.text = str;
		e_TextSearchNotFind.e_Object.SetActive(false);
	}

	// Use this for initialization
	public void Start()
	{
	}

	//使用時データ破棄
	public void SetDisable()
	{
		//オブジェクトリスト
		m_objectList.Clear();
		
		// Removes every pooled panel from the scroll content.
		foreach( Transform c in eScrollView.transform)
		{
			GameObject.Destroy( c.gameObject );
		}
	}

	/// <summary>
	/// The saved settings must be copied before GetInitList, because GetSortList sorts with
	/// m_sortSetting.
	/// </summary>
	public void DispInit()
	{
		// 自動設定を使うようにしました
		SaveDataManager.Data.m_PlayerSortSettingPlayerList.Copy(out m_sortSetting);
		GetInitList();

		e_SortFilteringObj.SetActive(m_sortSetting.IsFiltering());
		m_select_player = false;
	}

	public void DispInitTutorial()
	{
		// 自動設定を使うようにしました
		m_sortSetting = new PlayerSort.SettingData();
		// The tutorial uses a fixed rarity sort instead of the saved settings.
		m_sortSetting.mRole = PlayerSort.Define.SortRole.Down;
		m_sortSetting.mType = PlayerSort.Define.SortType.Rare;
		GetInitList();

		m_select_player = false;

		TutorialScrollLock();
	}

	//チュートリアルでの解析の為、スクロールロック
	public void TutorialScrollLock()
	{
		eScrollRect.enabled = false;
	}

	// Update is called once per frame
	public void Update()
	{
		ScrollDisp();
	}

	//特訓リスト数
	public int CheckPlayerList()
	{
		// 自動設定を使うようにしました
		SaveDataManager.Data.m_PlayerSortSettingPlayerList.Copy(out m_sortSetting);
		// Applies the same exclusions as SetListData, so the count equals the number of players
		// the list would show.
		List<Player> sortList = GetInitSortList();

		int allocatable_num = 0;
		foreach (Player _player in sortList)
		{
			//デッキチェック
			if (eDeckFlag)
			{
				var deck_ofs_list = TeamManager.CheckStartingMemberPlayer(_player);
				if (deck_ofs_list != null)
				{
					continue;
				}
			}

			//トレード中リストにないかチェック
			if (TeamManager.IsTrading( _player))
			{
				continue;
			}
			//留学リストにあるかチェック
			if( TeamManager.IsStudyingAbroad( _player) )
			{
				continue;
			}
			// レベル上限に達していたら除外する
			if (_player.mCurrentLevel >= _player.mMaxLevel)
			{
				continue;
			}

			allocatable_num++;
		}

		return allocatable_num;
	}

	/// <summary>
	/// Uses the current m_sortSetting without reloading it, and returns the first player who is not
	/// trading or abroad and has allocatable points.
	/// </summary>
	public Player GetCoachingPlayer4Tutorial()
	{
		// 自動設定を使うようにしました
		List<Player> sortList = GetInitSortList();

		foreach (Player _player in sortList)
		{
			//デッキチェック
			if (eDeckFlag)
			{
				var deck_ofs_list = TeamManager.CheckStartingMemberPlayer(_player);
				if (deck_ofs_list != null)
				{
					continue;
				}
			}

			//トレード中リストにないかチェック
			if (TeamManager.IsTrading(_player))
			{
			}
			//留学リストにあるかチェック
			else if (TeamManager.IsStudyingAbroad(_player))
			{
			}
			//特訓ポイントがあるかチェック
			else if (_player.mAllocatablePt > 0)
			{
				return _player;
			}
		}

		// With no such player, the first sorted player is returned whatever their state; an empty
		// list gives null.
		if (sortList != null && sortList.Count > 0)
		{
			return sortList[0];
		}

		return null;
	}


	//リストセット
	private void SetListData( List<Player> _player_list )
	{
		// Grows by one row height for each new row and becomes the content height.
		float top = 0;

		float cwidth = 0;
		float cheight = 0;
		float offxstart = 0;
		float offxadd = 0;
		float offystart = 0;
		float offyadd = 0;
		
		int offx=0;
		int offy=0;

		RectTransform rect = eScrollView.GetComponent<RectTransform>();

		(rect as RectTransform).sizeDelta = new Vector2(rect.sizeDelta.x, 0);

		// Positions come from the grid's cell size, padding and spacing. For example, a width of
		// 600 and a left padding of 10 give an x start of -290, and a cell width of 280 with an x
		// spacing of 20 give a column step of 300.
		GridLayoutGroup layoutGroup = eScrollView.GetComponent<GridLayoutGroup>();
		RectTransform layoutRect = eScrollView.GetComponent<RectTransform>();
		if (layoutGroup && layoutRect)
		{
			cwidth = layoutGroup.cellSize.x;
			cheight = layoutGroup.cellSize.y;

			top = layoutGroup.padding.top;

			//値の関係上フレキシブルになってキレイに並ばないのでレイアウトはハードでセットしてます
			offxstart = -(rect.sizeDelta.x/2)+layoutGroup.padding.left;
			offxadd = cwidth + layoutGroup.spacing.x;

			// Center of the first row below the top padding; a top padding of 10 and a cell height
			// of 100 give -60.
			offystart = -layoutGroup.padding.top-cheight/2;
			offyadd = cheight+layoutGroup.spacing.y;

		}

		//リストデータ
		m_SortPlayerList.Clear();
		//パネルデータ
		m_paneldata_list.Clear();
		//オブジェクトリスト
		m_objectList.Clear();
		
		// Old panels are destroyed before the new pool is created.
		foreach( Transform c in eScrollView.transform)
		{
			GameObject.Destroy( c.gameObject );
		}

		if (_player_list == null)
		{
			return;
		}

		foreach( Player _player in _player_list )
		{
			if( _player == null )
			{
				continue;
			}
			//デッキチェックスイッチオンなら
			if (eDeckFlag)
			{
				var deck_ofs_list = TeamManager.CheckStartingMemberPlayer(_player);
				if (deck_ofs_list != null)
				{
					continue;
				}
			}

			//トレード中リストにないかチェック
			if ( TeamManager.IsTrading( _player ) )
			{
				continue;
			}

			//留学リストにあるかチェック
			if( TeamManager.IsStudyingAbroad( _player) )
			{
				continue;
			}

			// レベル上限に達していたらリストに乗せない
			if (_player.mCurrentLevel >= _player.mMaxLevel)
			{
				continue;
			}

			m_SortPlayerList.Add( _player );


			// offx counts the players kept. An even offx starts a new left-column row and adds a
			// row height to top, and an odd offx goes in the right column. Five players get rows
			// 0,0,1,1,2, so top is padding plus three row heights.
			float ypos = offystart - (offyadd * offy);
			float xpos = 0.0f;
			if( (offx&1) == 0)
			{
				xpos = offxstart + (cwidth/2);
				top += offyadd;
			}
			else
			{
				xpos = offxstart + offxadd + (cwidth/2);
			}


			PanelData data;
			// offx equals the player's index in m_SortPlayerList, since both are appended
			// together.
			data.listno = offx;
			data.xpos = xpos;
			data.ypos = ypos;
			m_paneldata_list.Add( data );
	

			offx+=1;

			if( (offx % 2) == 0 )
			{
				offy+=1;
			}
		}

		// The pool holds at most 16 panels; with fewer players there is one panel for each player.
		int base_num = 16;
		if( offx < 16 )
		{
			base_num = offx;
		}
		
		for( int i=0 ; i<base_num ; i++ )
		{
			GameObject panel = Instantiate(ePlayerObjectPrefab) as GameObject;
			panel.transform.SetParent( eScrollView.transform, false );
			m_objectList.Add( panel );
			panel.SetActive( true );

			TrainingPlayerPanelInfo info = panel.GetComponent<TrainingPlayerPanelInfo>();
			// Panel i starts out bound to list entry i.
			PanelDataSet( info , i );
		}
		
		// Setting the content height to top lets the ScrollRect reach every row.
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, top);

		RectTransform frame = (eScrollRect.transform as RectTransform).GetComponent<RectTransform>();
		// Scrolling and the scrollbar are turned off when all rows fit inside the frame.
		bool vischeck = ( top > frame.rect.height );
		eScrollRect.enabled = vischeck;
		eScrollbar.SetActive( vischeck );

		if( eScrollRect != null )
		{
			//一番上へ
			eScrollRect.verticalNormalizedPosition = 1.0f;

			//リスト参照percent
			m_page_per_val = 1.0f;
			//最大表示数を超えていたら
			if( offy > 4)
			{
				m_page_per_val = 1f/(offy - 4);
			}
			
			//表示参照最大数
			m_page_listnum = offx;

			eScrollTop = 0;
			m_scroll_top_old = 0;
		}
	}

	private void PanelDataSet( TrainingPlayerPanelInfo info , int _num )
	{
		// Indices past the data are ignored, leaving the panel as it was.
		if( _num >= m_paneldata_list.Count)
		{
			return;
		}

		int listno = m_paneldata_list[_num].listno;
		float xpos = m_paneldata_list[_num].xpos;
		float ypos = m_paneldata_list[_num].ypos;
		
		info.eListNo = listno;
		
		//デッキ編集オブジェクト
		info.SetButtonEvent( OnClickPlayerButton );
		info.SetPos( xpos , ypos );
		// Setting the click callback again on each rebind keeps reused panels pointing at this
		// list.
		info.SetPlayerParams( m_SortPlayerList[listno ]);
	}
	
	private void ScrollDisp()
	{
		if( eScrollRect == null)
		{
			return;
		}

		eScrollVpos = eScrollRect.verticalNormalizedPosition;
		//スクロール位置に合わせて表示offset算出(四捨五入で算出したい)
		float num_per = 0;
		if( m_page_per_val > 0 )
		{
			// Position 1 is the top, so 1 minus the position measures the distance scrolled; with
			// m_page_per_val 0.5 and a position of 0.3 this gives 1.4.
			num_per = (1.0f - eScrollVpos) / m_page_per_val;
		}
		// The cast truncates, so 1.4 becomes row 1.
		eScrollTop = (int)num_per;
		
		//スクロール位置変更があったら
		if( m_scroll_top_old != eScrollTop )
		{
			int vsiznum = m_objectList.Count;
			int listno;
			//topの行形成が変わったら
			if( eScrollTop < 2 )
			{
				listno = 0;
			}
			else
			{
				listno = (eScrollTop - 1)*2;
			}
			
			for( int i = 0 ; i<vsiznum ; i++ )
			{
				int ofs = listno+i;
				//オフセット外
				if( ofs < 0 )
				{
					continue;
				}
				if( m_page_listnum <= ofs )
				{
					continue;
				}
				
				// Each list index maps to a fixed pool slot by modulo, so 16 consecutive indices
				// land on distinct panels; for example, index 18 with 16 panels uses slot 2.
				int now_num = ofs % vsiznum;
				TrainingPlayerPanelInfo info = m_objectList[now_num].GetComponent<TrainingPlayerPanelInfo>();
				
				int now_listno = info.eListNo;
				//リストna変更されなければ変更しない
				if( now_listno == ofs )
				{
					continue;
				}
				
				PanelDataSet( info , ofs);
			}
		}
		
		m_scroll_top_old = eScrollTop;
	}
	
	//ソートリストから検索
	void SetSortList( List<GameObject> _list )
	{
		// Keeps only the objects that have a Player component, then rebuilds the list.
		List<Player> player_list = new List<Player>();
		
		foreach( GameObject obj in _list )
		{
			Player player = obj.GetComponent<Player>();
			if( player )
			{
				player_list.Add( player );
			}
		}
		SetListData( player_list );
	}
	
//ソート//
	void GetInitList()
	{
		// 自動設定を使うようにしました
		SetListData( GetInitSortList() );
	}
	
	List<Player> GetInitSortList()
	{
		List<GameObject> sortList = GetSortList();

		List<Player> player_list = new List<Player>();
		
		foreach( GameObject obj in sortList )
		{
			Player player = obj.GetComponent<Player>();
			if( player != null )
			{
				player_list.Add( player );
			}
		}

		return player_list;
	}

	//ソートリスト
	List<GameObject> GetSortList()
	{
		// 自動設定を使うようにしました
		List<GameObject> sortList = TeamManager.mInstance.Sort(m_sortSetting, false);
		// The not-found message follows every sort, including the one CheckPlayerList runs.
		e_TextSearchNotFind.e_Object.SetActive(sortList.Count == 0); // リスト表示なし表示

		return sortList;
	}

	//ソートボタン押下
	public void OnClickSortBtn()
	{
		// Blocks a second sort dialog until the dialog's callback clears the flag.
		if(m_is_sorting)
		{
			return;
		}
		m_is_sorting = true;
		
		StartCoroutine(ClickSortBtn());
	}
	public IEnumerator ClickSortBtn()
	{
		GameStateManager.GetInstance().SetLoadingCircle(true, true);
		// Waits one frame so the loading indicator can show before the dialog is created.
		yield return null;
		// 自動設定を使うようにしました
		PlayerSort.SortManager sortManager = PlayerSort.SortManager.InstantiateSort();
		sortManager.Init(m_sortSetting, (PlayerSort.SettingData _data) =>
		{
			// Null data leaves the settings unchanged; both cases destroy the dialog and clear
			// m_is_sorting.
			if(_data != null)
			{
				m_sortSetting.CopyFrom(_data);
				// The chosen settings are saved so that DispInit and CheckPlayerList load them
				// next time.
				SaveDataManager.Data.m_PlayerSortSettingPlayerList.CopyFrom(m_sortSetting);
				SaveDataManager.Save();

				// 自動設定を使うようにしました
				SetSortList(GetSortList());
				e_SortFilteringObj.SetActive(m_sortSetting.IsFiltering());
			}

			Destroy(sortManager.gameObject);
			m_is_sorting = false;
		});
		yield return null;
	}

	//プレイヤーのセレクト
	public void OnClickPlayerButton( Player _player )
	{
		// Only the first selection after a DispInit is forwarded; without a callback the latch
		// stays clear.
		if( m_select_player )
		{
			return;
		}

		m_PlayerData = _player;
		if( m_CallSelectPlayer != null )
		{
			m_CallSelectPlayer( m_PlayerData );
			m_select_player = true;
		}
	}

	//戻り値選手
	public Player GetPlayerData()
	{
		return m_PlayerData;
	}
	//プレイヤー選択時のコールバックセット
	public void SetSelectPlayerCallback( SelectedPlayer eventMethod )
	{
		m_CallSelectPlayer = eventMethod;
	}
}
