/*
 * Builds a scrolling achievement list that draws many rows with a small pool of reused panel
 * objects. SetListData works out each row's y position into m_paneldata_list, creates at most
 * MAX_DRAW_NUM panels and sizes the content. ScrollDisp runs every Update; it maps the scroll
 * position to the first visible row and rebinds pooled panels to the rows now in view. When a page
 * label is assigned, ids are split into pages of PAGE_PANEL_NUM, and page-button clicks are
 * recorded and applied in the next Update. Row clicks are passed up as achievement ids through the
 * selection callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Data;
using DataBase;

public class AchievementPanelList : MonoBehaviour
{
	/// <summary>
	/// Rows per page when paging is on; SetListPageData slices the id list by this count.
	/// </summary>
	private static int PAGE_PANEL_NUM = 30;

	//一画面に表示するパネルの数
	private static int MAX_DRAW_NUM = 8;

	//スクロールビュパーソース
	public AchievementDialog eAchievementScene;
    public   GameObject ePanelObjectPrefab;
    public   GameObject e_PanelTopObjectPrefab;
	public   GameObject e_PanelBarObjectPrefab;
    public   GameObject eScrollView;
    public   ScrollRect eScrollRect;
    public   GameObject ePageLeft;
    public   GameObject ePageRight;
    public   Text ePageNumber00;

	public GameObject eScrollbar;
	public float eScrollVpos;
	/// <summary>
	/// Index of the first row in view, worked out in ScrollDisp from the normalized scroll
	/// position; it keeps its last value while the position is outside 0..1.
	/// </summary>
	public int   eScrollTop;

	public AchievementPanelInfo eAchievementAll;
	public Text eAllReceiveButtonText;

	[SerializeField]
	private AchievementDialog.ListType				e_ListType = AchievementDialog.ListType.NONE;


	// ページ
	private int				m_pagetop = 0;		// 表示開始インデックス
	private int				m_pagenow = 0;		// 現在のページ
	private int				m_pagemax = 0;		// ページ最大数
	/// <summary>
	/// Row count of the current list; ScrollDisp binds no row at or past it.
	/// </summary>
	private int				m_page_listnum  = 0;
	/// <summary>
	/// Share of the normalized scroll range taken by one row, 1 / row count; 20 rows give 0.05.
	/// </summary>
	private float			m_page_per_val  = 1.0f;
	/// <summary>
	/// Top row seen on the previous pass; ScrollDisp rebinds only when it differs, and -1 forces
	/// every pooled panel to be checked.
	/// </summary>
	private int				m_scroll_top_old = 0;
	/// <summary>
	/// Set by the page buttons and consumed in Update, so the page rebuild runs in the frame update
	/// and not inside the click handler.
	/// </summary>
	private bool			m_is_left  = false;
	private bool			m_is_right = false;

	//--------------------------------------------------
	public delegate void SelectedAchievement(int _id);

	public void SetSelectAchievementCallback(SelectedAchievement eventMethod)
	{
		m_CallSelectAchievement = eventMethod;
	}

	private SelectedAchievement m_CallSelectAchievement = null;

	/// <summary>
	/// Pool of reused row panels; row r is always drawn by entry r modulo the pool size.
	/// </summary>
	private List<GameObject>				m_objectList = new List<GameObject>();
	/// <summary>
	/// Header and divider objects created for the All list; scrolling never rebinds them.
	/// </summary>
	private List<GameObject>				m_TopObjectList = new List<GameObject>();
	private List<int>						m_AchievementIdList = new List<int>();
	//--------------------------------------------------

	//振り分け
	public enum PanelType {
		Top  = 0,	//ページ上部パネル
		Bar,		//ページ区切りパネル
		Normal,		//アチーブメント
	};
	//振り分け用データ
	public struct PanelData {
		public PanelType panelType;
		public int achievementid;
		public float ypos;
	};
	/// <summary>
	/// One entry per normal row with its id and precomputed y, indexed by row number when panels
	/// are rebound.
	/// </summary>
	private List<PanelData> m_paneldata_list = new List<PanelData> ();

	//--------------------------------------------------


	public void Awake()
	{
		string txt = string.Empty;
		if (e_ListType == AchievementDialog.ListType.All && eAllReceiveButtonText != null) {//一括受取りボタンのテキスト変更 
			txt = "MSG_ACHIEVEMENT_B_GET";
			txt = TextDataManager.Change(txt);
			eAllReceiveButtonText.text = txt;
		}

	}

    public void OnEnable()
    {
        // Coming back into view the list jumps to the top, and setting the old top to -1 makes
        // this ScrollDisp call recheck every pooled panel.
        if (m_paneldata_list != null && m_paneldata_list.Count > 0)
        {
			eScrollTop = 0;
			m_scroll_top_old = -1;
			eScrollRect.verticalNormalizedPosition = 1.0f;	//リストの開始位置をセット
											
			ScrollDisp();
        }
    }
    public void OnDestroy()
    {
        ResetList();
    }
    public void ClickLeftButton()
    {
        m_is_left = true;
        Sound.PlayCancelSE();
    }
    public void ClickRightButton()
    {
        m_is_right = true;
        Sound.PlayCancelSE();
    }

	void Update()
	{
		// ScrollDisp runs first each frame; a page change after it rebuilds the list, which resets
		// the scroll state.
		ScrollDisp();

		if (m_is_left) {
			m_pagenow--;
			// The page is clamped into 0..m_pagemax-1, so pressing past either end rebuilds the
			// same page.
			if (m_pagenow < 0) {
				m_pagenow = 0;
			}
			SetListPageData();
			SetPageNumber();
			m_is_left = false;

		} else if (m_is_right) {
			m_pagenow++;
			if (m_pagenow >= m_pagemax) {
				m_pagenow = m_pagemax - 1;
			}
			SetListPageData();
			SetPageNumber();
			m_is_right = false;
		}


	}

	public void ResetList()
	{
		m_objectList.Clear();
		m_TopObjectList.Clear();
		m_paneldata_list.Clear();

		// Every child of the scroll content is destroyed, pooled rows and header objects alike;
		// Unity carries out Destroy at the end of the frame.
		foreach ( Transform ch in eScrollView.transform) {
			GameObject.Destroy( ch.gameObject );
		}
	}

	public void GetAllList2SetList()
	{
		m_AchievementIdList.Clear();

		List<int> all_list = new List<int> ();

		//指定カテゴリのアチーブメントリストを作成
		foreach (AchievementsData aData in AchievementsDataManager.AllData) {

			if (aData == null) {
				continue;
			}

			all_list.Add (aData.id);
		}

		GetIdList2SetList (all_list);
	}

	/// <summary>
	/// Replaces the whole id list and restarts at the first page. With a page label there are count
	/// / PAGE_PANEL_NUM + 1 pages, so 65 ids give 2 + 1 = 3; without a label, paging is off and
	/// every id is listed at once.
	/// </summary>
	public void GetIdList2SetList(List<int> _idlist, bool isFixScrollPosition=false)
	{
		m_AchievementIdList = _idlist;

		RectTransform rectTransform = eScrollView.GetComponent<RectTransform>();

		Vector2 vector = rectTransform.anchoredPosition;

		m_pagenow  = 0;
		m_pagetop  = 0;
		if (ePageNumber00 != null) {

			m_pagemax = m_AchievementIdList.Count / PAGE_PANEL_NUM;
			m_pagemax++;

			SetListPageData();
			SetPageNumber();

		} else {
			m_pagemax = 0;
			SetListData(m_AchievementIdList);
		}

		// SetListData moves the content back to the top, so the saved anchored position is put
		// back and the normalized position clamped into 0..1.
		if (isFixScrollPosition) {
			rectTransform.anchoredPosition = vector;
			eScrollRect.verticalNormalizedPosition = Mathf.Clamp01(eScrollRect.verticalNormalizedPosition);
		}
	}

	public void SetListPageData()
	{
		// Page index 1 starts at id 30 and takes up to 30 ids, fewer on the last page.
		m_pagetop  = m_pagenow * PAGE_PANEL_NUM;
		
		List<int>	list = new List<int> ();
		for (int ofs = 0; ofs < PAGE_PANEL_NUM; ofs++) {
			int num = m_pagetop + ofs;
			if (num >= m_AchievementIdList.Count) {
				break;
			} else {
				list.Add( m_AchievementIdList[num] );
			}
		}

		SetListData(list);
	}

	public void SetPageNumber()
	{
		if (ePageNumber00 != null) {
			string txt = "MSG_ACHIEVEMENT_T_PAGES";
			txt = TextDataManager.Change(txt);
			txt = string.Format(txt, m_pagenow + 1, m_pagemax);
			ePageNumber00.text = txt;
		}
		
		//ページめくりボタン
		bool b0 = (m_pagenow == 0) ? false : true;
		bool b1 = (m_pagenow < m_pagemax - 1) ? true : false;
		
		if (ePageLeft != null) {
			ePageLeft.SetActive(b0);
		}
		
		if (ePageRight != null) {
			ePageRight.SetActive(b1);
		}
		
	}

	public void SetListData(List<int> _data_list)
	{
		float ypos = -0.0f;
		float padyoffs = 0.0f;
		float cy = 0.0f;
		int num = 0;
		float barheight = 0.0f;

		ResetList();

		if (_data_list == null) {
			return;
		}

		// ヴュー再計算
		//-------------------------------------------------------------
		RectTransform viewrect = eScrollView.GetComponent<RectTransform>();
		viewrect.sizeDelta = new Vector2( viewrect.sizeDelta.x, 0.0f );
		
		// Rows are placed by hand from the grid's metrics: with padding.top 10, cell height 100
		// and spacing 10, the first row sits at y -10 and each next one 110 lower.
		GridLayoutGroup layout = eScrollView.GetComponent<GridLayoutGroup>();
		if (layout != null) {

			padyoffs = layout.padding.top;

			ypos = layout.padding.top;
			cy = layout.cellSize.y + layout.spacing.y;
		}

		if (e_PanelBarObjectPrefab != null) {
			RectTransform rect = e_PanelBarObjectPrefab.GetComponent<RectTransform>();
			barheight = (rect != null) ? rect.sizeDelta.y : 0.0f;
		}
		//--------------------------------------------------

		List<AchievementsData> normal_list = new List<AchievementsData>();
		//初回のタイトルだけは1ページ目のみの表示として強制表示する(本来は別リストにとっておいてリスト作成後に加算する)
		foreach (int i in _data_list) {
            
			AchievementsData andata = AchievementsDataManager.Get( i );
			if (andata == null) {
				continue;
			}
			// In the All list a STELLA-category entry does not become a row; it adds a header
			// panel and a titled divider bar at the current height, and the grid layout is
			// switched off so these hand-set positions hold.
			if (andata.category == (int)GameDefine.ACHIEVEMENT_CATEGORY.STELLA 
				&& e_ListType == AchievementDialog.ListType.All) {

				layout.enabled = false;

				for (int j = 0; j <= 1; j++) {


					float y = 0.0f;
					if (j == 0) {
						y = -ypos;
						ypos += cy;

						GameObject obj = GameObject.Instantiate(e_PanelTopObjectPrefab);

						obj.transform.SetParent( eScrollView.transform, false );

						m_TopObjectList.Add(obj);

						obj.SetActive(true);

						AchievementPanelInfo info = obj.GetComponent<AchievementPanelInfo>();

						PanelDataSet(info, -2, andata.id, y);

					} else {

						y = -ypos;
						// The bar moves the running height by its own height plus the top padding,
						// not by a row step.
						ypos += barheight + padyoffs;

	                    GameObject obj = GameObject.Instantiate(e_PanelBarObjectPrefab);
	                    obj.transform.SetParent(eScrollView.transform, false);
						
						m_TopObjectList.Add(obj);
						
						//テキスト挿入
						GameObject objForText = obj.transform.Find("ImageBar/Text").gameObject;
						if (objForText != null) {
							string title = "MSG_ACHIEVEMENT_T_HEADLINE";
							title = TextDataManager.Change(title);
							Text text = objForText.GetComponent<Text>();
							if (text != null) {
								text.text = title;
							}
						}
	                    obj.SetActive(true);

						RectTransform rect = obj.GetComponent<RectTransform>();
						rect.localPosition = new Vector2(0, y);
					}
				}
			} else {
				normal_list.Add (andata);
			}
		}

		//残りの項目
		foreach (AchievementsData andata in normal_list) {

			// ヴュー再計算
			//-------------------------------------------------------------
			float y = -ypos;
			ypos += cy;
			//-------------------------------------------------------------

			PanelData pdata;
			pdata.panelType = PanelType.Normal;
			pdata.achievementid = andata.id;
			pdata.ypos = y;

			//個別情報をリストに格納
			m_paneldata_list.Add (pdata);

			// With paging on, the loop stops once the count passes PAGE_PANEL_NUM.
			num++;
			if (m_pagemax > 0
			    && num > PAGE_PANEL_NUM) {
				break;
			}
		}

		// 画面に表示できるオブジェクト数を取得し、ソースオブジェクトから生成
		//-------------------------------------------------------------
		int max = MAX_DRAW_NUM;
		// Only min(rows, MAX_DRAW_NUM) panels are created, so 20 rows get 8 objects and 5 rows get
		// 5; they start bound to rows 0 upward.
		if (num < MAX_DRAW_NUM) {
			max = num;
		}
		
		//必要数のパネルを生成
		for (int i = 0; i < max; i++) {
			GameObject obj = GameObject.Instantiate(ePanelObjectPrefab);
			obj.transform.SetParent( eScrollView.transform, false );

			m_objectList.Add(obj);
			
			obj.SetActive(true);
			
			AchievementPanelInfo info = obj.GetComponent<AchievementPanelInfo>();

			//個別情報セット
			PanelDataSet(info, i);
		}
		
		//リスト領域の保存
		viewrect.sizeDelta = new Vector2( viewrect.sizeDelta.x, ypos);
		
		//リストを先頭へ移動
		Vector2 pos = viewrect.anchoredPosition;
		pos.y = 0.0f;
		viewrect.anchoredPosition = pos;
		
		//リスト制御はこれを見て呼び出している
		RectTransform mask = eScrollRect.transform.gameObject.GetComponent<RectTransform>();
		// Scrolling and the scrollbar are turned off when the content fits inside the viewport.
		bool f = (ypos > mask.rect.height) ? true : false;
		eScrollRect.enabled = f;
		eScrollbar.SetActive(f);
		
		if (eScrollRect != null) {
			eScrollRect.verticalNormalizedPosition = 1.0f;	//リストの開始位置をセット
			m_page_per_val   = 1.0f;
			if (num > 0) {
				m_page_per_val = (1.0f / (float)num);		//リスト1個分は全体を1としたときどのくらいか
			}
			m_page_listnum  = num;
			
			// Top and old top are both 0, so ScrollDisp leaves the freshly bound panels alone
			// until the list actually scrolls.
			eScrollTop = 0;
			m_scroll_top_old = 0;
		}
		
		normal_list.Clear ();
		normal_list = null;
	}

	//表示個別情報セット
	private void PanelDataSet(AchievementPanelInfo info,  int _num)
	{
		// Indexes past the stored rows leave the panel as it was.
		if (_num >= m_paneldata_list.Count) {
			return;
		}

		int achievementid = m_paneldata_list[_num].achievementid;
		float ypos = m_paneldata_list[_num].ypos;
		
		PanelDataSet (info, _num, achievementid, ypos);
	}

	//アチーブメント設定
	private void PanelDataSet(AchievementPanelInfo info,  int _num, int _id, float _ypos)
	{
		GetAchievement gdata = null;
		AchievementStatus sdata = null;

		// Without the dialog both records stay null, so the panel shows the ARRIVAL state with
		// zero progress.
		if (eAchievementScene != null) {
			gdata = eAchievementScene.GetDataGetAchievement( _id );
			sdata = eAchievementScene.GetDataAchievementStatus( _id );
		}

		info.e_ListNo = _num;
		info.SetPos( 0, _ypos );
		info.SetButtonEvent(CallbackOnClickButton);
		info.SetParams (_id, gdata, sdata, e_ListType);
	}

	//スクールビューの表示位置から表示パネルの変更
	private void ScrollDisp()
	{
		if (eScrollRect == null) {
			return;
		}

        eScrollVpos = eScrollRect.verticalNormalizedPosition;
		// Overscroll outside 0..1 keeps the previous top. At a position of 0.5 with 20 rows, (1 -
		// 0.5) / 0.05 = 10, so row 10 is the top.
		if (eScrollVpos >= 0.0f && eScrollVpos <= 1.0f) {
	        float vv = 0.0f;
	        if (m_page_per_val > 0) {
	            vv = (1.0f - eScrollVpos) / m_page_per_val;
	        }
	        
	        eScrollTop = (int)vv;
		}
        
		if (m_scroll_top_old != eScrollTop) {

			int maxnum = m_objectList.Count;
			
			//更新（スクロールが動いている時のみ内部パネルを更新する）
			for (int i = 0; i < maxnum; i++) {
                int num = eScrollTop - 2 + i; //eScrollTopは小数点以下切捨て、-2は一画面を2パネルとしているのを表現するためのもの
				if( e_ListType == AchievementDialog.ListType.All ){
					num--;	//先頭に用意しているタイトル描画用のパネルの表示位置分ずらす
				}

                //index取得
                if (num < 0 || m_page_listnum <= num) {
                    continue;//android注意（continueの位置）
                }
                
                // With a top of 10 and 8 panels, rows 8..15 are bound (7..14 in the All list), and
                // row 13 goes to slot 13 % 8 = 5. Because each row has a fixed slot, scrolling by
                // one row rebinds only one panel.
                int objofs = num % maxnum; //続けて移動してもindexが(0～(要素数-1))の値になるようにする
                
                AchievementPanelInfo info = m_objectList[objofs].GetComponent<AchievementPanelInfo>();

                if (info.e_ListNo == num) {
                    continue; //同じインデックスを持っている場合は変更しない
                }
                
                PanelDataSet(info,num);
			}
		}
		m_scroll_top_old = eScrollTop;
	}

	/// <summary>
	/// Registered on every panel; forwards the id to the selection callback if one is set.
	/// </summary>
	public void CallbackOnClickButton(int _id)
	{
		if (m_CallSelectAchievement != null) {
			m_CallSelectAchievement(_id);
		}

	}

	/// <summary>
	/// Returns the pooled panel in that slot, or null when the slot does not exist; once the list
	/// has scrolled, the slot is not the row index.
	/// </summary>
	public GameObject GetPanelObject(int ofs)
	{
		if (m_objectList != null
		    && m_objectList.Count > ofs) {
			return m_objectList[ofs];
		}
		return null;
	}
};
