/*
 * Drives one row of a trade selection list. SetPlayer fills the icons and texts from an
 * OwnedFootballerData and builds an avatar whose Player is used to find the decks the footballer
 * belongs to. It then runs IsTrade, which decides whether the row shows the Yes button or the Info
 * button. OnClickPanel swaps the avatar for one built with the flag true and opens a profile
 * window; closing that window rebuilds the flag-false avatar. OnClickYes hands the stored
 * footballer and box to the caller's callback, and OnClickInfo turns the reason recorded by
 * IsTrade into a dialog. Clear resets the row for reuse.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TradePlayerPanel : MonoBehaviour
{
	/// <summary>
	/// Receives the footballer and box stored by SetPlayer; the box is null when SetPlayer got
	/// none.
	/// </summary>
	public delegate void Callback( OwnedFootballerData player, UserBox box );

	[SerializeField] public RawImage eImageFlag;
	[SerializeField] public RawImage eImagePosition;
	[SerializeField] public RawImage eImageSpeciality;
	[SerializeField] public RawImage eImageRarity;

	[SerializeField] public Text eTextLevel;
	[SerializeField] public Text eTextLevelNum;
	[SerializeField] public Text eTextLimit;
	[SerializeField] public Text eTextPlayer;
	[SerializeField] public Text eTextParameter;

	[SerializeField] public Button eButtonYes;
	[SerializeField] public Text eTextYesBtn;
	[SerializeField] public Button eButtonInfo;

	/// <summary>
	/// Records which IsTrade check rejected the footballer, and NON means it passed every check.
	/// The checks run in a fixed order, so only the first failure is kept.
	/// </summary>
	public enum REASON
	{
		NON,
		SPECIALITY,
		MINE,
		RARITY,
		ABROAD,
		DECK,
		SELECTED,
		SELECT,
	};
	
	/// <summary>
	/// Set true once OnClickPanel has built the flag-true avatar. It is reset to false whenever a
	/// flag-false avatar is built, so the next panel click rebuilds the avatar.
	/// </summary>
	bool m_avatarLoad;
	ProfileWindow.Type m_profileType = ProfileWindow.Type.TRADE;
	OwnedFootballerData m_owned;
	Player m_player;
	PlayerAvatar.AvatarController m_avatar;
	/// <summary>
	/// Deck ids from TeamManager.CheckStartingMemberPlayer. A non-empty list makes IsTrade fail
	/// with DECK, and OnClickInfo prints one team name per id.
	/// </summary>
	List<int> m_decklist;
	UserBox m_box;
	REASON m_reason;
	Callback m_callback;
	
	/// <summary>
	/// Hides every icon and button and blanks every text, so a new row shows nothing until
	/// SetPlayer fills it.
	/// </summary>
	void Awake()
	{
		if ( eImageFlag != null )
		{
			eImageFlag.gameObject.SetActive( false );
		}
		if ( eImagePosition != null )
		{
			eImagePosition.gameObject.SetActive( false );
		}
		if ( eImageSpeciality != null )
		{
			eImageSpeciality.gameObject.SetActive( false );
		}
		if ( eImageRarity != null )
		{
			eImageRarity.gameObject.SetActive( false );
		}
		if ( eTextLevel != null )
		{
			eTextLevel.text = string.Empty;
		}
		if ( eTextLevelNum != null )
		{
			eTextLevelNum.text = string.Empty;
		}
		if ( eTextLimit != null )
		{
			eTextLimit.text = string.Empty;
		}
		if ( eTextPlayer != null )
		{
			eTextPlayer.text = string.Empty;
		}
		if (  eTextParameter != null )
		{
			eTextParameter.text = string.Empty;
		}
		if ( eButtonYes != null )
		{
			eButtonYes.gameObject.SetActive( false );
		}
		if ( eButtonInfo != null )
		{
			eButtonInfo.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Sets the Yes label again on each enable, not only on the first one.
	/// </summary>
	void OnEnable()
	{
		if (eTextYesBtn != null)
		{
			eTextYesBtn.text = TextDataManager.Change("MSG_TRADE_B_INVESTMENT");
		}
	}
	
	void OnApplicationQuit()
	{
		Destroy(this);
	}

	/// <summary>
	/// Unlike Awake, Clear removes textures but leaves icon and button active states unchanged.
	/// With isOwned true it also nulls four data fields on the footballer object itself, which
	/// every other holder of that object will see. With false, only this panel's reference is
	/// dropped. The avatar game object is destroyed.
	/// </summary>
	public void Clear( bool isOwned = true )
	{
		if ( eImageFlag != null )
		{
			eImageFlag.texture = null;
		}
		if ( eImagePosition != null )
		{
			eImagePosition.texture = null;
		}
		if ( eImageSpeciality != null )
		{
			eImageSpeciality.texture = null;
		}
		if ( eImageRarity != null )
		{
			eImageRarity.texture = null;
		}
		if ( eTextLevel != null )
		{
			eTextLevel.text = string.Empty;
		}
		if ( eTextLevelNum != null )
		{
			eTextLevelNum.text = string.Empty;
		}
		if ( eTextLimit != null )
		{
			eTextLimit.text = string.Empty;
		}
		if ( eTextPlayer != null )
		{
			eTextPlayer.text = string.Empty;
		}
		if (  eTextParameter != null )
		{
			eTextParameter.text = string.Empty;
		}

		if ( m_owned != null )
		{
			if ( isOwned ) {
				m_owned.pcData = null;
				m_owned.commonData = null;
				m_owned.dynamicData = null;
				m_owned.levelData = null;
			} 
			m_owned = null;
		}
		if ( m_player != null )
		{
			m_player = null;
		}
		if ( m_avatar != null )
		{
			Destroy( m_avatar.gameObject );
			m_avatar = null;
		}
		if ( m_decklist != null )
		{
			m_decklist = null;
		}
		if ( m_box != null )
		{
			m_box = null;
		}
	}

	/// <summary>
	/// The avatar, the Player and the deck list are built only while m_player is null, so a second
	/// call without Clear keeps the earlier ones. The other arguments are stored on every call.
	/// </summary>
	public void SetPlayer( OwnedFootballerData player, List<OwnedFootballerData> select_owneds, List<UserBoxTradeFootballer> select_boxes, ProfileWindow.Type type, Callback callback = null, UserBox box = null )
	{
		m_owned = player;
		m_profileType = type;
		m_callback = callback;
		m_box = box;
	
		if ( m_player == null && m_owned != null )
		{
			if( m_avatar == null )
			{
				m_avatar = m_owned.CreateAvatar( transform, null, false, 115 );
				m_avatarLoad = false;

				if( m_avatar != null )
				{
					m_player = m_avatar.gameObject.GetComponent<Player>();				
				}
			}
			
			if ( m_player != null )
			{
				// The club id is assigned before the Player is passed to the deck check.
				m_player.mNumberInTheClub = m_owned.id;
				m_decklist = TeamManager.CheckStartingMemberPlayer( m_player );				
			}
		}

		// 表示・クリック許可
		if ( m_owned != null && m_owned.commonData != null )
		{
			// Nothing from here on runs when commonData is null, so the row keeps whatever Awake
			// or Clear left. The object name uses the same format as eTextPlayer.
			gameObject.name = string.Format( TextDataManager.Change( "MSG_COMMON_T_PLAYERNAME" ), m_owned.commonData.name, m_owned.commonData.playing_year );
			if ( eImageFlag != null )
			{
				eImageFlag.gameObject.SetActive( true );
				GameCommonManager.SetNationalityImage( eImageFlag.gameObject, m_owned.commonData.nationality_id );
			}
			if ( eImagePosition != null )
			{
				eImagePosition.gameObject.SetActive( true );
				GameCommonManager.SetPositionImage( eImagePosition.gameObject, m_owned.commonData.position_id );
			}
			if ( eImageSpeciality != null )
			{
				// The specialty icon shows only when the footballer's specialty id differs from
				// the configured "none" id. It is drawn by SetRarityShortImage with that specialty
				// id.
				if ( m_owned.commonData.other_pc_footballers_specialty_id != GameConstantDataManager.Get( GameCommonManager.SPECIALTIEY_ID_NONE ).intValue ) {
					eImageSpeciality.gameObject.SetActive( true );					
					GameCommonManager.SetRarityShortImage( eImageSpeciality.gameObject , m_owned.commonData.other_pc_footballers_specialty_id );
				} else {
					eImageSpeciality.gameObject.SetActive( false );
				}
			}
			if ( eImageRarity != null )
			{
				eImageRarity.gameObject.SetActive( true );
				GameCommonManager.SetRareStarImage( eImageRarity.gameObject, m_owned.commonData.rarity_id );
			}
			if ( eTextLevel != null )
			{
				eTextLevel.text = TextDataManager.Change( "MSG_COMMON_T_LEVEL" );
			}
			if ( eTextLevelNum != null )
			{
				eTextLevelNum.text = string.Format( TextDataManager.Change( "MSG_COMMON_T_LEVELNUM" ), m_owned.level.ToString() );
			}
			if ( eTextLimit != null )
			{
				eTextLimit.text = string.Format( TextDataManager.Change( "MSG_TRADE_T_LIMITUPPER" ), m_owned.limit_break.ToString() );
				// The limit-break text is filled in but then hidden.
				eTextLimit.gameObject.SetActive ( false );
			}
			if ( eTextPlayer != null )
			{
				eTextPlayer.text = string.Format( TextDataManager.Change( "MSG_COMMON_T_PLAYERNAME" ), m_owned.commonData.name, m_owned.commonData.playing_year );
			}
			if ( eTextParameter != null )
			{
				eTextParameter.text = string.Format( TextDataManager.Change( "MSG_TRADE_T_PLAYERPOWER" ), m_owned.GetTotal().ToString() );
			}
			// IsTrade stores its reason in m_reason through the ref parameter, and OnClickInfo
			// later reads it. Exactly one of the two buttons ends up active.
			if ( IsTrade( ref m_reason, select_owneds, select_boxes ) )
			{
				if ( eButtonYes != null )
				{
					eButtonYes.gameObject.SetActive( true );
				}
				if ( eButtonInfo != null )
				{
					eButtonInfo.gameObject.SetActive( false );
				}
			}
			else
			{
				if ( eButtonYes != null )
				{
					eButtonYes.gameObject.SetActive( false );
				}
				if ( eButtonInfo != null )
				{
					eButtonInfo.gameObject.SetActive( true );
				}
			}
		}
	}

	/// <summary>
	/// The avatar is rebuilt only when m_avatarLoad is false, and then the Player and deck list are
	/// fetched again. The profile window always opens with the current m_player.
	/// </summary>
	public void OnClickPanel()
    {
		// アバター
		if ( !m_avatarLoad )
		{
			if( m_avatar != null )
			{
				// The new avatar is created before the old one is destroyed, so the row is never
				// left without one while the old object still exists.
				PlayerAvatar.AvatarController avatar = m_owned.CreateAvatar( transform, null, true, 115 );
				Destroy ( m_avatar.gameObject );
				m_avatar = avatar;
			}
					
			if ( m_avatar != null )
			{
				m_player = m_avatar.gameObject.GetComponent<Player>();				
			}
					
			if ( m_player != null )
			{
				m_player.mNumberInTheClub = m_owned.id;

				m_decklist = TeamManager.CheckStartingMemberPlayer( m_player );				
			}
			m_avatarLoad = true;
		}
			
		// プロフィール
		ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();
		// On close, the window is deleted and a flag-false avatar replaces the current one, with
		// m_avatarLoad cleared. The deck list is not recomputed here.
		profileWindow.Init( m_player, ( _player ) => {
			ProfileWindow.DeleteProfileWindow( profileWindow );

			// アバター
			if( m_owned != null )
			{
				PlayerAvatar.AvatarController avatar = m_owned.CreateAvatar( transform, null, false, 115 );
				m_avatarLoad = false;
							
				Destroy ( m_avatar.gameObject );
				m_avatar = avatar;
							
				if ( m_avatar != null )
				{
					m_player = m_avatar.gameObject.GetComponent<Player>();				
				}
			} 
		}, m_profileType );
		Sound.PlayDecideSE();
    }

	/// <summary>
	/// Passes the stored footballer and box unchanged. The decide sound plays even when no callback
	/// was given.
	/// </summary>
	public void OnClickYes()
	{
		if ( m_callback != null )
		{
			m_callback( m_owned, m_box );
		}
		Sound.PlayDecideSE();
	}

	/// <summary>
	/// Builds the dialog text from m_reason. SPECIALITY, MINE and RARITY share one message. With
	/// NON, the text stays empty, no dialog opens, and only the sound plays.
	/// </summary>
	public void OnClickInfo()
	{
		StringBuilder text = new StringBuilder();
		string dialogtext = string.Empty;

		switch( m_reason )
		{
		case REASON.SPECIALITY:
			// 特別選手はトレードできません！
			text.Append ( string.Format( TextDataManager.Change( "MSG_TRADE_D_IMPOSSIBLE01" ) ) );
			dialogtext = text.ToString();
			break;
		case REASON.MINE:
			text.Append ( string.Format( TextDataManager.Change( "MSG_TRADE_D_IMPOSSIBLE01" ) ) );
			dialogtext = text.ToString();
			break;
		case REASON.RARITY:
			text.Append ( string.Format( TextDataManager.Change( "MSG_TRADE_D_IMPOSSIBLE01" ) ) );
			dialogtext = text.ToString();
			break;
		case REASON.ABROAD:
			// 留学中の選手はトレードできません！
			text.Append ( string.Format( TextDataManager.Change( "MSG_TRADE_D_IMPOSSIBLE02" ) ) );
			dialogtext = text.ToString();
			break;
		case REASON.DECK:
			// 指定のチームの編成中プレイヤーはトレードできません！
			foreach( int deckid in m_decklist )
			{
				// Puts a line break only between entries. For example, decks 1 and 3 give two
				// lines, and a deck whose TeamData is missing gets an empty team name.
				if ( text.Length > 0 )
				{
					text.AppendLine();
				}
				string teamname = string.Empty;
				TeamData team = GameStateManager.GetTeamData( deckid );
				if ( team != null )
				{
					teamname = team.deck_name;
				}
				text.Append ( string.Format( TextDataManager.Change( "MSG_TRADE_D_IMPOSSIBLE03" ), teamname ) );
			}
			dialogtext = text.ToString();
			break;
		case REASON.SELECTED:
			// 選択済みプレイヤーはトレードできません！
			text.Append ( string.Format( TextDataManager.Change( "MSG_TRADE_D_IMPOSSIBLE04" ) ) );
			dialogtext = text.ToString();
			break;
		case REASON.SELECT:
			// 選択済みプレイヤーはトレードできません！
			text.Append ( string.Format( TextDataManager.Change( "MSG_TRADE_D_IMPOSSIBLE04" ) ) );
			dialogtext = text.ToString();
			break;
		}

		// ダイアログ表示
		if ( dialogtext.Length > 0)
		{ 
			// The empty callback means the dialog only needs dismissing.
			DialogManager.mInstance.CallAppliDialogBase( dialogtext , BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {} , true );
		}
		Sound.PlayDecideSE();
	}

	/// <summary>
	/// Needs m_owned with commonData, and reads m_decklist and m_box as SetPlayer left them. The
	/// specialty check applies only when LIMIT_SPECIALTY_SP is 0. It compares the seq of the
	/// footballer's specialty with the seq of the configured SP specialty.
	/// </summary>
	public bool IsTrade( ref REASON reason, List<OwnedFootballerData> select_owneds, List<UserBoxTradeFootballer> select_boxes )
	{
		int limitspcificity = GameConstantDataManager.Get( GameCommonManager.LIMIT_SPECIALTY_SP ).intValue;
		int limitrarity = GameConstantDataManager.Get( GameCommonManager.LIMIT_TRADE_RARLITY ).intValue;

		PcFootballerSpecialtiesData spcificitydata = PcFootballerSpecialtiesDataManager.Get( m_owned.commonData.other_pc_footballers_specialty_id );
		PcFootballerSpecialtiesData spspcificitydata = PcFootballerSpecialtiesDataManager.Get( GameConstantDataManager.Get( GameCommonManager.SPECIALTIEY_ID_SP ).intValue );

		if ( limitspcificity == 0 && spcificitydata != null && spspcificitydata != null && spcificitydata.seq == spspcificitydata.seq ) {
			reason = REASON.SPECIALITY;
			return false;
		}
		
		if ( !m_owned.IsCanTrade() ) {
			reason = REASON.MINE;
			return false;
		}
		
		// A limit of 0 or less turns the rarity cap off. With a limit of 3, rarity_id 4 fails. A
		// failure of GameCommonManager.IsCanTrade is also reported as RARITY.
		if ( limitrarity > 0 && m_owned.commonData.rarity_id > limitrarity ) {
			reason = REASON.RARITY;
			return false;
		}
		
		if ( !GameCommonManager.IsCanTrade( m_owned ) )
		{
			reason = REASON.RARITY;
			return false;
		}

		if ( m_owned.IsAbroad() ) {
			reason = REASON.ABROAD;
			return false;
		}

		if ( m_decklist != null && m_decklist.Count > 0 ) {
			reason = REASON.DECK;
			return false;
		}

		if ( m_owned.IsTrade() ) {
			reason = REASON.SELECTED;
			return false;
		}

		// 既に選択した選手はトレードできない
		if ( select_owneds != null || select_boxes != null) {
			// Owned footballers already picked are matched by id. Either list may be null or
			// empty.
			if( select_owneds != null && select_owneds.Count > 0) {
				foreach( OwnedFootballerData owned in select_owneds )
				{
					if( owned.id == m_owned.id ) {
						reason = REASON.SELECT;
						return false;
					}
				}
			}			
			if( select_boxes != null && select_boxes.Count > 0 && m_box != null) {
				foreach( UserBoxTradeFootballer box in select_boxes )
				{
					// Compares against m_box.id, so a panel built without a box skips this
					// loop.
					if( box.user_box_id == m_box.id ) {
						reason = REASON.SELECT;
						return false;
					}
				}
			}
		}
	  
		// Reached only when no check failed.
		reason = REASON.NON;
		return true;
	}
}
