/*
 * Shows a scrollable list of clickable rows cloned from a hidden template and closes as soon as a
 * row is picked or close is pressed. OpenWindow resets the cancel flag and selection and registers
 * the window with BackButtonManager. Add clones one ChoicePanel per string and gives it its index,
 * and a click calls Select, which records that index and closes. There is no callback, so callers
 * poll IsEnd, then IsCancel and GetSelectedIndex. Select is virtual and closeWindow is protected,
 * so subclasses can change what a pick does.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using System;


public class ChoiceWindow : MonoBehaviour 
{
	public enum TitleType
	{
		CLUB_NICKNAME ,
		CLUB_PHRASE ,
		ZENDESK_MENU ,
		NUM ,
	}
	
	public GameObject	e_ObjChoicePanel				=null;
	public GameObject	e_ObjScrollArea					=null;
	public GridLayoutGroup	e_LayoutScrollArea			=null;
	public RectTransform	e_RectTransScrollArea		=null;
	public RectTransform	e_RectTransScrollMask		=null;
	public ScrollRect		e_ScrollRect				=null;
	public GameObject	e_ObjScrollBar					=null;
	public Text			e_TextTitle						=null;
	public Text			e_TextSubTitle					=null;
	
	
	/// <summary>
	/// Protected so that subclasses can set it in their own Select.
	/// </summary>
	protected int			m_selectedIndex		= 0;
	private bool							m_isCancel			= false;
	private	List<ChoicePanel>				m_choicePanelList	= new List<ChoicePanel>();

	void Start()
	{
		e_ObjChoicePanel.SetActive( false );
	}
	
	void Update()
	{
		BackButtonManager.Instance.BackButtonProc( this.gameObject, OnClickCloseBtn );
	}
	
	public bool IsEnd()
	{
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
	
	/// <summary>
	/// Closing right away makes a single click both the choice and the end of the window.
	/// </summary>
	public virtual void Select( int index )
	{
		m_selectedIndex = index;
		closeWindow();
	}

	public void OnClickCloseBtn()
	{
		Sound.PlayCancelSE();
		m_isCancel = true;
		closeWindow();
	}

	public void Close()
	{
		// Unlike OnClickCloseBtn, this closes without a sound and leaves the cancel flag false.
		closeWindow();
	}
	
	public void OpenWindow()
	{
		m_isCancel = false;
		m_selectedIndex = 0;
		gameObject.SetActive( true );
		BackButtonManager.Instance.AddList( this.gameObject, false );
	}
	
	public void SetTitle( TitleType type )
	{
		string title = string.Empty;
		switch( type )
		{
		case TitleType.CLUB_NICKNAME:
			{
				title = TextDataManager.Change( "MSG_TITLESELECT_T_TITLE" );
			}
			break;
			
		case TitleType.CLUB_PHRASE:
			{
				title = TextDataManager.Change( "MSG_SALUTATIONSELECT_T_TITLE" );
			}
			break;
			
		case TitleType.ZENDESK_MENU:
			{
				title = TextDataManager.Change( "MSG_ZENDESK_01" );
			}
			break;
		}
		
		if( e_TextTitle != null )e_TextTitle.text = title;
	}
	
	public void SetSubTitle( string sub_title )
	{
		e_TextSubTitle.text = sub_title;
	}
	
	public void Add( string text )
	{
		if( text == null ) return;
		
		GameObject obj = GameObject.Instantiate( e_ObjChoicePanel ) as GameObject;
		obj.transform.SetParent( e_ObjScrollArea.transform, false );
		obj.SetActive( true );
		
		ChoicePanel panel = obj.GetComponent<ChoicePanel>();
		panel.SetWindow( this, m_choicePanelList.Count );
		panel.SetName( text );
		
		m_choicePanelList.Add( panel );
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
		// Each row counts its cell and one spacing: with cell 100, spacing 10 and 3 rows the
		// height is 330, raised to the mask height when shorter.
		float height = ( e_LayoutScrollArea.cellSize.y + e_LayoutScrollArea.spacing.y ) * m_choicePanelList.Count;
		if( height <= e_RectTransScrollMask.sizeDelta.y )
		{
			height = e_RectTransScrollMask.sizeDelta.y;
			is_scroll_enable = false;
		}
		
		e_RectTransScrollArea.sizeDelta = new Vector2( e_RectTransScrollArea.sizeDelta.x, height );
		
		setEnableScroll( is_scroll_enable );
		
		e_ScrollRect.verticalNormalizedPosition = 1.0f;
	}
	
	private void setEnableScroll( bool enable )
	{
		e_ObjScrollBar.SetActive( enable );
	}
	
	protected void closeWindow()
	{
		BackButtonManager.Instance.DeleteList( this.gameObject );
		
		foreach( Transform child in e_ObjScrollArea.transform )
		{
			// Only clones of a template named InfoPanel match, because Instantiate appends
			// "(Clone)"; the template itself stays.
			if( child.name == "InfoPanel(Clone)" )
			{
				Destroy( child.gameObject );
			}
		}

		m_choicePanelList.Clear();
		updateScrollArea();
		gameObject.SetActive( false );
	}
}
