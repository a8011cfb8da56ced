/*
 * Shows union notices one page at a time in a dialog. The owner sets the title, total count and
 * page callback, then adds rows with AddPanel. Page buttons destroy the current rows, update the
 * page label and call the owner with the new zero-based page, which is expected to add that page's
 * rows. The In, Normal and Out states in Update gate all input, and Out always finishes with 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// ユニオン（外交）ログのウィンドウ．
public class UnionLogWindow : Dialog
{
	/// <summary>
	/// Shows one page of union notices. The page buttons ask the owner for another page through
	/// the page callback (the owner then refills the window); close ends with 0.
	/// </summary>
	public delegate void Callback(int page);

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	Text		e_TitleText		=	null;
	public	Text		e_PageText		=	null;
	public	GameObject	e_LogPanelPrefab	=	null;	// ActiveLogPanel
	public	Transform	e_Content		=	null;
	public	GameObject	e_EmptyText		=	null;

	private Callback				m_pageCallback	=	null;
	private int						m_page			=	0;
	private int						m_pageMax		=	0;
	private List<GameObject>		m_panelList		=	new List<GameObject>();
	private STATUS					state			=	STATUS.None;

	public override void Start()
	{
		base.Start();
		state = STATUS.In;
	}

	private void Update()
	{
		switch (state)
		{
			default:
			case STATUS.None:
				break;
			case STATUS.In:
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				Finish( 0);
				break;
		}
	}

	public void SetTitle( string title)
	{
		if( e_TitleText != null)
		{
			e_TitleText.text	=	title;
		}
	}

	/** 全件数：ページ数は1ページの件数（GET_GUILD_NOTICE_NUMBER）で割って切り上げ */
	public void SetTotalCount( int total_count)
	{
		int page_num = GameConstantDataManager.Get( "GET_GUILD_NOTICE_NUMBER" ).intValue;
		// Ceiling division: with 10 notices per page, 25 notices give (25 + 9) / 10 = 3 pages. A
		// non-positive page size gives 0 pages, which blocks every page change.
		m_pageMax = ( page_num > 0) ? ( total_count + page_num - 1) / page_num : 0;
		updatePageText();
	}

	public void SetCallback( Callback callback)
	{
		m_pageCallback	=	callback;
	}

	/** 行を追加 */
	public void AddPanel( GuildNotice notice)
	{
		GameObject obj = Instantiate( e_LogPanelPrefab) as GameObject;
		obj.transform.SetParent( e_Content, false);
		obj.SetActive( true);
		obj.GetComponent<UnionClient.ActiveLogPanel>().SetAllText( notice);
		m_panelList.Add( obj);
		if( e_EmptyText != null)
		{
			e_EmptyText.SetActive( false);
		}
	}

	/** 次のページ */
	public void OnButtonClickNext()
	{
		changePage( m_page + 1);
	}

	/** 前のページ */
	public void OnButtonClickPrev()
	{
		changePage( m_page - 1);
	}

	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		state = STATUS.Out;
	}

	private void changePage( int page)
	{
		// Out-of-range pages, a missing callback or a dialog not in Normal are ignored, so Prev on
		// the first page and Next on the last do nothing.
		if( state != STATUS.Normal || page < 0 || page >= m_pageMax || m_pageCallback == null)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_page = page;
		foreach( GameObject panel in m_panelList)
		{
			Destroy( panel);
		}
		m_panelList.Clear();
		updatePageText();
		m_pageCallback( m_page);
	}

	private void updatePageText()
	{
		if( e_PageText != null)
		{
			// The page is shown one-based and the total is at least 1, so an empty log reads 1/1.
			e_PageText.text	=	string.Format( "{0}/{1}", m_page + 1, Mathf.Max( m_pageMax, 1));
		}
	}
}
