/*
 * Tracks zero-based paging for a player list and shows it on screen as one-based numbers. Init and
 * ChangeTotal derive the last page index from a total count and a page size. The prev/next
 * handlers move the index and start the supplied callback coroutine with the new index.
 * SetPageData clears the panel manager's list and, in its coroutine form, refills it from a given
 * player list. CheckBtn hides whichever arrow cannot move further.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PageManager : MonoBehaviour {
	public Text	eCurrentPage;
	public Text	eMaxPage;
	public Button	ePrevPage;
	public Button	eNextPage;
	public StockyardPanelManager	ePanelManager;
    public GameObject e_SortFilteringObj;

	private int		m_currentPage;
	private int		m_maxPage;
	private int		m_displayNum;

	public int CurrentPage {
		get { return m_currentPage; }
		set {
			m_currentPage	= value;
			eCurrentPage.text	= ( m_currentPage + 1 ).ToString( );
		}
	}

	public int MaxPage {
		get { return m_maxPage; }
		set {
			m_maxPage	= value;
			eMaxPage.text	= ( m_maxPage + 1 ).ToString( );
		}
	}

	public delegate IEnumerator RequestCallback( int _index );
	private	RequestCallback		m_callback;

    void OnDestroy()
    {
        eCurrentPage = null;
        eMaxPage = null;
        ePrevPage = null;
        eNextPage = null;
        ePanelManager = null;
        m_callback = null;
    }

	public void Init( bool _sell_mode, int _total, RequestCallback _cb, int _display_num = 100 ) {
		m_callback	= _cb;
		m_displayNum	= _display_num;

        // The last index comes from integer division. For example, a total of 250 with 100 per
        // page gives 249 / 100 = 2, shown as 3. A total of 0 gives -1 / 100 = 0, because division
        // truncates toward zero.
        int max_page = ( _total - 1 ) / m_displayNum;
		MaxPage	= ( max_page < 0 ) ? 0 : max_page;
		CurrentPage	= 0;

		CheckBtn( );

		ePanelManager.mIsModeSell	= _sell_mode;
	}

    public void ChangeTotal(int _total)
    {
        // The page size stays 0 until Init sets it; returning here avoids dividing by zero.
        if (m_displayNum == 0)
        {
            return;
        }
        int max_page = (_total - 1) / m_displayNum;
        MaxPage = ( max_page < 0 ) ? 0 : max_page;

		// Keeps the current page inside the new range when the total shrinks.
		if( CurrentPage > MaxPage ) {
			CurrentPage	= MaxPage;
		}

        CheckBtn();
    }

	public IEnumerator SetPageData( int _index, System.Collections.Generic.List<Player> _list ) {
		if( _index < 0 || _index > m_maxPage || _list == null ) {
			yield break;
		}

		CurrentPage	= _index;
		ePanelManager.ResetList( );

		CheckBtn( );

		yield return StartCoroutine( ePanelManager.SetListData( _list ) );
		yield break;
	}

	public void SetPageData( int _index ) {
		if( _index < 0 || _index > m_maxPage ) {
			return;
		}
		CurrentPage	= _index;
		ePanelManager.ResetList( );

		CheckBtn( );
	}

	public void AddPlayer( Player player ) {
		ePanelManager.SetPlayer( player );
	}

	void CheckBtn( ) {
        if (m_maxPage == 0)
        {
            ePrevPage.gameObject.SetActive( false );
            eNextPage.gameObject.SetActive( false );
        }
		else if( CurrentPage == 0 ) {
			ePrevPage.gameObject.SetActive( false );
			eNextPage.gameObject.SetActive( true );
		}
		else if( CurrentPage == m_maxPage ) {
			ePrevPage.gameObject.SetActive( true );
			eNextPage.gameObject.SetActive( false );
		}
		else {
			ePrevPage.gameObject.SetActive( true );
			eNextPage.gameObject.SetActive( true );
		}
	}

	public void Reset( ) {
        CurrentPage = 0;
        MaxPage = 0;
		ePanelManager.ResetList( );

		CheckBtn( );
	}

	public void OnClickPrevPage( ) {
		if( CurrentPage > 0 ) {
			// The index changes before the callback starts, so the coroutine receives the page
			// being moved to.
			CurrentPage--;
			if( m_callback != null ) {
				StartCoroutine( m_callback( CurrentPage ) );
			}

			CheckBtn( );
		}
	}

	public void OnClickNextPage( ) {
		if( CurrentPage < m_maxPage ) {
			CurrentPage++;
			if( m_callback != null ) {
				StartCoroutine( m_callback( CurrentPage ) );
			}

			CheckBtn( );
		}
	}

    public void ReseScrollPosition()
    {
        ePanelManager.ResetScrollPosition();
    }

    public void UpdateSortFiltering( bool is_filtering ) {
        e_SortFilteringObj.SetActive( is_filtering );
    }
}
