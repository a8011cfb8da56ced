/*
 * Declines a club join invitation by sending a user ID, then reads the remaining invitations from
 * "guild_inviting" into a list of GuildMember. A false read, or any element that fails conversion,
 * returns false at once.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// クラブ加入の勧誘を拒否するメッセージ
	/// </summary>
	public class MessageDeclineGuildJoinProposals : Core.NetworkMessage
	{
	 #region Properties
		/// <summary>
		/// クラブ勧誘リスト
		/// </summary>
		public List<GuildMember> mGuildInviting;
	#endregion
	
	 #region Variables
		// ユーザID
		private int m_userId;
		#endregion

		/// <summary>
		/// クラブ加入の勧誘を拒否するメッセージ
		/// </summary>
		/// <param name="callback">通信完了時のコールバック</param>
		/// <param name="userId">ユーザID</param>
		public MessageDeclineGuildJoinProposals( MessageCallback callback, int userId )
			: base( Common.ApiType.DeclineGuildJoinProposals, callback )
		{
			m_userId = userId;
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
				data.Add( "user_id", m_userId);
			}

			return true;
		}

		/// <summary>
		/// 受信したJsonを解析
		/// </summary>
		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if( success == false ) { return false; }
			
			List<object> guildInviting = null;
			// A null array leaves mGuildInviting unassigned, so on a fresh message it is null
			// rather than empty.
			if (GetPacketParam( data, "guild_inviting", out guildInviting) == false)
			{
				return false;
			}
			if ( guildInviting != null )
			{
				// The list is created before the loop, so a failure at element i leaves the field
				// holding elements 0 to i-1.
				mGuildInviting = new List<GuildMember>();
				for (int i = 0; i < guildInviting.Count; i++)
				{
					IDictionary guild = guildInviting[i] as IDictionary;
					GuildMember gm;
					if (!JsonHelper.FromJson(guild, out gm))
					{
						return false;
					}
					mGuildInviting.Add( gm );
				}
			}
			return true;
		}
	}
}
