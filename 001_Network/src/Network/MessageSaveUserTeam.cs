/*
 * Saves one team deck to the server and parses what comes back. The constructor flattens a
 * TeamData into nullable fields. SendContent then adds only the non-null fields, plus cup_type and
 * deck_num, to the check data. The callback also accepts a CUP_REGULATION_VIOLATION failure, so
 * the regulation details can still be read. It fills the campaign item, regulation check and team
 * lists in that order, stopping at the first part that fails to read or parse.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// ユーザーチーム保存
	/// </summary>
	public class MessageSaveUserTeam : Core.NetworkMessage
	{
		/// <summary>
		/// Always sent; it stays 0 when teamData is null, even if the caller passed another
		/// cup_type.
		/// </summary>
		private int m_cup_type;
		/// <summary>
		/// Sent only when non-null; the constructor default of null leaves the key out.
		/// </summary>
		private int? m_target_schedule_value;
		/// <summary>
		/// Null when the caller passes null or 0, so a deck_type of 0 is never put on the wire.
		/// </summary>
		private int? m_deck_type;
		/// <summary>
		/// Always sent, even when teamData was null and the field kept its default of 0.
		/// </summary>
		private int m_deck_num;
		/// <summary>
		/// Taken from teamData; the deck_name key is omitted when it is null.
		/// </summary>
		private string m_deck_name;
		private int? m_formation_id;
		private int? m_user_footballer_id1;
		private int? m_user_footballer_id2;
		private int? m_user_footballer_id3;
		private int? m_user_footballer_id4;
		private int? m_user_footballer_id5;
		private int? m_user_footballer_id6;
		private int? m_user_footballer_id7;
		private int? m_user_footballer_id8;
		private int? m_user_footballer_id9;
		private int? m_user_footballer_id10;
		private int? m_user_footballer_id_keeper;
		private int? m_user_footballer_id_bench1;
		private int? m_user_footballer_id_bench2;
		private int? m_user_footballer_id_bench3;
		private int? m_user_footballer_id_bench4;
		private int? m_user_footballer_id_bench5;
		/// <summary>
		/// The set-piece and captain role fields are null when unset in teamData, and each is then
		/// left out of the request.
		/// </summary>
		private int? m_roll_kicker_fk_short_num;
		private int? m_roll_kicker_fk_long_num;
		private int? m_roll_kicker_ck_left_num;
		private int? m_roll_kicker_ck_right_num;
		private int? m_roll_kicker_pk_num;
		private int? m_roll_captain_num;

		/// <summary>
		/// Filled by the callback; left untouched when GetPacketParam gives a null token.
		/// </summary>
		public List<GetCampaignItem> mGetCampaignItems;  //キャンペーンアイテム
		/// <summary>
		/// Filled by the callback even on a CUP_REGULATION_VIOLATION failure, so the violation
		/// details reach the caller.
		/// </summary>
		public List<RegulationCheck> mRegulationCheck;
		/// <summary>
		/// Replaced with a fresh list only when the response carries a non-null user_teams token.
		/// </summary>
		public List<TeamData> mUserTeams;  //チーム

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageSaveUserTeam( MessageCallback callback, int? deck_type, int deck_num, TeamData teamData, int cup_type = 0, int? target_schedule_value = null )
			: base( Common.ApiType.SaveUserTeam, callback )
		{
			// With a null teamData every field keeps its default. Trace: cup_type 0 and deck_num 0
			// are sent, and no other key is, whatever cup_type, deck_num and target_schedule_value
			// were passed.
			if( teamData != null )
			{
				m_cup_type = cup_type;
				m_target_schedule_value = target_schedule_value;
				// Example: deck_type 0 becomes null, so no deck_type key is sent; deck_type 3
				// stays 3 and is sent as 3.
				m_deck_type = ( deck_type == 0 ) ? null : deck_type;
				m_deck_name = teamData.deck_name;
				m_deck_num = deck_num;
				m_formation_id = ( int? )teamData.formation_id;
				// The ten outfield players and the keeper are read with .Value and no HasValue
				// check, unlike the bench and role fields below.
				m_user_footballer_id1 = ( int? )teamData.user_footballer_id1.Value;
				m_user_footballer_id2 = ( int? )teamData.user_footballer_id2.Value;
				m_user_footballer_id3 = ( int? )teamData.user_footballer_id3.Value;
				m_user_footballer_id4 = ( int? )teamData.user_footballer_id4.Value;
				m_user_footballer_id5 = ( int? )teamData.user_footballer_id5.Value;
				m_user_footballer_id6 = ( int? )teamData.user_footballer_id6.Value;
				m_user_footballer_id7 = ( int? )teamData.user_footballer_id7.Value;
				m_user_footballer_id8 = ( int? )teamData.user_footballer_id8.Value;
				m_user_footballer_id9 = ( int? )teamData.user_footballer_id9.Value;
				m_user_footballer_id10 = ( int? )teamData.user_footballer_id10.Value;
				m_user_footballer_id_keeper = ( int? )teamData.user_footballer_id_keeper.Value;
				// Bench slots map an unset value to null, so an empty bench slot becomes a missing
				// key rather than a null value.
				m_user_footballer_id_bench1 = teamData.user_footballer_id_bench1.HasValue ? ( int? )teamData.user_footballer_id_bench1.Value : null;
				m_user_footballer_id_bench2 = teamData.user_footballer_id_bench2.HasValue ? ( int? )teamData.user_footballer_id_bench2.Value : null;
				m_user_footballer_id_bench3 = teamData.user_footballer_id_bench3.HasValue ? ( int? )teamData.user_footballer_id_bench3.Value : null;
				m_user_footballer_id_bench4 = teamData.user_footballer_id_bench4.HasValue ? ( int? )teamData.user_footballer_id_bench4.Value : null;
				m_user_footballer_id_bench5 = teamData.user_footballer_id_bench5.HasValue ? ( int? )teamData.user_footballer_id_bench5.Value : null;
				m_roll_kicker_fk_short_num = teamData.roll_kicker_fk_short_num.HasValue ? ( int? )teamData.roll_kicker_fk_short_num.Value : null;
				m_roll_kicker_fk_long_num = teamData.roll_kicker_fk_long_num.HasValue ? ( int? )teamData.roll_kicker_fk_long_num.Value : null;
				m_roll_kicker_ck_left_num = teamData.roll_kicker_ck_left_num.HasValue ? ( int? )teamData.roll_kicker_ck_left_num.Value : null;
				m_roll_kicker_ck_right_num = teamData.roll_kicker_ck_right_num.HasValue ? ( int? )teamData.roll_kicker_ck_right_num.Value : null;
				m_roll_kicker_pk_num = teamData.roll_kicker_pk_num.HasValue ? ( int? )teamData.roll_kicker_pk_num.Value : null;
				m_roll_captain_num = teamData.roll_captain_num.HasValue ? ( int? )teamData.roll_captain_num.Value : null;
			}
		}

		/// <summary>
		/// リクエスト用データ作成.
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			// 送信URL作成.
			url = GetUrl( Api );

			// 送信データ作成.
			data = GetCheckData();
			// cup_type and deck_num go out unconditionally. Every other key is added only when its
			// field is non-null.
			if( data != null )
			{
				data.Add( "cup_type", m_cup_type );
				if( m_target_schedule_value != null )
				{
					// Passing the int? without .Value is equivalent here: a non-null int? boxes to
					// a plain int.
					data.Add( "target_schedule_value", m_target_schedule_value );
				}
				if( m_deck_type != null )
				{
					data.Add( "deck_type", m_deck_type.Value );
				}
				if( m_deck_name != null ) { data.Add( "deck_name", m_deck_name ); }
				data.Add( "deck_num", m_deck_num );
				if( m_formation_id != null ) { data.Add( "formation_id", m_formation_id ); }
				if( m_user_footballer_id1 != null ) { data.Add( "user_footballer_id1", m_user_footballer_id1 ); }
				if( m_user_footballer_id2 != null ) { data.Add( "user_footballer_id2", m_user_footballer_id2 ); }
				if( m_user_footballer_id3 != null ) { data.Add( "user_footballer_id3", m_user_footballer_id3 ); }
				if( m_user_footballer_id4 != null ) { data.Add( "user_footballer_id4", m_user_footballer_id4 ); }
				if( m_user_footballer_id5 != null ) { data.Add( "user_footballer_id5", m_user_footballer_id5 ); }
				if( m_user_footballer_id6 != null ) { data.Add( "user_footballer_id6", m_user_footballer_id6 ); }
				if( m_user_footballer_id7 != null ) { data.Add( "user_footballer_id7", m_user_footballer_id7 ); }
				if( m_user_footballer_id8 != null ) { data.Add( "user_footballer_id8", m_user_footballer_id8 ); }
				if( m_user_footballer_id9 != null ) { data.Add( "user_footballer_id9", m_user_footballer_id9 ); }
				if( m_user_footballer_id10 != null ) { data.Add( "user_footballer_id10", m_user_footballer_id10 ); }
				if( m_user_footballer_id_keeper != null ) { data.Add( "user_footballer_id_keeper", m_user_footballer_id_keeper ); }
				if( m_user_footballer_id_bench1 != null ) { data.Add( "user_footballer_id_bench1", m_user_footballer_id_bench1.Value ); }
				if( m_user_footballer_id_bench2 != null ) { data.Add( "user_footballer_id_bench2", m_user_footballer_id_bench2.Value ); }
				if( m_user_footballer_id_bench3 != null ) { data.Add( "user_footballer_id_bench3", m_user_footballer_id_bench3.Value ); }
				if( m_user_footballer_id_bench4 != null ) { data.Add( "user_footballer_id_bench4", m_user_footballer_id_bench4.Value ); }
				if( m_user_footballer_id_bench5 != null ) { data.Add( "user_footballer_id_bench5", m_user_footballer_id_bench5.Value ); }
				if( m_roll_kicker_fk_short_num != null ) { data.Add( "roll_kicker_fk_short_num", m_roll_kicker_fk_short_num.Value ); }
				if( m_roll_kicker_fk_long_num != null ) { data.Add( "roll_kicker_fk_long_num", m_roll_kicker_fk_long_num.Value ); }
				if( m_roll_kicker_ck_left_num != null ) { data.Add( "roll_kicker_ck_left_num", m_roll_kicker_ck_left_num.Value ); }
				if( m_roll_kicker_ck_right_num != null ) { data.Add( "roll_kicker_ck_right_num", m_roll_kicker_ck_right_num.Value ); }
				if( m_roll_kicker_pk_num != null ) { data.Add( "roll_kicker_pk_num", m_roll_kicker_pk_num.Value ); }
				if( m_roll_captain_num != null ) { data.Add( "roll_captain_num", m_roll_captain_num.Value ); }
			}

			// リクエスト用データ作成完了.
			return true;
		}

		/// <summary>
		/// コールバックのハンドリング.
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			// 異常発生.
			if( success == false && statusCode != StatusCode.CUP_REGULATION_VIOLATION )
				return false;

			// キャンペーンアイテム取得.
			{
				// Each block follows the same pattern. If GetPacketParam returns false, the whole
				// callback fails. A null token skips the list. Otherwise every entry is converted
				// with JsonHelper.FromJson.
				List<object> token = null;
				// A false here returns before the regulation and team lists are read.
				if( GetPacketParam( data, "get_campaign_items", out token ) == false ) return false;
				if( token != null )
				{
					mGetCampaignItems = new List<GetCampaignItem>();
					for( int i = 0; i < token.Count; ++i )
					{
						// An entry that is not a dictionary becomes null through as;
						// JsonHelper.FromJson decides whether that fails.
						IDictionary this_data = token[i] as IDictionary;
						GetCampaignItem obj;
						// A failed entry returns false, leaving mGetCampaignItems holding only the
						// entries parsed so far.
						if( JsonHelper.FromJson<GetCampaignItem>( this_data, out obj ) == false ) return false;
						mGetCampaignItems.Add( obj );
					}
				}
			}

			// レギュレーションチェック.
			{
				List<object> token = null;
				// Read after the campaign items, so a campaign parsing failure prevents this list
				// from being filled.
				if( GetPacketParam( data, "regulation_check", out token ) == false ) return false;
				if( token != null )
				{
					mRegulationCheck = new List<RegulationCheck>();
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_data = token[i] as IDictionary;
						RegulationCheck obj;
						if( JsonHelper.FromJson<RegulationCheck>( this_data, out obj ) == false ) return false;
						mRegulationCheck.Add( obj );
					}
				}
			}

			// ユーザーチーム情報取得.
			{
				List<object> token = null;
				// Last of the three lists; a failure here returns false after the other two are
				// already populated.
				if( GetPacketParam( data, "user_teams", out token ) == false ) return false;
				if( token != null )
				{
					mUserTeams = new List<TeamData>();
					for( int i = 0; i < token.Count; ++i )
					{
						IDictionary this_bulk = token[i] as IDictionary;
						TeamData this_obj;
						if( JsonHelper.FromJson<TeamData>( this_bulk, out this_obj ) == false ) return false;
						mUserTeams.Add( this_obj );
					}
				}
			}

			// Also reached for a CUP_REGULATION_VIOLATION failure once all lists parse, so true
			// here does not by itself mean the team was saved.
			return true;
		}
	}
}
