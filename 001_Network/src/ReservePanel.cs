/*
 * Makes a drop target that accepts a player panel dragged from the stock list. IconAction sends a
 * stock request built from the dragged player, the saved sort and filter settings, and the list
 * offset. On a usable reply it animates the panels, rebuilds the stockyard list and fetches the
 * user team. The team update calls ChangePanel, which enables or disables this panel by comparing
 * owned footballers with the club level's limit. The disabled case and both outcomes of the
 * response report back through CallAfterAction, passing true when the action did not go through.
 */
using UnityEngine;
using System.Linq;

using UnityEngine.UI;

[RequireComponent( typeof( Animator ) )]
public class ReservePanel : IconPanel {

	public Stockyard eStockyard;
	public GameObject	eArrowObject;

	public Text				eLabel;

	protected Image			m_img;
	protected Sprite		m_sprite;

	public Sprite 	eOffSprite;

    protected override void awake( ) {
		// The original sprite is kept so ChangePanel can switch back from eOffSprite once the
		// roster is no longer full.
		m_img		= this.gameObject.GetComponent<Image>( );
		m_sprite	= m_img.sprite;
    }

	protected override void OnDestroy() {
		if( eArrowObject ) {
			UnityEngine.UI.Image img	= eArrowObject.GetComponentInChildren<UnityEngine.UI.Image>( );
			if( img && img.sprite != null ) {
				// The arrow image's texture is unloaded from memory and its sprite cleared before
				// the references are dropped.
				Resources.UnloadAsset( img.sprite.texture );
				img.sprite	= null;
			}
		}
		eStockyard		= null;
		eArrowObject	= null;
		eLabel			= null;
		m_img			= null;
		m_sprite		= null;
		eOffSprite		= null;

        base.OnDestroy();
	}

	public override void Init() {
		if( eLabel != null ) {
			eLabel.text	= TextDataManager.Change( "MSG_CLUBHOUSE_B_RESERVE_01" );
		}

        base.Init();
    }

    public override void IconAction( PlayerPanelBase _panel, DragBase _drag = null ) {
        if( !mActionEnable ) {
            // A disabled panel refuses the drop at once, passing true, the same flag used for a
            // failed response.
            CallAfterAction( true );
            return;
        }
        if( gameObject.activeSelf ) {
			Player	player	= _panel.mPlayer;
			PlayerSort.SettingData	settingData	= SaveDataManager.Data.m_PlayerSortSettingPlayerList;
			// The list offset and page size come from the stockyard and the game constants, and
			// are sent so the reply carries the list to rebuild.
			int	offset	= eStockyard.GetPlayerOffset( true );
			int	limit	= GameConstantDataManager.Get( "FOOTBALLER_STOCK_LIST_NUMBER" ).intValue;
			new Network.MessageReceiveUserFootballerStocks( ( message )=> {
				// FILTER_RESULT_NOT_FOUND is handled like success, and it forces is_filtering to
				// true when the list is rebuilt.
				if( message.IsSuccess || message.Status == Network.StatusCode.FILTER_RESULT_NOT_FOUND ) {
				 	var	response	= message as Network.MessageReceiveUserFootballerStocks;


					// パネルアニメーション
					StockPanel	stockPanel			= _panel as StockPanel;
					DragStockPanel	dragStockPanel	= _drag as DragStockPanel;
					// Requires _panel to be a StockPanel and _drag to be a DragStockPanel, which
					// is what DragStockPanel passes in.
					StartCoroutine( ObjAnim( stockPanel.gameObject, dragStockPanel.gameObject ) );

                    // アニメーション完了
                    bool is_filtering   = ( message.Status == Network.StatusCode.FILTER_RESULT_NOT_FOUND ) || eStockyard.isFiltering();
					StartCoroutine( eStockyard.MakePlayerList( response.mTotalCount, response.mUserFootballerStocks, is_filtering ) );
					// Fetches the updated team so that owned footballers, reserves and this
					// panel's enabled state reflect the change.
					UpdateList();

					CallAfterAction( false );
					return true;
				}

				CallAfterAction( true );
				return false;
			},
            player.mNumberInTheClub,
            limit,
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.CenterBack ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.LeftSideBack ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.RightSideBack ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.DeffensiveHalf ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.CenterHalf ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.OffensiveHalf ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.ShadowStriker ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.LeftMidFielder ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.RightMidFielder ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.LeftSideHalf ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.RightSideHalf ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.LeftSideAttacker ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.RightSideAttacker ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.Forward ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.LeftWing ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.RightWing ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.CenterForward ),
            settingData.GetPositionFilterForMessage( Formation.PositionBonus.Striker ),
            settingData.GetKeeperFilterForMessage(),
            settingData.GetFilterTypeForMessage(),
            settingData.GetFilterValueForMessage(),
            settingData.GetSortRoleForMessage(),
            settingData.GetSortTypeForMessage(),
            offset
            ).Send( );
        }
    }
    private void UpdateList()
    {
        new Network.MessageGetUserTeam( ( message )=> {
            if( message.IsSuccess ) {
                var response = message as Network.MessageGetUserTeam;
                GameStateManager.mOwnedFootballerData.UpdateData( response.mUserFootballers );
                TeamManager.mInstance.AddPlayerReserves( response.mUserFootballers.Values.ToList( ) );
                GameStateManager.UpdateTeamData( response.mUserTeams );
                ChangePanel();
                return true;
            }
            return false;
        } ).Send( );
    }

	protected override void ChangePanel() {
		if( GameStateManager.mOwnedFootballerData.mValue != null ) {
			var	user			= GameStateManager.mUserData.mValue;
			var levelData		= ClubLevelDataManager.Get(user.level);
			int c				= levelData.footballer_cnt_max;
			// The panel counts as full once the owned count reaches the level's limit. For
			// example, with a limit of 30 and 30 owned: off sprite, action disabled, arrow hidden,
			// and the second label key.
			bool	is_full		= GameStateManager.mOwnedFootballerData.mValue.Values.Count >= c;
			if( is_full ) {
				m_img.sprite	= eOffSprite;
				m_actionEnable	= false;
			}
			else {
				m_img.sprite	= m_sprite;
				m_actionEnable	= true;
			}
			if( eArrowObject != null ) {
				eArrowObject.SetActive( !is_full );

			}
			if( eLabel != null ) {
				string	messageKey;
				if( m_actionEnable ) {
					messageKey	= "MSG_CLUBHOUSE_B_RESERVE_01";
				}
				else {
					messageKey	= "MSG_CLUBHOUSE_B_RESERVE_02";
				}
				string	message	= messageKey;
				eLabel.text	= TextDataManager.Change( message );
			}
		}
	}

    protected override GameObject Clone( GameObject _obj  ) {
        GameObject  obj = base.Clone( _obj );
        PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
        if (panel == null)
        {
            return null;
        }
        DragAndDrop     dad = panel.gameObject.GetComponent<DragAndDrop>();
        if( dad != null ) {
    		// The clone loses its DragAndDrop component so it cannot start drags of its own; a
    		// clone without a PlayerPanelBase yields null.
    		GameObject.Destroy( dad );
        }
		panel.Disp( true );
        return panel.gameObject;
    }
}
