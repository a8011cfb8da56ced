/*
 * Builds the stockyard player list, choosing a sell panel prefab or a stock panel prefab from the
 * sell-mode flag. Panels are instantiated only up to the scroll's display limit, and players past
 * it are handed to the scroll as plain data through AddPlayer. SetListData is a coroutine: it
 * first creates the visible panels inactive, then activates them and fills their display one per
 * frame. mIsModeSell must be set before SetPlayer or SetListData runs, because both read it for
 * every panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StockyardPanelManager : PlayerPanelManager
{
	private bool m_isModeSell = false;
    public bool mIsModeSell
    {
		get{return m_isModeSell;}
		set{m_isModeSell = value;}
    }
    
    public GameObject eSellPlayerPanel;

    public SellListManager eSellManager;

    protected override void OnDestroy()
    {
	    eSellPlayerPanel	= null;
		eSellManager		= null;
		base.OnDestroy();
    }

    public override void SetPlayer ( Player _player )
    {	
	    GameObject obj = null;
    	    
		// When IsPanelLimitOver reports true, the player is stored in the scroll as data only and
		// no panel object is created.
		if(eScroll.IsPanelLimitOver())
		{
			eScroll.AddPlayer ( _player );
		}
		else
		{
			if(mIsModeSell)
			{
				obj = Instantiate ( eSellPlayerPanel ) as GameObject;

				PlayerSellPanel panel = obj.GetComponent<PlayerSellPanel>();
				// Only the sell panel gets eSellManager linked, and this happens before its player
				// is set; the stock panel path has no such step.
				panel.SetAddInfo ( eSellManager, true );

				panel.SetPlayer ( _player, PlayerPanelBase.Category.Invalid, true );
				eScroll.AddPanel ( panel );
			}
			else
			{
				obj = Instantiate ( ePlayerPanel ) as GameObject;

				StockPanel panel = obj.GetComponent<StockPanel>();
				panel.SetPlayer ( _player, PlayerPanelBase.Category.Invalid, true );
				eScroll.AddPanel ( panel );
			}
		}
    }

    /// <summary>
    /// A null or empty list ends the coroutine at once without touching the scroll.
    /// </summary>
    public IEnumerator SetListData ( List<Player> _list )
    {	
	    
	    //表示枠分のパネルを用意し、残りは選手データとして追加する。パネルは1フレームずつ表示する
	    if(null != _list && 0 < _list.Count )
	    {		    
			List<GameObject> ownerObjs = new List<GameObject>();
		    List<PlayerSellPanel> sellOwnerPanels = new List<PlayerSellPanel>();
		    List<StockPanel> ownerPanels = new List<StockPanel>();
		    
		    // dispCount is the smaller of the list size and eLimitCount; for example, 25 players
		    // with a limit of 10 give 10 panels and 15 AddPlayer entries.
		    int dispCount = ( _list.Count > eScroll.eLimitCount ) ? eScroll.eLimitCount : _list.Count ;
		    GameObject obj = null;
	    	for ( int i = 0; i < _list.Count; ++i )
	    	{
		    	if( i < dispCount )
		    	{
					if(mIsModeSell)
					{
						obj = Instantiate ( eSellPlayerPanel ) as GameObject;
						ownerObjs.Add(obj);

						PlayerSellPanel panel = obj.GetComponent<PlayerSellPanel>();
						sellOwnerPanels.Add ( panel );

						panel.SetAddInfo ( eSellManager, true );

						// Panels start inactive and receive only the player through SetPlayerOnly;
						// their display parameters are applied later, in the second loop.
						obj.SetActive ( false );
						panel.SetPlayerOnly ( _list[i], PlayerPanelBase.Category.Invalid );
						eScroll.AddPanel ( panel );
					}
					else
					{
						obj = Instantiate ( ePlayerPanel ) as GameObject;
						ownerObjs.Add(obj);

						StockPanel panel = obj.GetComponent<StockPanel>();
						ownerPanels.Add ( panel );

						obj.SetActive ( false );
						panel.SetPlayerOnly ( _list[i], PlayerPanelBase.Category.Invalid );
						eScroll.AddPanel ( panel );
					}
		    	}
		    	else
		    	{
					eScroll.AddPlayer ( _list[i] );
		    	}
		    }
		    
		    // ownerObjs and the list for the current mode hold dispCount entries in the same
		    // order, so index i refers to the same panel in both. mIsModeSell must not change
		    // while the coroutine runs, since the list is picked again here.
		    for(int i=0; i<dispCount; ++i)
		    {
			    ownerObjs[i].SetActive(true);
			    
				if(mIsModeSell)
					sellOwnerPanels[i].SetDispPlayerParams();
				else
					ownerPanels[i].SetDispPlayerParams();

				// Yielding after each panel spreads the activation over frames, one panel per
				// frame.
				yield return null;
		    }
		
		    ownerObjs.Clear();
		    ownerObjs = null;
		    sellOwnerPanels.Clear();
		    sellOwnerPanels = null;
		    ownerPanels.Clear();
		    ownerPanels = null;
	    }
    }

    public void ResetScrollPosition()
    {
	    eScroll.ResetPosition();
    }
}
