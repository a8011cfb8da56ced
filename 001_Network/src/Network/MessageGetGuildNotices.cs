/*
 * Fetches a page of guild notices and then reads the notices and a total count from the reply.
 * SendContent adds guild id, limit and offset only when each one is set. CallbackNetworkContent
 * turns guild_notice into GuildNotice objects and then reads total_count. It returns false at the
 * first missing key or bad entry, so a field read before that point may already hold new values
 * while later ones keep their old ones.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetGuildNotices : Core.NetworkMessage
	{
		private int?	m_guildId	= null;
		private int?	m_limit		= null;
		private int?	m_offset	= null;

		public List<GuildNotice> mGuildNotice;
		public int mTotalCount;

		public MessageGetGuildNotices( MessageCallback callback, int? guild_id, int? limit, int? offset )
			: base( Common.ApiType.GetGuildNotices, callback )
		{
			m_guildId	= guild_id;
			m_limit		= limit;
			m_offset	= offset;
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if ( null != data )
			{
				if ( m_guildId.HasValue )
				{
					data.Add( "guild_id", m_guildId.Value );
				}

				if ( m_limit.HasValue )
				{
					data.Add( "limit", m_limit.Value );
				}
				if ( m_offset.HasValue )
				{
					data.Add( "offset", m_offset.Value );
				}
			}

			return true;
		}

		protected override bool CallbackNetworkContent( bool success, IDictionary data , StatusCode statusCode )
		{
			if ( !success )
			{
				return false;
			}


			// ギルドのお知らせ
			List<object>	param	= null;
			if ( !GetPacketParam( data, "guild_notice",	out param ) )
			{
				return	false;
			}

			if ( null != param )
			{
				mGuildNotice = new List<GuildNotice>();

				for( int i = 0; i < param.Count; i++ )
				{
					IDictionary paramDict = param[i] as IDictionary;
					GuildNotice guildNotice;
					if ( !JsonHelper.FromJson<GuildNotice>( paramDict, out guildNotice ) )
					{
						return false;
					}
					mGuildNotice.Add( guildNotice );
				}
			}

			// total_count is read after the notice list, so when it fails the method returns false
			// with mGuildNotice already replaced.
			if ( !GetPacketParam( data, "total_count", out mTotalCount ) )
			{
				return false;
			}


			return true;
		}
	}
}
