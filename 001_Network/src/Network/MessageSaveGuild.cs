/*
 * Saves guild settings. Every argument is optional, and SendContent adds only the ones that are
 * not null to the check-data dictionary, so a call that sets only the comment sends just
 * guild_comment with the check data. The response content is not read, and CallbackNetworkContent
 * only passes on success.
 */
using UnityEngine;
using System.Collections;

namespace Network
{
    public class MessageSaveGuild : Core.NetworkMessage
    {
        public MessageSaveGuild(MessageCallback callback, FieldGuildUniformItems fieldUniformItems, KeeperGuildUniformItems keeperUniformItems, int? guildNationalityId, int? guildLanguageId, int? guildEmblemGuildItemId, int? guildStanceId, string guildComment, int? masterUserId, int? subMaster1UserId, int? subMaster2UserId) :
            base(Common.ApiType.SaveGuild, callback)
        {
            m_fieldGuildUniformItems = fieldUniformItems;
            m_keeperGuildUniformItems = keeperUniformItems;
            m_guildNationalityId = guildNationalityId;
            m_guildLanguageId = guildLanguageId;
            m_guildEmblemGuildItemId = guildEmblemGuildItemId;
            m_guildStanceId = guildStanceId;
            m_guildComment = guildComment;
            m_masterUserId = masterUserId;
            m_subMaster1UserId = subMaster1UserId;
            m_subMaster2UserId = subMaster2UserId;
        }

        /// <summary>
        /// Always returns true; when GetCheckData returns null, no settings are added at all.
        /// </summary>
        protected override bool SendContent(ref string url, ref IDictionary data)
        {
            url = GetUrl(Api);
            data = GetCheckData();

            if (data != null)
            {
                // The two uniform sets are serialised with JsonHelper.ToJson and sent as that
                // result, unlike the ids, which are added as boxed ints.
                if (m_fieldGuildUniformItems != null)
                {
                    data.Add("field_guild_uniform_items", JsonHelper.ToJson(m_fieldGuildUniformItems));
                }
                if (m_keeperGuildUniformItems != null)
                {
                    data.Add("keeper_guild_uniform_items", JsonHelper.ToJson(m_keeperGuildUniformItems));
                }
                // The keys do not all match the field names: m_guildNationalityId and
                // m_guildLanguageId go out as nationality_id and language_id.
                if (m_guildNationalityId != null)
                {
                    data.Add("nationality_id", m_guildNationalityId);
                }
                if (m_guildLanguageId != null)
                {
                    data.Add("language_id", m_guildLanguageId);
                }
                if (m_guildEmblemGuildItemId != null)
                {
                    data.Add("guild_emblem_guild_item_id", m_guildEmblemGuildItemId);
                }
                if(m_guildStanceId != null)
                {
                    data.Add("guild_stance_id", m_guildStanceId);
                }
                // Only null skips the comment; an empty string is non-null and so is still sent.
                if(m_guildComment != null)
                {
                    data.Add("guild_comment", m_guildComment);
                }
                // The master and the two sub-master user ids are independent. For example, passing
                // only subMaster2UserId sends sub_master2_user_id and nothing for the other two.
                if(m_masterUserId != null)
                {
                    data.Add("master_user_id", m_masterUserId);
                }
                if(m_subMaster1UserId != null)
                {
                    data.Add("sub_master1_user_id", m_subMaster1UserId);
                }
                if(m_subMaster2UserId != null)
                {
                    data.Add("sub_master2_user_id", m_subMaster2UserId);
                }
            }

            return true;
        }

        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if (!success)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Request fields, assigned only in the constructor; a null value means the matching key is
        /// left out.
        /// </summary>
        FieldGuildUniformItems m_fieldGuildUniformItems;
        KeeperGuildUniformItems m_keeperGuildUniformItems;
        int? m_guildNationalityId;
        int? m_guildLanguageId;
        int? m_guildEmblemGuildItemId;
        int? m_guildStanceId;
        string m_guildComment;
        int? m_masterUserId;
        int? m_subMaster1UserId;
        int? m_subMaster2UserId;
    }
}
