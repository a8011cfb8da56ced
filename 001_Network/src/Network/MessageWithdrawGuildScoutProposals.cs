/*
 * Withdraws a guild scout sent to one user and stores the guild's invited members from the reply.
 * SendContent sends only user_id, and CallbackNetworkContent turns each guild_invited entry into a
 * GuildMember.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// ギルド勧誘取り下げAPI
	/// </summary>
	public class MessageWithdrawGuildScoutProposals : Core.NetworkMessage
	{
		public MessageWithdrawGuildScoutProposals(
			MessageCallback callback, int userId)
			: base(Common.ApiType.WithdrawGuildScoutProposals, callback, null)
		{
			m_userId = userId;
		}

		private int m_userId;

		/// <summary>
		/// ギルド勧誘
		/// </summary>
		public System.Collections.Generic.List<GuildMember> mGuildInvited;




		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();

			if( data != null )
			{
				data.Add("user_id",m_userId );
			}
			return true;
		}
		
		protected override bool CallbackNetworkContent(bool success, System.Collections.IDictionary data, Network.StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			System.Collections.Generic.List<object> guild = null;
			// If GetPacketParam fails, the reply fails. A null list returns true and leaves
			// mGuildInvited unchanged.
			if (!GetPacketParam(data, "guild_invited", out guild))
			{
				return false;
			}
			{
				if (guild != null)
				{
					// The list is recreated each time. A failing entry returns false, and only the
					// members before it have been added.
					mGuildInvited = new System.Collections.Generic.List<GuildMember>();
					for (var i = 0; i < guild.Count; ++i)
					{
						var guildObj = guild[i] as System.Collections.IDictionary;
						GuildMember guildRes;
						if (!JsonHelper.FromJson<GuildMember>(guildObj, out guildRes))
						{
							return false;
						}
						mGuildInvited.Add(guildRes);
					}
				}
			}
			return true;
		}
	}
}
