/*
 * Static helpers for the trade screens. They cache one texture from a language asset bundle, check
 * whether this user and another user may trade (publisher, division, friendship, not already
 * trading, login days), and show trade notification dialogs. They also build OwnedFootballerData
 * from box entries and count items across stacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataBase;

public static class TradeUtil {
	public static readonly string LANGUAGE_ASSET_BUNDLE_NAME = "language_item";
	public static readonly string ITEM_SELECTED_TEXTURE_NAME = "I_Selected_01";

	/// <summary>
	/// Null until LoadLanguageTexture finds the asset, and null again after Clear.
	/// </summary>
	static Texture2D	s_itemSelectedTexture	= null;

	/// <summary>
	/// The cache is cleared first, so a missing loader, bundle or asset leaves it null. The bundle
	/// is unloaded right after the texture is taken from it.
	/// </summary>
	public static void LoadLanguageTexture() {
		s_itemSelectedTexture = null;
		if( AssetBundleLoader.mInstance && AssetBundleLoader.mInstance.IsExistFile( LANGUAGE_ASSET_BUNDLE_NAME ) ) {
			AssetBundle assetbundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( LANGUAGE_ASSET_BUNDLE_NAME );
			if( assetbundle != null ) {
				s_itemSelectedTexture	= assetbundle.LoadAsset( ITEM_SELECTED_TEXTURE_NAME, typeof( Texture2D ) ) as Texture2D;
				assetbundle = null;
			}
			AssetBundleLoader.mInstance.UnLoadAssetBundle();
		}
	}

	public static void Clear() {
		s_itemSelectedTexture = null;
	}

	public static Texture2D GetItemSelectedTexture() {
		return s_itemSelectedTexture;
	}

	// トレード選手数上限
	public static int GetTradeFootballerMax() {
		return GameConstantDataManager.Get( "MAX_TRADE_FOOTBALLER" ).intValue;
	}

	/// <summary>
	/// 交換できるかどうか判定.
	/// </summary>
	public static bool IsCanTrade( OtherUser other_user )
	{
		// The && chain stops at the first failed condition, and the login-day check runs last.
		bool result = ( FriendList.OtherUserUtil.IsSamePublisher( other_user ) &&
					    FriendList.OtherUserUtil.IsSameDivision( other_user ) &&
					    FriendList.OtherUserUtil.IsFriendship( other_user ) &&
						!FriendList.OtherUserUtil.IsTrading( other_user ) &&
						CheckTotalLoginDay( other_user ) );
		return result;		
	}

	/// <summary>
	/// 交換できるかどうか判定.自分
	/// </summary>
	public static bool CheckMyTotalLoginDay( bool dialog = false )
	{
		int myday = GameStateManager.mUserData.mValue.total_login_day;
		int limitday = GameConstantDataManager.Get( "PRESENT_LIMIT_LOGIN_DAY" ).intValue;

		bool result = (myday >= limitday);
		if ( dialog && !result ) {
			// プレイ日数が不足しています。
			string text = string.Format( TextDataManager.Change( "MSG_FRIENDSHIP_D_PLAYERPLAYTIMESHORTAGE01" ), limitday );
			DialogManager.mInstance.CallAppliDialogBase( text, BaseDialog.ButtonType.Ok, null, true );
		}
		return result;
	}


	/// <summary>
	/// 交換できるかどうか判定.相手
	/// </summary>
	public static bool CheckTotalLoginDay( OtherUser other_user, bool dialog = false )
	{
		if ( other_user == null )
			return false;

		int targetday = other_user.total_login_day;
		int limitday = GameConstantDataManager.Get( "PRESENT_LIMIT_LOGIN_DAY" ).intValue;

		bool result = (targetday >= limitday);
		if ( dialog && !result ) {
			// 相手のプレイ日数が不足しています。
			string text = string.Format( TextDataManager.Change( "MSG_FRIENDSHIP_D_TARGETPLAYERPLAYTIMESHORTAGE01" ), limitday );
			DialogManager.mInstance.CallAppliDialogBase( text, BaseDialog.ButtonType.Ok, null, true );
		}
		return result;
	}

	// 通知表示
	public static void DispNotify( TradeNotify trade_notify )
	{
		if ( trade_notify != null )
		{
			string text = string.Empty;
		
			string name = trade_notify.target_club_name;
			if ( trade_notify.type == GameConstantDataManager.Get( "TRADE_NOTIFY_TYPE_REQUEST" ).intValue )
			{
				// トレード申請がされました
				text = string.Format( TextDataManager.Change( "MSG_TRADE_D_ANNOUNCE02" ) );
			}
			else if ( trade_notify.type == GameConstantDataManager.Get( "TRADE_NOTIFY_TYPE_RESPONSE" ).intValue )
			{
				// トレード応答を承諾されました
				text = string.Format( TextDataManager.Change( "MSG_TRADE_D_ANNOUNCE03" ) );
			}
			else if ( trade_notify.type == GameConstantDataManager.Get( "TRADE_NOTIFY_TYPE_CANCELED_DEAD" ).intValue )
			{
				// トレード申請の有効期限が切れました。
				text = string.Format( TextDataManager.Change( "MSG_TRADE_D_TRADECANCELREPORT" ) );
			}
			else if ( trade_notify.type == GameConstantDataManager.Get( "TRADE_NOTIFY_TYPE_COMPLETE" ).intValue )
			{
				// ○○とのトレードが完了しました。
				text = string.Format( TextDataManager.Change( "MSG_TRADE_D_TRADECOMPLETION" ), name );
			}
			else if ( trade_notify.type == GameConstantDataManager.Get( "TRADE_NOTIFY_TYPE_BACK_TRADE_TICKET" ).intValue )
			{
				// トレード申請を拒否されました。
				text = string.Format( TextDataManager.Change( "MSG_TRADE_D_ANNOUNCE01" ), name );
			}

			DialogManager.mInstance.CallAppliDialogBase( text, BaseDialog.ButtonType.Ok, null, true );
		}
	}

	/// <summary>
	/// A null box gives null, and other boxes pass their type, value and count to the int overload.
	/// </summary>
	public static OwnedFootballerData CreateOwnedFootballerData( UserBox user_box, OtherUser other_user = null )
	{
		if ( user_box == null ) return null;
		return CreateOwnedFootballerData( user_box.target_type, user_box.target_value, user_box.cnt, other_user );
	}

	/// <summary>
	/// Same as the UserBox overload, for trade box entries.
	/// </summary>
	public static OwnedFootballerData CreateOwnedFootballerData( UserBoxTradeFootballer trade_box, OtherUser other_user = null )
	{
		if ( trade_box == null ) return null;
		return CreateOwnedFootballerData( trade_box.target_type, trade_box.target_value, trade_box.cnt, other_user );
	}

	/// <summary>
	/// A null other_user means this user. For PC targets, this user's footballer takes level from
	/// cnt and SetupMyTeam, while another user's is fixed at level 1 with SetupOtherTeam. MAX
	/// targets look up MaxFootballerData, which TradeScene.init loads when empty, and use
	/// SetupMaxFootballer for this user. An unknown type or null user data returns null.
	/// </summary>
	public static OwnedFootballerData CreateOwnedFootballerData( int target_type, int target_value, int cnt, OtherUser other_user = null )
	{
		OwnedFootballerData owend = null;

		UserData userdata = null;
		bool isme =  (other_user == null);
		if ( isme ) {
			userdata = GameStateManager.mUserData.mValue;
		} else {
			userdata = other_user.GetConvertUserData();
		}

		if ( userdata != null )
		{
			if ( target_type == GameConstantDataManager.Get( "TARGET_TYPE_PC_FOOTBALLER" ).intValue )
			{
				owend = new OwnedFootballerData( 0, userdata.user_id, OwnedFootballerType.Pc, target_value );
				if ( isme ) {
					owend.level = cnt;
					owend.SetupMyTeam(0);
				} else {
					owend.level = 1;
					owend.SetupOtherTeam(0);
				}								
			}		
			else if ( target_type == GameConstantDataManager.Get( "TARGET_TYPE_MAX_FOOTBALLER" ).intValue )
			{
				MaxFootballerData data = MaxFootballerDataManager.Get( target_value );
				
				owend = new OwnedFootballerData( 0, userdata.user_id, OwnedFootballerType.Pc, data.pc_footballer_id );
				if ( isme ) {
					owend.SetupMaxFootballer( data );			
				} else {
					owend.level = 1;
					owend.SetupOtherTeam(0);
				}								
			}
		}
		return owend;
	}

	// 枚数だけ数える
	public static int CalcItemTotalNum( List<ItemStack> item_list )
	{
		int result = 0;
		if ( item_list != null )
		{
			for ( int i = 0; i < item_list.Count; ++i )
			{
				result += item_list[i].cnt;
			}
		}
		return result;
	}
}
