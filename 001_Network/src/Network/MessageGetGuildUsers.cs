/*
 * Loads three lists for a guild in one request, each parsed from its own array into GuildMember
 * objects: members, users being invited, and users who have applied. Parsing builds all three
 * lists in locals first. The public properties are assigned only after every array has succeeded,
 * so a failure at any step leaves the previously held lists untouched.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	public class MessageGetGuildUsers : Core.NetworkMessage
	{
		public List<GuildMember> mGuildMembers
		{
			get; private set;
		}

		public List<GuildMember> mGuildInviting
		{
			get; private set;
		}

		public List<GuildMember> mGuildInvited
		{
			get; private set;
		}

		int?	m_guildId	= null;


		public MessageGetGuildUsers( MessageCallback callback, int? guildId )
			: base( Common.ApiType.GetGuildUsers, callback )
		{
			m_guildId	= guildId;
		}

		protected override bool SendContent( ref string url, ref IDictionary data )
		{
			url = GetUrl( Api );
			data = GetCheckData();

			if ( null != data )
			{
				if ( m_guildId.HasValue )
				{
					// Adds the nullable rather than its Value; with HasValue true the boxed object
					// is a plain int.
					data.Add( "guild_id", m_guildId );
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


			// 受信データの取得
			// ギルドメンバー
			List<object>	guildMemberParam	= null;
			if ( !GetPacketParam( data, "guild_members",	out guildMemberParam ) )
			{
				return	false;
			}

			// The local list starts empty, so a null array yields an empty list rather than null,
			// unlike the message classes that leave their field null.
			List<GuildMember>	guildMember	= new List<GuildMember>();
			if ( null != guildMemberParam )
			{
				foreach ( object obj in guildMemberParam )
				{
					IDictionary paramDict = obj as IDictionary;
					// An element that is not a dictionary fails the whole parse here instead of
					// being passed to JsonHelper as null.
					if ( null == paramDict )
					{
						return	false;
					}

					GuildMember	_guildMember;
					if ( !JsonHelper.FromJson<GuildMember>( paramDict, out _guildMember ) )
					{
						return	false;
					}
					guildMember.Add( _guildMember );
				}
			}


			// 勧誘中のユーザー
			List<object>	guildInvitingParam	= null;
			// Each of the three arrays is required: a failed read of this key returns false even
			// when the member list parsed, and nothing is assigned.
			if ( !GetPacketParam( data, "guild_inviting",	out guildInvitingParam ) )
			{
				return	false;
			}

			List<GuildMember>	guildInviteting	= new List<GuildMember>();
			if ( null != guildInvitingParam )
			{
				foreach ( object obj in guildInvitingParam )
				{
					IDictionary paramDict = obj as IDictionary;
					if ( null == paramDict )
					{
						return	false;
					}

					GuildMember	_guildInvitiong;
					if ( !JsonHelper.FromJson<GuildMember>( paramDict, out _guildInvitiong ) )
					{
						return	false;
					}
					guildInviteting.Add( _guildInvitiong );
				}
			}


			// 応募中のユーザー
			List<object>	guildInvitedParam	= null;
			if ( !GetPacketParam( data, "guild_invited",	out guildInvitedParam ) )
			{
				return	false;
			}

			List<GuildMember>	guildInvited	= new List<GuildMember>();
			if ( null != guildInvitedParam )
			{
				foreach ( object obj in guildInvitedParam )
				{
					IDictionary paramDict = obj as IDictionary;
					if ( null == paramDict )
					{
						return	false;
					}

					GuildMember	_guildInvited;
					if ( !JsonHelper.FromJson<GuildMember>( paramDict, out _guildInvited ) )
					{
						return	false;
					}
					guildInvited.Add( _guildInvited );
				}
			}


			// データのセット
			mGuildMembers	= guildMember;
			mGuildInviting	= guildInviteting;
			mGuildInvited	= guildInvited;

			return true;
		}
	}
}
