//-----------------------------------------------------------------------------
// MessageAcceptGuildScoutProposals.cs
//-----------------------------------------------------------------------------
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

namespace Network
{	
    //-------------------------------------------------------------------------
    /// ギルド勧誘の承認
    //-------------------------------------------------------------------------
    public class MessageAcceptGuildScoutProposals : Core.NetworkMessage
    {
        //---------------------------------------
        // constructor
        //---------------------------------------
		public MessageAcceptGuildScoutProposals(MessageCallback callback, int guildId)
			: base( Common.ApiType.AcceptGuildScoutProposals, callback )
		{
			mGuildId = guildId;
		}

		/// <summary>
		/// Callers can read it after sending; only the constructor sets it.
		/// </summary>
		public int  mGuildId { get; private set; }

		/// <summary>
		/// Adds only guild_id to GetCheckData's dictionary, and only when that dictionary is not
		/// null; true is returned either way.
		/// </summary>
		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url  = GetUrl( Api );
			data = GetCheckData();
		    if( data != null )
		    {
				data.Add( "guild_id", mGuildId );
			}
			return true;
		}

		/// <summary>
		/// The reply carries nothing this class reads, so the result is just the success flag.
		/// </summary>
		protected override bool CallbackNetworkContent (bool success, IDictionary data, StatusCode statusCode)
		{
			if( success == false )
			{
				return false;
			}			
			return true;
		}
	}
}
