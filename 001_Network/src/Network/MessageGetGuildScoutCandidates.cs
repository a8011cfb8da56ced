/*
 * Requests guild scout candidates using a count, a type and value pair and a nationality, then
 * turns guild_scout_candidates into GuildScoutUser objects. The result sits behind a property that
 * only this class can set. Only type is sent every time; each of the other fields is added only
 * when it is present. A missing key or an entry that fails to convert makes CallbackNetworkContent
 * return false.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetGuildScoutCandidates : Core.NetworkMessage
	{
		public List<GuildScoutUser> mGuildScoutCandidates
		{
			get; private set;
		}

		int?	m_cnt			= null;
		int		m_type;
		string	m_value;
		int?	m_ownNationality	= null;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="callback">終了時のコールバック</param>
		/// <param name="cnt">取得数</param>
		public MessageGetGuildScoutCandidates( MessageCallback callback, int? cnt, int type, string value, int? own_nationality)
			: base( Common.ApiType.GetGuildScoutCandidates, callback )
		{
			m_cnt			= cnt;
			m_type			= type;
			m_value			= value;
			m_ownNationality = own_nationality;
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if ( null != data )
			{
				if ( m_cnt.HasValue )
				{
					// Adds the nullable itself rather than its Value, unlike own_nationality
					// below; because HasValue is true here, the boxed object is the plain int.
					data.Add( "cnt", m_cnt );
				}
				data.Add( "type", m_type );
				// A null value is left out of the request entirely rather than sent as a null
				// entry.
				if ( m_value != null )
				{
					data.Add( "value", m_value );
				}
				if(m_ownNationality.HasValue)
				{
					data.Add( "own_nationality", m_ownNationality.Value );
				}
				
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
			if ( !GetPacketParam( data, "guild_scout_candidates",	out param ) )
			{
				return	false;
			}

			if ( null != param )
			{
				mGuildScoutCandidates = new List<GuildScoutUser>();

				for( int i = 0; i < param.Count; i++ )
				{
					IDictionary paramDict = param[i] as IDictionary;
					GuildScoutUser guildScoutUser;
					if ( !JsonHelper.FromJson<GuildScoutUser>( paramDict, out guildScoutUser ) )
					{
						return false;
					}
					mGuildScoutCandidates.Add( guildScoutUser );
				}
			}

			return true;
		}
	}
}
