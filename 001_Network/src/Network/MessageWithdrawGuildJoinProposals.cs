/*
 * Withdraws a join request to one guild and stores the guild recruiting statuses that the server
 * returns. SendContent sends only guild_id, and CallbackNetworkContent turns each guild_statuses
 * entry into a GuildStatus.
 */
#pragma warning disable 0219
#pragma warning disable 0414
namespace Network
{
	/// <summary>
	/// ギルド参加依頼取り下げAPI
	/// </summary>
	public class MessageWithdrawGuildJoinProposals : Core.NetworkMessage
	{
		public MessageWithdrawGuildJoinProposals(
			MessageCallback callback, int guildId)
			: base(Common.ApiType.WithdrawGuildJoinProposals, callback, null)
		{
			m_guildId = guildId;
		}

		private int m_guildId;

		/// <summary>
		/// ギルドユーザー募集状態
		/// </summary>
		public System.Collections.Generic.List<GuildStatus> mGuildStatuses;




		protected override bool SendContent(ref string url, ref System.Collections.IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();

			if( data != null )
			{
				data.Add("guild_id",m_guildId );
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
			// If GetPacketParam reports failure, the reply fails. A null value returns true and
			// leaves mGuildStatuses as it was.
			if (!GetPacketParam(data, "guild_statuses", out guild))
			{
				return false;
			}
			{
				if (guild != null)
				{
					mGuildStatuses = new System.Collections.Generic.List<GuildStatus>();
					for (var i = 0; i < guild.Count; ++i)
					{
						var guildObj = guild[i] as System.Collections.IDictionary;
						GuildStatus guildRes;
						// Example: three entries where the second fails to parse leave
						// mGuildStatuses holding only the first, and the method returns false.
						if (!JsonHelper.FromJson<GuildStatus>(guildObj, out guildRes))
						{
							return false;
						}
						mGuildStatuses.Add(guildRes);
					}
				}
			}
			return true;
		}
	}
}
