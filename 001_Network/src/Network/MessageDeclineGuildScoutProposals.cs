/*
 * Declines a scout offer from one club by sending its guild ID, then reads the current club
 * statuses from "guild_statuses" into a list of GuildStatus. A false read, or any element that
 * fails conversion, returns false at once.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// クラブスカウトを拒否するメッセージ
	/// </summary>
	public class MessageDeclineGuildScoutProposals : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// クラブスカウト
		/// </summary>
		public List<GuildStatus> mGuildStatuses;
	#endregion
	
	 #region Variables
		// クラブID
		private int m_guildId;
		#endregion

		/// <summary>
		/// クラブスカウトを拒否するメッセージ
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		public MessageDeclineGuildScoutProposals( MessageCallback callback, int guildId )
			: base( Common.ApiType.DeclineGuildScoutProposals, callback )
		{
			m_guildId = guildId;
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
				data.Add( "guild_id", m_guildId );
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			List<object> guildStatuses = null;
			// Only a false return here fails the reply. A null array leaves mGuildStatuses as it
			// was, which is null on a fresh message.
			if (GetPacketParam( data, "guild_statuses", out guildStatuses) == false)
			{
				return false;
			}
			if ( guildStatuses != null )
			{
				// The list exists before conversion starts, so a failure at element i returns with
				// only elements 0 to i-1 stored.
				mGuildStatuses = new List<GuildStatus>();
				for (int i = 0; i < guildStatuses.Count; i++)
				{
					IDictionary guild = guildStatuses[i] as IDictionary;
					GuildStatus gs;
					if (!JsonHelper.FromJson(guild, out gs))
					{
						return false;
					}
					mGuildStatuses.Add( gs );
				}
			}
			return true;
		}
	}
}
