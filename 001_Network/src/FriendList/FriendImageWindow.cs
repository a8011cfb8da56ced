/*
 * Fills a small popup with another user's club details and offers up to one accept-style button
 * and one of two decline-style buttons. A caller supplies the owning CanvasFriend and a mode
 * first, because SetUserData stores the user and redraws every text, image and icon right away,
 * and that redraw reads the mode. The friendship value and the mode together choose the button
 * modes. Those modes are kept so the click handlers later forward the same stored user to the
 * matching CanvasFriend method. Emblem textures live in a static cache that all instances share,
 * and ClearImageCache unloads and drops it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FriendList
{
	/// <summary>
	/// フレンドリストの「アバター」タブ上で、要素をタップした際に表示される
	/// 相手情報の小窓を制御します。
	/// </summary>
	public class FriendImageWindow : MonoBehaviour
	{
		public GameObject	e_ObjButtonYes;			// 「Yesボタン」オブジェクト
		public GameObject	e_ObjButtonNo;			// 「Noボタン」オブジェクト
		public GameObject	e_ObjButtonNo2;			// 「No2ボタン」オブジェクト
		public GameObject	e_ObjApplyingIcon;		// 申請中アイコンオブジェクト
		public GameObject	e_ObjTradingIcon;		// トレード中アイコンオブジェクト
		public GameObject	e_ObjImageEmblem;		// エンブレム画像オブジェクト
		public GameObject	e_ObjImageFlag;			// フラグ画像オブジェクト
		public GameObject	e_ObjDivision;			// ディビジョンオブジェクト
		public Text			e_TextClubName;			// クラブ名
		public Text			e_TextChatName;			// チャット名
		public Text			e_TextClubLevel;		// クラブレベル
		public Text			e_TextLastTime;			// "最終対戦"
		public Text			e_TextLastTimeValue;	// 最終対戦日時
		public Text			e_TextButtonYes;		// Yesボタンのテキスト
		public Text			e_TextButtonNo;			// Noボタンのテキスト
		public Text			e_TextButtonNo2;		// No2ボタンのテキスト

		private CanvasFriend.Mode m_mode;

		/// <summary>
		/// Starts as an empty OtherUser so the click handlers have an object to pass even before
		/// SetUserData is called.
		/// </summary>
		private OtherUser m_userInfo = new OtherUser();

		private YesButtonMode m_yesButtonMode;
		private NoButtonMode m_noButtonMode;
		private CanvasFriend m_canvasFriend;

		/// <summary>
		/// False until the first emblem is set on this instance; it is passed negated to
		/// ChangeImage, so only that first call passes true.
		/// </summary>
		private bool m_isUsedCachedImage;


		#region エンブレム画像取得
		/// <summary>
		/// Keyed by emblem item id and shared by every window; it is created on the first load and
		/// set back to null by ClearImageCache.
		/// </summary>
		static Dictionary<int, Texture> s_emblemTextureCache = null;
		Texture loadEmblemItemImage(int id)
		{
			if (s_emblemTextureCache == null)
				s_emblemTextureCache = new Dictionary<int, Texture>();

			Texture ret = null;
			if (s_emblemTextureCache.ContainsKey(id))
			{
				ret = s_emblemTextureCache[id];
			}
			else
			{
				// On a cache miss, the asset bundle loader's UnLoadAssetBundle is called before
				// the item's icon is loaded.
				ItemData item = ItemDataManager.Get( id );
				if( item != null )
				{
					AssetBundleLoader loader_ab = AssetBundleLoader.mInstance;
					if (loader_ab != null)
						loader_ab.UnLoadAssetBundle();

					ret = item.LoadIcon();
				}

				// A miss is stored even when the item is unknown or its icon is null, so that id
				// is not looked up again until the cache is cleared.
				s_emblemTextureCache.Add(id, ret); //nullでもキャッシュに入れる
			}
			return ret;
		}

		void setEmblemItemImage(GameObject obj, int id)
		{
					Texture temp = loadEmblemItemImage(id);
			// The third argument is true only on this instance's first emblem call and false on
			// every later call.
			bool ret = GameCommonManager.ChangeImage(obj, temp, !m_isUsedCachedImage);
			m_isUsedCachedImage = true;

			// The emblem object stays visible only when ChangeImage reported true.
			if (obj != null)
				obj.SetActive(ret);
		}

		public static void ClearImageCache()
		{
			if (s_emblemTextureCache != null)
			{
				// Unloads each cached texture, then nulls the field so the next
				// loadEmblemItemImage builds a fresh dictionary.
				foreach (Texture texture in s_emblemTextureCache.Values)
				{
					Resources.UnloadAsset(texture);
				}
				s_emblemTextureCache.Clear();
				s_emblemTextureCache = null;
			}
		}
		#endregion


		/// <summary>
		/// Runs on every activation, so the fixed label is re-read from the text data each time the
		/// window is shown.
		/// </summary>
		void OnEnable()
		{
			// 固定テキストの変更
			if( e_TextLastTime != null )
				e_TextLastTime.text = TextDataManager.Change( "MSG_COMMON_T_FINALPLAY" );
		}

		/// <summary>
		/// テクスチャの破棄をします。
		/// </summary>
		public void DestroyTexture()
		{
			// テクスチャの破棄
			GameCommonManager.ImageDestroy( e_ObjImageEmblem );
			GameCommonManager.ImageDestroy( e_ObjImageFlag );
			GameCommonManager.ImageDestroy( e_ObjDivision );
		}

		public void OnClickProfile()
		{
			if( m_canvasFriend != null )
			{
				Sound.PlayDecideSE();
				m_canvasFriend.DispProfileFriendship( m_userInfo );
			}
		}

		public void OnClickYes()
		{
			if( m_canvasFriend != null )
			{
				// SE
				Sound.PlayDecideSE();

				// Dispatches on the mode chosen by the last updateUserInfoDisp; with NONE the
				// sound still plays but nothing is forwarded.
				switch( m_yesButtonMode )
				{
				case YesButtonMode.APPLICATION:	m_canvasFriend.ApplicationFriendship( m_userInfo );	break;
				case YesButtonMode.APPROVAL:	m_canvasFriend.ApprovalFriendship( m_userInfo );	break;
				case YesButtonMode.TRADE:		m_canvasFriend.TradeFriendship( m_userInfo );		break;
				case YesButtonMode.COMPETITION:	m_canvasFriend.CompetitionFriendship( m_userInfo );	break;
				}
			}
		}

		public void OnClickNo()
		{
			if( m_canvasFriend != null )
			{
				// SE
				Sound.PlayDecideSE();

				// With NONE, only the sound plays and no CanvasFriend method is called.
				switch( m_noButtonMode )
				{
				case NoButtonMode.DENIAL:	m_canvasFriend.DenialFriendship( m_userInfo );	break;
				case NoButtonMode.CANCEL:	m_canvasFriend.CancelFriendship( m_userInfo );	break;
				}
			}
		}


		public void SetCanvasFriend( CanvasFriend canvas_friend )
		{
			m_canvasFriend = canvas_friend;
		}

		/// <summary>
		/// The mode is read only while redrawing, so changing it after SetUserData leaves the
		/// buttons as they were until SetUserData runs again.
		/// </summary>
		public void SetMode( CanvasFriend.Mode mode )
		{
			m_mode = mode;
		}

		public void SetUserData( OtherUser user_info )
		{
			m_userInfo = user_info;

			// 表示データの更新
			updateUserInfoDisp();
		}

		void updateUserInfoDisp()
		{
			// ユーザー情報を保持
			OtherUser user = m_userInfo;

			// クラブ名
			setClubName( user.club_name );

			// チャット名
			setChatName( user.short_club_name );

			// クラブレベル
			setClubLv( user.level );

			// ディビジョン情報
			setDivision( user.division_id );

			// 最終対戦
			setLastTime( user.played_at );

			// エンブレム画像
			setEmblemItemImage( e_ObjImageEmblem, user.emblem_item_id );

			// フラグ画像
			GameCommonManager.SetNationalityImage( e_ObjImageFlag, user.nationality_id );

			// フレンド状態
			int friendship = m_userInfo.friendship;

			// 申請中アイコンとボタン関連
			YesButtonMode yes_btn_mode = YesButtonMode.NONE;
			NoButtonMode no_btn_mode = NoButtonMode.NONE;
			bool is_applying = false;
			bool is_trading = false;

			// In FRIENDS mode, friendship 0 gives an apply button and 1 gives a cancel button plus
			// the applying icon. A value of 2 gives approve and deny buttons, 3 gives only the
			// trading-icon check, and any other value shows no buttons. For example, friendship 2
			// shows Yes with the agreement text and the first No button with the refusal text.
			switch( m_mode )
			{
			case CanvasFriend.Mode.FRIENDS:
				if ( friendship == 0 )
				{
					// フレンドではない
					yes_btn_mode = YesButtonMode.APPLICATION;
				}
				else if( friendship == 1 )
				{
					no_btn_mode = NoButtonMode.CANCEL;
					is_applying = true;
				}
				else if( friendship == 2 )
				{
					yes_btn_mode = YesButtonMode.APPROVAL;
					no_btn_mode = NoButtonMode.DENIAL;
				}
				else if( friendship == 3 )
				{
					// フレンド
					is_trading = OtherUserUtil.IsTrading( m_userInfo );
				}
				break;

			// The match button is offered whatever the friendship value; only friends (3) are
			// checked for the trading icon.
			case CanvasFriend.Mode.FRIENDLY_MATCH:
				yes_btn_mode = YesButtonMode.COMPETITION;

				if( friendship == 3 )
				{
					// フレンド
					is_trading = OtherUserUtil.IsTrading( m_userInfo );
				}
				break;

			// The trade button depends only on TradeUtil.IsCanTrade; the trading icon is checked
			// for every friendship value in this mode.
			case CanvasFriend.Mode.TRADE:
				if( TradeUtil.IsCanTrade( m_userInfo ) )
				{
					// フレンドで他のトレードメンバーと空きが存在する場合
					yes_btn_mode = YesButtonMode.TRADE;
				}

				is_trading = OtherUserUtil.IsTrading( m_userInfo );
				break;
			}

			// Yesボタンの制御
			setYesButton( yes_btn_mode );

			// Noボタンの制御
			setNoButton( no_btn_mode );

			// 申請中アイコンの制御
			if( e_ObjApplyingIcon != null )
				e_ObjApplyingIcon.SetActive( is_applying );

			// トレード重複アイコン
			if( e_ObjTradingIcon != null )
				e_ObjTradingIcon.SetActive( is_trading );
		}

		void setClubName( string name )
		{
			if( e_TextClubName != null )
				e_TextClubName.text = string.Format( TextDataManager.Change( "MSG_FRIENDSHIP_T_CLUBNAME" ), name );
		}

		void setChatName( string name )
		{
			if( e_TextChatName != null )
				e_TextChatName.text = string.Format( TextDataManager.Change( "MSG_FRIEND_T_CHATNAME" ), name );
		}

		void setClubLv( int lv )
		{
			if( e_TextClubLevel != null )
				e_TextClubLevel.text = string.Format( TextDataManager.Change( "MSG_COMMON_T_LEVELNUM" ), lv );
		}

		void setDivision( int division_id )
		{
			// The division is shown only when divisions are not disabled and more than one exists.
			// With one or zero, no image is set and the object is hidden.
			if( e_ObjDivision != null )
			{
				// ディビジョン表示するかどうかの判定
				bool disp = ! GameStateManager.IsDisableDivision && ( DivisionDataManager.Count > 1 );

				if( disp )
				{
					GameCommonManager.SetDivisionImage( e_ObjDivision, division_id );
				}

				e_ObjDivision.SetActive( disp );
			}
		}

		/// <summary>
		/// DateTime.Parse throws on a null or unparsable played_at. Since this runs before the
		/// emblem, flag and button steps of the redraw, those would then not be updated.
		/// </summary>
		void setLastTime( string utc_time )
		{
			// UTCからローカルに変換
			System.DateTime local_time = LocalTimeZone.ConvertToLocalTime( System.DateTime.Parse( utc_time ) );

			string date = local_time.ToString( GameCommonManager.GetYMD( GameCommonManager.YMDType.NORMAL ) );
			string time = local_time.ToString( GameCommonManager.GetHMS( false ) );

			// 最終対戦日時
			if( e_TextLastTimeValue != null )
				e_TextLastTimeValue.text = string.Format( TextDataManager.Change( "MSG_FRIENDSHIP_T_FINALPLAY" ), date, time );
		}

		void setYesButton( YesButtonMode mode )
		{
			m_yesButtonMode = mode;

			bool is_disp = true;
			string text = string.Empty;

			// NONE and any unlisted value hide the Yes button and clear its text.
			switch( mode )
			{
			case YesButtonMode.NONE:
			default:
				is_disp = false;
				break;

			case YesButtonMode.APPLICATION:
				text = TextDataManager.Change( "MSG_COMMON_B_REQUEST_FRIEND" );
				break;

			case YesButtonMode.APPROVAL:
				text = TextDataManager.Change( "MSG_FRIENDSHIP_B_AGREEMENT" );
				break;

			case YesButtonMode.TRADE:
				text = TextDataManager.Change( "MSG_FRIENDSHIP_B_TRADE01" );
				break;

			case YesButtonMode.COMPETITION:
				text = TextDataManager.Change( "MSG_FRIENDSHIP_B_GAME" );
				break;
			}

			if( e_TextButtonYes != null )
				e_TextButtonYes.text = text;

			if( e_ObjButtonYes != null )
				e_ObjButtonYes.SetActive( is_disp );
		}

		void setNoButton( NoButtonMode mode )
		{
			m_noButtonMode = mode;

			// DENIAL uses the first No button and CANCEL the second. Both text fields receive the
			// same text, and NONE hides both with empty text.
			bool is_disp = false; 
			bool is_disp_2 = false;
			string text = string.Empty;

			switch( mode )
			{
			case NoButtonMode.DENIAL:
				is_disp = true;
				text = TextDataManager.Change( "MSG_FRIENDSHIP_B_ENTRYREFUSE" );
				break;

			case NoButtonMode.CANCEL:
				is_disp_2 = true;
				text = TextDataManager.Change( "MSG_COMMON_B_REQUESTCANCEL" );
				break;
			}

			if( e_TextButtonNo != null )
				e_TextButtonNo.text = text;

			if( e_TextButtonNo2 != null )
				e_TextButtonNo2.text = text;

			if( e_ObjButtonNo != null )
				e_ObjButtonNo.SetActive( is_disp );

			if( e_ObjButtonNo2 != null )
				e_ObjButtonNo2.SetActive( is_disp_2 );
		}


		/// <summary>
		/// 「Noボタン」の状態
		/// </summary>
		enum NoButtonMode
		{
			NONE,		// 状態なし
			DENIAL,		// 申請拒否
			CANCEL,		// 申請キャンセル
		}

		/// <summary>
		/// 「Yesボタン」の状態
		/// </summary>
		enum YesButtonMode
		{
			NONE,			// 状態なし
			APPLICATION,	// 承認申請
			APPROVAL,		// 承認する
			TRADE,			// トレードする
			COMPETITION,	// 対戦する
		}
	}
}
