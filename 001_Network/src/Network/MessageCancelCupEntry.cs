/*
 * Cancels a cup entry for one cup type, optionally narrowed by a schedule value, and collects the
 * user's current teams from the reply. SendContent always sends cup_type and adds
 * target_schedule_value only when one was given. CallbackNetworkContent turns the "user_teams"
 * array into TeamData objects in mUserTeams.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// カップエントリー取消のためのメッセージ
	/// </summary>
	public class MessageCancelCupEntry : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// ユーザーが所持する現時点でのチーム情報
		/// </summary>
		public List<TeamData> mUserTeams;
		#endregion
	
	 #region Variables
		// エントリーを取り消すカップ種別
		private int m_cupType;
		// 対象のカップ開催スケジュールの値
		private int? m_targetScheduleValue;
		#endregion

		/// <summary>
		/// カップエントリー取消のためのメッセージ
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		/// <param name="cup_type">カップ種別</param>
		/// <param name="target_schedule_value">対象のカップ開催スケジュールの値</param>
		public MessageCancelCupEntry( MessageCallback callback, int cup_type, int? target_schedule_value )
			: base( Common.ApiType.CancelCupEntry, callback )
		{
			m_cupType = cup_type;
			m_targetScheduleValue = target_schedule_value;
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
				data.Add ("cup_type", m_cupType);
				// A null schedule value omits the key entirely instead of sending zero.
				if ( m_targetScheduleValue.HasValue == true )
				{
					data.Add ("target_schedule_value", m_targetScheduleValue.Value);
				}
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			List<object> teams = null;
			// Only a false return from GetPacketParam fails the reply. A null list is accepted and
			// leaves mUserTeams unassigned, so callers must handle null.
			if (GetPacketParam( data, "user_teams", out teams) == false)
			{
				return false;
			}
			if ( teams != null )
			{
				// The list is created before the loop, so if entry i fails to parse, the method
				// returns false with mUserTeams already holding entries 0 to i-1.
				mUserTeams = new List<TeamData>();
				for (int i = 0; i < teams.Count; i++)
				{
					IDictionary team = teams[i] as IDictionary;
					TeamData td;
					if (!JsonHelper.FromJson(team, out td))
					{
						return false;
					}
					mUserTeams.Add( td );
				}
			}
			
			return true;
		}
	}
}
