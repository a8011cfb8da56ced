/*
 * Requests the club cup helpers for one play day and reads five reply values into public fields:
 * the helper list, then the opponent's field and keeper uniforms, then the user's own. SendContent
 * builds the request from the check data plus now_play_day, and adds the transaction key only when
 * one was given. CallbackNetworkContent reads the reply keys in that fixed order and stops at the
 * first one that can't be read.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Reads the helpers for today's club cup match and both clubs' uniforms.
	/// </summary>
	public class MessageGetGuildCupHelpers : Core.NetworkMessage
	{
		private int	m_nowPlayDay;
		private string	m_transactionKey;

		public List<GuildHelper>	mHelpers;
		public FieldGuildUniformItems	mOpponentFieldGuildUniformItems;
		public KeeperGuildUniformItems	mOpponentKeeperGuildUniformItems;
		public FieldGuildUniformItems	mFieldGuildUniformItems;
		public KeeperGuildUniformItems	mKeeperGuildUniformItems;

		public MessageGetGuildCupHelpers(MessageCallback callback, int nowPlayDay, List<string> keys = null, string transactionKey = null)
			: base(Common.ApiType.GetGuildCupHelpers, callback, null, keys)
		{
			m_nowPlayDay = nowPlayDay;
			// The default null keeps transaction_key out of the request;
			// MessageGetGuildCupMatchOpponent reads a value under that same reply key.
			m_transactionKey = transactionKey;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				data.Add("now_play_day", m_nowPlayDay);
				if (m_transactionKey != null)
				{
					data.Add("transaction_key", m_transactionKey);
				}
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			if (!GetPacketParam(data, "helpers", out mHelpers))
			{
				return false;
			}
			if (!GetPacketParam(data, "opponent_field_guild_uniform_items", out mOpponentFieldGuildUniformItems))
			{
				return false;
			}
			if (!GetPacketParam(data, "opponent_keeper_guild_uniform_items", out mOpponentKeeperGuildUniformItems))
			{
				return false;
			}
			if (!GetPacketParam(data, "field_guild_uniform_items", out mFieldGuildUniformItems))
			{
				return false;
			}
			// A false at this last key still leaves the helpers, both opponent uniforms and the
			// user's field uniforms set.
			if (!GetPacketParam(data, "keeper_guild_uniform_items", out mKeeperGuildUniformItems))
			{
				return false;
			}
			return true;
		}
	}
}
