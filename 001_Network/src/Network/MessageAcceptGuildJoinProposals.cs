//-----------------------------------------------------------------------------
// MessageAcceptGuildJoinProposals.cs
//-----------------------------------------------------------------------------
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

namespace Network
{
	public class MessageAcceptGuildJoinProposals : Core.NetworkMessage
    {
		public MessageAcceptGuildJoinProposals (MessageCallback callback, int userId)
			: base( Common.ApiType.AcceptGuildJoinProposals, callback )
		{
			m_userId = userId;
		}

		/// <summary>
		/// user_id goes into the request only when GetCheckData returns a dictionary; true is
		/// returned either way.
		/// </summary>
		protected override bool SendContent(ref string url, ref IDictionary data)
		{		        
			url  = GetUrl( Api );
			data = GetCheckData();

		    if( data != null )
		    {
				data.Add( "user_id", m_userId );
			}
			
			return true;
		}

		/// <summary>
		/// Fills mGuildInviting from the guild_inviting list. One member that FromJson rejects
		/// makes the whole reply fail, leaving the members read so far in the list.
		/// </summary>
		protected override bool CallbackNetworkContent (bool success, IDictionary data, StatusCode statusCode)
		{
			if( success == false )
			{
				return false;
			}			
			List<object> guildInviting = null;
			if( ! Core.NetworkMessage._CheckObject2List( data, "guild_inviting", out guildInviting ) )
			{
				return false;
			}
			// A null list is not an error; mGuildInviting then keeps its previous value.
			if( guildInviting != null )
			{
				mGuildInviting = new List<GuildMember>();
				for( int i=0; i<guildInviting.Count; ++i )
				{
					IDictionary guildMemberContent = guildInviting[i] as IDictionary;
					GuildMember guildMember;
					if( ! JsonHelper.FromJson<GuildMember>( guildMemberContent, out guildMember ) )
					{
						return false;
					}
					mGuildInviting.Add( guildMember );
				}
			}
			return true;
		}

		private int m_userId;
		public List<GuildMember> mGuildInviting;
	}
}
