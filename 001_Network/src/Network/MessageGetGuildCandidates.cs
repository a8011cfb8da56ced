/*
 * Searches for clubs using a required type and up to four optional filters, and reads back one
 * club list under guild_join_candidates. Each optional filter is added to the request only when it
 * has a value: cnt, mode and own_nationality as ints when not null, and value when the string is
 * not null.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Searches clubs the user can ask to join; the counterpart of MessageGetGuildScoutCandidates.
	/// </summary>
	public class MessageGetGuildCandidates : Core.NetworkMessage
	{
		private int?	m_cnt;
		private int	m_type;
		private string	m_value;
		private int?	m_mode;
		private int?	m_ownNationality;

		public List<Guild>	mGuildJoinCandidates;

		public MessageGetGuildCandidates(MessageCallback callback, int? cnt, int type, string value, int? mode, int? ownNationality)
			: base(Common.ApiType.GetGuildCandidates, callback)
		{
			m_cnt = cnt;
			m_type = type;
			m_value = value;
			m_mode = mode;
			m_ownNationality = ownNationality;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				if (m_cnt.HasValue)
				{
					data.Add("cnt", m_cnt.Value);
				}
				data.Add("type", m_type);
				// An empty string is not null, so it is still sent; only a null value is left out.
				if (m_value != null)
				{
					data.Add("value", m_value);
				}
				if (m_mode.HasValue)
				{
					data.Add("mode", m_mode.Value);
				}
				if (m_ownNationality.HasValue)
				{
					data.Add("own_nationality", m_ownNationality.Value);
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
			if (!GetPacketParam(data, "guild_join_candidates", out mGuildJoinCandidates))
			{
				return false;
			}
			return true;
		}
	}
}
