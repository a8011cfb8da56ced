/*
 * Requests guild proposals for one type value. The reply yields two things: a list of GuildStatus
 * objects from guild_statuses and a single GuildScoutUser from guild_scout_user. The list is
 * filled first. If the user object then fails to parse, the method returns false with
 * mGuildStatuses already replaced.
 */
using System.Collections;
using System.Collections.Generic;


namespace Network
{
	public class MessageGetGuildUserProposals : Core.NetworkMessage
	{
		public List<GuildStatus>	mGuildStatuses;
		public GuildScoutUser		mGuildScoutUser;

		int		m_type;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="callback">終了時のコールバック</param>
		/// <param name="type">GuildStatus.Typeの値</param>
		public MessageGetGuildUserProposals( MessageCallback callback, int type )
			: base( Common.ApiType.GetGuildUserProposals, callback )
		{
			m_type		= type;
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if ( null != data )
			{
				data.Add( "type", m_type );
			}

			return true;
		}

		protected override bool CallbackNetworkContent( bool success, IDictionary data, StatusCode statusCode )
		{
			if ( !success )
			{
				return false;
			}


			List<object>	param	= null;
			if ( !GetPacketParam( data, "guild_statuses",	out param ) )
			{
				return	false;
			}

			if ( null != param )
			{
				mGuildStatuses = new List<GuildStatus>();

				for( int i = 0; i < param.Count; i++ )
				{
					IDictionary paramDict = param[i] as IDictionary;
					GuildStatus guildStatus;
					if ( !JsonHelper.FromJson<GuildStatus>( paramDict, out guildStatus ) )
					{
						return false;
					}
					mGuildStatuses.Add( guildStatus );
				}
			}

			// Unlike the list above, this reads one nested object by key straight from the
			// response dictionary, so no loop or null check is needed.
			if ( !JsonHelper.FromJson<GuildScoutUser>( data, out mGuildScoutUser, "guild_scout_user" ) )
			{
				return false;
			}

			return true;
		}
	}
}
