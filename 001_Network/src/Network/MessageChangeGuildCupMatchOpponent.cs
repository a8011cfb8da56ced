/*
 * Asks for a different guild cup opponent for the given play day and stores the new opponent along
 * with its ranking figures. The reply is read in order: "opponent" as an Opponent object, then the
 * two nullable ints for club ranking and weekly maximum points.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// ギルドカップの対戦相手を別の対戦相手に変更する
	/// </summary>
	public class MessageChangeGuildCupMatchOpponent : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// クラブリーグの試合の対戦相手
		/// </summary>
		public Opponent mOpponent;
		/// <summary>
		/// 対戦相手のクラブランキングポイント
		/// </summary>
		public int? mOpponentGuildRanking;
		/// <summary>
		/// 対戦相手の週間最大獲得ランキングポイント
		/// </summary>
		public int? mOpponentWeekMaxPoint;
	#endregion
	
		// 現在のプレイ日
		private int m_nowPlayDay;
	
		/// <summary>
		/// ギルドカップの対戦相手を別の対戦相手に変更する
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		public MessageChangeGuildCupMatchOpponent( MessageCallback callback, int nowPlayDay )
			: base( Common.ApiType.ChangeGuildCupMatchOpponent, callback )
		{
			m_nowPlayDay = nowPlayDay;
		}

		/// <summary>
		/// 送信データを作成
		/// </summary>
		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );

			data = GetCheckData();
			if( data != null )
			{
				// The play day is sent exactly as the caller passed it, and only when GetCheckData
				// returned a dictionary.
				data.Add( "now_play_day", m_nowPlayDay );
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			// Each field is the direct out target of its call, so it is overwritten even when that
			// call reports false. A failure also skips every read after it, leaving those fields
			// at their old values.
			if (JsonHelper.FromJson( data, out mOpponent, "opponent") == false)
			{
				return false;
			}
			if ( GetPacketParam( data, "opponent_guild_ranking", out mOpponentGuildRanking ) == false )
			{
				return false;
			}
			if ( GetPacketParam( data, "opponent_week_max_point", out mOpponentWeekMaxPoint ) == false )
			{
				return false;
			}
			return true;
		}
	}
}
