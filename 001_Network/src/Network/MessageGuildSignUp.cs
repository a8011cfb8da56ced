/*
 * Sends in one request the full club setup given to the constructor. The two uniform sets are
 * serialized to JSON, and the other values are added as they are. Nothing is read from the reply,
 * so the callback reports only whether the call succeeded.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
	/// <summary>
	/// Founds a club, with the same fields as MessageSaveGuild plus its name and chat room.
	/// </summary>
	public class MessageGuildSignUp : Core.NetworkMessage
	{
		private string	m_name;
		private FieldGuildUniformItems	m_fieldGuildUniformItems;
		private KeeperGuildUniformItems	m_keeperGuildUniformItems;
		private int	m_nationalityId;
		private int	m_languageId;
		private int	m_guildEmblemGuildItemId;
		private int	m_guildStanceId;
		private string	m_guildComment;
		private string	m_chatRoomId;

		public MessageGuildSignUp(MessageCallback callback, string name, FieldGuildUniformItems fieldGuildUniformItems, KeeperGuildUniformItems keeperGuildUniformItems, int nationalityId, int languageId, int guildEmblemGuildItemId, int guildStanceId, string guildComment, string chatRoomId)
			: base(Common.ApiType.GuildSignUp, callback)
		{
			m_name = name;
			m_fieldGuildUniformItems = fieldGuildUniformItems;
			m_keeperGuildUniformItems = keeperGuildUniformItems;
			m_nationalityId = nationalityId;
			m_languageId = languageId;
			m_guildEmblemGuildItemId = guildEmblemGuildItemId;
			m_guildStanceId = guildStanceId;
			m_guildComment = guildComment;
			m_chatRoomId = chatRoomId;
		}

		protected override bool SendContent(ref string url, ref IDictionary data)
		{
			url = GetUrl(Api);
			data = GetCheckData();
			if (data != null)
			{
				// The club name goes under the key guild_name, not name.
				data.Add("guild_name", m_name);
				// The uniform sets are not added as objects; JsonHelper.ToJson turns each into a
				// JSON string, and that string is the value sent.
				data.Add("field_guild_uniform_items", JsonHelper.ToJson(m_fieldGuildUniformItems));
				data.Add("keeper_guild_uniform_items", JsonHelper.ToJson(m_keeperGuildUniformItems));
				// The ids, the comment and the chat room id are added as given, with no check for
				// null strings or unset ids.
				data.Add("nationality_id", m_nationalityId);
				data.Add("language_id", m_languageId);
				data.Add("guild_emblem_guild_item_id", m_guildEmblemGuildItemId);
				data.Add("guild_stance_id", m_guildStanceId);
				data.Add("guild_comment", m_guildComment);
				data.Add("chat_room_id", m_chatRoomId);
			}
			return true;
		}

		/// <summary>
		/// Success is the only result; the reply data is not read at all.
		/// </summary>
		protected override bool CallbackNetworkContent(bool success, IDictionary data, StatusCode statusCode)
		{
			if (!success)
			{
				return false;
			}
			return true;
		}
	}
}
