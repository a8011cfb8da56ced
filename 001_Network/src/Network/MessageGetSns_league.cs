/*
 * Requests league data for one rule id and reads three parts of the reply: the league status under
 * league, a ranking list under ranking_list, and the entry under my_ranking. They are read in that
 * order, and false is returned at the first failure.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// リーグ情報の取得メッセージクラス
	/// </summary>
	public class MessageGetSns_league : Core.NetworkMessage
	{
		/// <summary>
		/// The constructor's snsid value is stored here and sent under the key sns_rank_rule_id.
		/// </summary>
		private int		m_snsId;

		public UserCareerLeagueResult			mLeagueStatus;
		public List<LeagueRanking>				mRankingList;
		public OtherUser			      mMyRanking;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="callback">終了時のコールバック</param>
		public MessageGetSns_league( MessageCallback callback, int snsid )
			: base( Common.ApiType.GetSnsLeague, callback )
		{
			m_snsId	= snsid;
		}

		/// <summary>
		/// 送信内容
		/// </summary>
		/// <param name="url"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();
			if ( null != data )
			{
				data.Add( "sns_rank_rule_id", m_snsId );
			}
			return true;
		}

		/// <summary>
		/// コールバック　受信内容
		/// </summary>
		/// <param name="success"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success ) {
				return false;
			}

			if ( !JsonHelper.FromJson<UserCareerLeagueResult>( data, out mLeagueStatus, "league" ) )
			{
				return false;
			}

			List<object> rank_list = null;
			if( !GetPacketParam( data, "ranking_list", out rank_list ) )
			{
				return false;
			}

			// mRankingList stays null when the list is null, while mLeagueStatus may already be
			// set by the step above.
			if( rank_list != null )
			{
				mRankingList = new List<LeagueRanking>();
				for( int i=0;i<rank_list.Count; i++)
				{
					IDictionary dict = rank_list[i] as IDictionary;
					LeagueRanking ranking;
					if( !JsonHelper.FromJson<LeagueRanking>( dict, out ranking ) )
					{
						return	false;
					}
					mRankingList.Add( ranking );
				}
			}

			// A failure here returns false with the league status and ranking list already
			// replaced.
			if ( !JsonHelper.FromJson<OtherUser>( data, out mMyRanking, "my_ranking" ) )
			{
				return false;
			}

			return true;
		}
	}
}
