/*
 * Shows a scrollable list of toggle rows cloned from a hidden template, lets the user pick one,
 * and confirms with OK or dismisses with close. OpenWindow resets the cancel flag and selection,
 * stores an optional callback and registers the window with BackButtonManager. Add or SnsAdd then
 * clone rows and give each one its index, so a row's toggle can call Select back. Select turns on
 * only the toggle at the chosen index. Either button destroys the rows, invokes the callback with
 * the button and the selected index, and deactivates the window; callers without a callback can
 * poll IsEnd, IsCancel and GetSelectedIndex instead.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using System;


public class ChoiceOkWindow : MonoBehaviour 
{
	public enum ButtonType
	{
		OK = 0 ,
		CLOSE ,
		NUM ,
	}
	public enum TitleType
	{
		NATIONALITY = 0 ,
		SEARCH_CATEGORY ,
		COUTRY ,
		CITY ,
		HOMETOWN ,
		SORT_CATEGORY ,
		LAST_PLAY_TIME ,
		CLUB_LEVEL ,
		LANGUAGE ,
		STANCE ,
		SNS_DISPLAY ,
		REFINE ,
		NUM ,
	}

	public GameObject	e_ObjChoiceOkPanel				=null;
	public GameObject	e_ObjScrollArea					=null;
	public GridLayoutGroup	e_LayoutScrollArea			=null;
	public RectTransform	e_RectTransScrollArea		=null;
	public RectTransform	e_RectTransScrollMask		=null;
	public ScrollRect		e_ScrollRect				=null;
	public GameObject	e_ObjScrollBar					=null;
	public Text			e_TextTitle						=null;
	public Text			e_TextSubTitle					=null;
	public Text			e_TextInfo						=null;


	/// <summary>
	/// Reset to 0 by OpenWindow; it is passed to the close callback and used by SetScrollPosition.
	/// </summary>
	private int								m_selectedIndex		= 0;
	private bool							m_isCancel			= false;
	private	List<ChoiceOkPanel>				m_panelList			= new List<ChoiceOkPanel>();
	private	Action<ButtonType, int>			m_closeCallback		= null;

	void Start()
	{
		// Hides the template row, so only its clones, which Add activates, appear in the list.
		e_ObjChoiceOkPanel.SetActive( false );
	}

	void Update()
	{
		// Passes OnClickCloseBtn as this window's handler on each frame the window is active.
		BackButtonManager.Instance.BackButtonProc( this.gameObject, OnClickCloseBtn );
	}
	
	public bool IsEnd()
	{
		// Closing deactivates the GameObject, so this turns true once either button has been
		// handled.
		return ( gameObject.activeSelf == false );
	}

	public bool IsCancel()
	{
		return m_isCancel;
	}

	public int GetSelectedIndex()
	{
		return m_selectedIndex;
	}

	public void Select( int index, bool is_play_se = false )
	{
		// The sound plays only when the choice changes on a user toggle; calls that keep the
		// default false stay silent.
		if( m_selectedIndex != index && is_play_se ) Sound.PlayDecideSE();
		
		m_selectedIndex = index;
		// Row indices match list positions because Add gives each panel the list count before
		// appending it.
		for( int i=0; i<m_panelList.Count; ++i )
		{
			m_panelList[i].e_Toggle.isOn = ( index == i );
		}
	}
	
	public void OnClickOkBtn()
	{
		Sound.PlayDecideSE();
		closeWindow( ButtonType.OK );
	}
	
	public void OnClickCloseBtn()
	{
		Sound.PlayCancelSE();
		// Only the close path sets the cancel flag; OK leaves it at the false set by OpenWindow.
		m_isCancel = true;
		closeWindow( ButtonType.CLOSE );
	}

	public void OpenWindow( Action<ButtonType, int> btn_callback = null )
	{
		m_isCancel = false;
		m_selectedIndex = 0;
		m_closeCallback = btn_callback;
		gameObject.SetActive( true );
		BackButtonManager.Instance.AddList( this.gameObject, false );
	}

	public void SetTitle( TitleType type )
	{
		string title = string.Empty;
		switch( type )
		{
		case TitleType.NATIONALITY:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SEARCH_TITLE_NATIONALITY" );
			}
			break;

		case TitleType.SEARCH_CATEGORY:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SEARCH_TITLE_CATEGORY" );
			}
			break;

		case TitleType.COUTRY:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SEARCH_TITLE_COUNTRY" );
			}
			break;

		case TitleType.CITY:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SEARCH_TITLE_CITY" );
			}
			break;

		case TitleType.HOMETOWN:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SEARCH_TITLE_HOMETOWN" );
			}
			break;

		case TitleType.SORT_CATEGORY:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SORT_TITLE_CATEGORY" );
			}
			break;

		case TitleType.LAST_PLAY_TIME:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SORT_TITLE_LASTDATE" );
			}
			break;

		case TitleType.CLUB_LEVEL:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SORT_TITLE_CLUBLV" );
			}
			break;

		case TitleType.LANGUAGE:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_TITLE_LANGUAGE" );
			}
			break;

		case TitleType.STANCE:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_TITLE_STANCE" );
			}
			break;

		case TitleType.REFINE:
			{
				title = TextDataManager.Change( "MSG_TICKET_D_REFINE_TITLE" );
			}
			break;

		case TitleType.SNS_DISPLAY:
			{
				title = TextDataManager.Change( "MSG_COMMON_T_SORT_TITLE_CATEGORY" );
			}
			break;
		}

		// A type without a case, such as NUM, leaves the title empty.
		if( e_TextTitle != null )e_TextTitle.text = title;
	}

	public void SetSubTitle( string sub_title )
	{
		e_TextSubTitle.text = sub_title;
	}

	public void SetInfoText( string info )
	{
		e_TextInfo.text = info;
	}

	public void Add( string text )
	{
		if( text == null ) return;

		// The clone copies the template's inactive state, so it is activated after being placed
		// under the scroll area.
		GameObject obj = GameObject.Instantiate( e_ObjChoiceOkPanel ) as GameObject;
		obj.transform.SetParent( e_ObjScrollArea.transform, false );
		obj.SetActive( true );

		ChoiceOkPanel panel = obj.GetComponent<ChoiceOkPanel>();
		panel.SetWindow( this, m_panelList.Count );
		panel.SetName( text );

		m_panelList.Add( panel );
		// Recomputed for each row, so adding a list of n entries resizes the area n times.
		updateScrollArea();
	}

	public void Add( List<string> text_list )
	{
		if( text_list == null ) return;

		for( int i=0; i<text_list.Count; ++i )
		{
			Add( text_list[i] );
		}
	}
	
	private void updateScrollArea()
	{
		bool is_scroll_enable = true;
		// Rows plus the gaps between them: with cell height 100, spacing 10 and 3 rows, 110 × 3 −
		// 10 = 320. If that fits in the mask, the area takes the mask height and the scrollbar is
		// hidden.
		float height = ( e_LayoutScrollArea.cellSize.y + e_LayoutScrollArea.spacing.y ) * m_panelList.Count - e_LayoutScrollArea.spacing.y;
		if( height <= e_RectTransScrollMask.sizeDelta.y )
		{
			height = e_RectTransScrollMask.sizeDelta.y;
			is_scroll_enable = false;
		}

		e_RectTransScrollArea.sizeDelta = new Vector2( e_RectTransScrollArea.sizeDelta.x, height );

		setEnableScroll( is_scroll_enable );
		
		// A value of 1 is the top of a vertical ScrollRect, so every rebuild shows the first row.
		e_ScrollRect.verticalNormalizedPosition = 1.0f;
	}

	private void setEnableScroll( bool enable )
	{
		e_ObjScrollBar.SetActive( enable );
	}
	
	private void closeWindow( ButtonType btn_type )
	{
		BackButtonManager.Instance.DeleteList( this.gameObject );

		// Instantiate appends "(Clone)" to the template name, so this removes the added rows and
		// keeps the inactive template. Destroy takes effect later in the frame, so the children
		// being iterated stay in place during the loop.
		foreach( Transform child in e_ObjScrollArea.transform )
		{
			if( child.name == "TogglePanel(Clone)" )
			{
				Destroy( child.gameObject );
			}
		}

		m_panelList.Clear();
		updateScrollArea();

		if( m_closeCallback != null)
			m_closeCallback( btn_type, m_selectedIndex );
		// Deactivation comes after the callback, so IsEnd still reports false while the callback
		// runs.
		gameObject.SetActive( false );
	}

	public void SetScrollPosition()
	{
		// Offset of the selected row from the top, capped at the scrollable range. With cell 100,
		// spacing 10, index 5, area 1000 and mask 400: 110 × 5 − 10 = 540, which is under the cap
		// of 600.
		float height = ( e_LayoutScrollArea.cellSize.y + e_LayoutScrollArea.spacing.y ) * m_selectedIndex - e_LayoutScrollArea.spacing.y;
		if( height > e_RectTransScrollArea.sizeDelta.y - e_RectTransScrollMask.sizeDelta.y ) height = e_RectTransScrollArea.sizeDelta.y - e_RectTransScrollMask.sizeDelta.y;
		e_RectTransScrollArea.anchoredPosition = new Vector2( 0f, height );
	}

	/// <summary>
	/// Works like Add but leaves resizing to SnsAdd; it returns false for a null entry so SnsAdd
	/// can count skipped entries.
	/// </summary>
	public bool SnsAddString( string text )
	{
		if( text == null ) return false;
		
		GameObject obj = GameObject.Instantiate( e_ObjChoiceOkPanel ) as GameObject;
		obj.transform.SetParent( e_ObjScrollArea.transform, false );
		obj.SetActive( true );
		
		ChoiceOkPanel panel = obj.GetComponent<ChoiceOkPanel>();
		panel.SetWindow( this, m_panelList.Count );
		panel.SetName( text );
		
		m_panelList.Add( panel );
		return true;
	}
	
	public void SnsAdd( List<string> text_list )
	{
		if( text_list == null ) return;
		int list_count = text_list.Count;
		int add_count = 0;
		
		// Clearing restarts the row indices at 0 for the new entries.
		m_panelList.Clear();
		// Sized once up front for all entries, then again only if null entries were skipped; for
		// example, 5 entries with one null end at 4 rows.
		updateSnsScrollArea( list_count );
		
		for( int i=0; i<text_list.Count; ++i )
		{
			if( SnsAddString( text_list[i] ) ) add_count++;
		}

		if( list_count != add_count ) updateSnsScrollArea( add_count );
		
		// The scroll reset waits for the coroutine instead of happening inside
		// updateSnsScrollArea.
		StartCoroutine( SNSUpdateHeightReset() );
	}
	
	private void updateSnsScrollArea( int count )
	{
		bool is_scroll_enable = true;
		float height = ( e_LayoutScrollArea.cellSize.y + e_LayoutScrollArea.spacing.y ) * count - e_LayoutScrollArea.spacing.y;
		// Unlike updateScrollArea, this counts the grid's top and bottom padding in the height.
		height += e_LayoutScrollArea.padding.top + e_LayoutScrollArea.padding.bottom;
		
		if( height <= e_RectTransScrollMask.sizeDelta.y )
		{
			height = e_RectTransScrollMask.sizeDelta.y;
			is_scroll_enable = false;
		}
		
		e_RectTransScrollArea.sizeDelta = new Vector2( e_RectTransScrollArea.sizeDelta.x, height );
		
		setEnableScroll( is_scroll_enable );
	}
	
	IEnumerator SNSUpdateHeightReset()
	{
		// レイアウトグループ内のmsgを処理してもらう為に、一旦処理をwaitする
		yield return new WaitForEndOfFrame();
		if( e_ScrollRect != null )
		{
			e_ScrollRect.verticalNormalizedPosition = 1.0f;
			
			yield return new WaitForEndOfFrame();
		}
	}

}
