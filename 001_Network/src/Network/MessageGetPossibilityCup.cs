/*
 * Retrieves the cup state in one response: current cups, regular and regulation cup schedule ids,
 * the challenge and beginner schedule ids, finished cup results, campaign reward items, and the
 * groups whose all-cup campaign award is already taken. CallbackNetworkContent reads these keys in
 * a fixed order. It returns false at the first missing key or failed conversion, leaving fields
 * parsed before that point updated and later ones unchanged. Each list stays null when its array
 * is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetPossibilityCup : Core.NetworkMessage
	{
		public	List<CurrentCup>			mCurrentCups;		// カップ情報リスト
		public	List<int>					mCupScheduleIds;	// 通常大会カップスケジュールリスト(現在開催中のリーグ大会)
		public	List<int>					mRegulationCupScheduleIds;	// 利用権大会カップスケジュールリスト(現在開催中のリーグ大会)
		/// <summary>
		/// Nullable, unlike the id lists, and filled directly by GetPacketParam rather than through
		/// a local.
		/// </summary>
		public	int?						mChallengeCupScheduleId;	// メインチャレンジ杯スケジュールID
		public	int?						mBeginnerCupScheduleId;	// ビギナー杯スケジュールID

		public	List<FinishedCupResult>		mFinishedCupResult;	// 終了したカップ一覧

		public	List<GetCampaignItem>		mGetCampaignItems;	// キャンペーン報酬で配布されたアイテム一覧

		public	List<int>					mCupAllPlayCampaignAwardWorldCupGroups;	//カップ全制覇キャンペーン報酬獲得済みグループ

		public MessageGetPossibilityCup( MessageCallback callback, List<string> version_list = null )
			: base( Common.ApiType.GetPossibilityCup, callback, null, version_list )
		{
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();
			return	true;
		}

		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success ) 
			{
				return false;
			}

			// 開催中のカップ情報
			List<object> paramCups = null;
			if( !GetPacketParam( data, "current_cups", out paramCups ) )
			{
				return false;
			}

			if( paramCups != null )
			{
				mCurrentCups = new List<CurrentCup>();
				for( int i=0; i<paramCups.Count; i++ )
				{
					IDictionary paramDict = paramCups[i] as IDictionary;
					CurrentCup cup;
					if( !JsonHelper.FromJson<CurrentCup>( paramDict, out cup ) )
					{
						return false;
					}
					mCurrentCups.Add( cup );
				}
			}

			// 開催中のカップスケジュール
			List<object> paramScheduleIds = null;
			if( !GetPacketParam( data, "cup_schedule_ids", out paramScheduleIds ) )
			{
				return false;
			}

			if( paramScheduleIds != null )
			{
				mCupScheduleIds = new List<int>();
				for( int i=0; i<paramScheduleIds.Count; i++ )
				{
					// Convert.ToInt32 accepts whatever numeric type the parser produced, so a long
					// 1203 or a double 1203.0 both become 1203. A null entry becomes 0. A
					// non-numeric string or an out-of-range value throws instead of returning
					// false.
					int cupidx = Convert.ToInt32(paramScheduleIds[i]);
					mCupScheduleIds.Add( cupidx );
				}
			}

			// 開催中の利用権大会カップスケジュール
			List<object> paramRegulationIds = null;
			if( !GetPacketParam( data, "regulation_cup_schedule_ids", out paramRegulationIds ) )
			{
				return false;
			}

			if( paramRegulationIds != null )
			{
				mRegulationCupScheduleIds = new List<int>();
				for( int i=0; i<paramRegulationIds.Count; i++ )
				{
					// Same conversion as the regular schedule ids, kept in a separate list.
					int cupidx = Convert.ToInt32(paramRegulationIds[i]);
					mRegulationCupScheduleIds.Add( cupidx );
				}
			}

			// Both single schedule ids are read straight into their public fields, so a failure on
			// the beginner id leaves the challenge id already updated.
			if( !GetPacketParam( data, "challenge_cup_schedule_id", out mChallengeCupScheduleId ) )
			{
				return false;
			}

			if( !GetPacketParam( data, "beginner_cup_schedule_id", out mBeginnerCupScheduleId ) )
			{
				return false;
			}

			// 終了したカップ一覧
			List<object> paramFinishedCups = null;
			if( !GetPacketParam( data, "finished_cup_results", out paramFinishedCups ) )
			{
				return false;
			}

			if( paramFinishedCups != null )
			{
				mFinishedCupResult = new List<FinishedCupResult>();
				for( int i=0; i<paramFinishedCups.Count; i++ )
				{
					IDictionary paramDict = paramFinishedCups[i] as IDictionary;
					FinishedCupResult cupresult;
					if( !JsonHelper.FromJson<FinishedCupResult>( paramDict, out cupresult ) )
					{
						return false;
					}
					mFinishedCupResult.Add( cupresult );
				}
			}
			
			// キャンペーン報酬で配布されたアイテム一覧
			List<object> paramGetItems = null;
			if( !GetPacketParam( data, "get_campaign_items", out paramGetItems ) )
			{
				return false;
			}
			
			if( paramGetItems != null )
			{
				// A fresh list is made on each call, replacing the one from any earlier response.
				mGetCampaignItems = new List<GetCampaignItem>();
				for( int i=0; i<paramGetItems.Count; i++ )
				{
					IDictionary paramDict = paramGetItems[i] as IDictionary;
					GetCampaignItem getitem;
					if( !JsonHelper.FromJson<GetCampaignItem>( paramDict, out getitem ) )
					{
						return false;
					}
					mGetCampaignItems.Add( getitem );
				}
			}
			
			// カップ全制覇キャンペーン報酬獲得済みグループ
			List<object> paramAwardCups = null;
			// Group ids are converted with Convert.ToInt32 in the same way as the schedule ids,
			// including null becoming 0.
			if( !GetPacketParam( data, "cup_all_play_campaign_award_world_cup_groups", out paramAwardCups ) )
			{
				return false;
			}
			
			if( paramAwardCups != null )
			{
				mCupAllPlayCampaignAwardWorldCupGroups = new List<int>();
				for( int i=0; i<paramAwardCups.Count; i++ )
				{
					int cupidx = Convert.ToInt32(paramAwardCups[i]);
					mCupAllPlayCampaignAwardWorldCupGroups.Add( cupidx );
				}
			}
			
			return true;
		}
	}
}
