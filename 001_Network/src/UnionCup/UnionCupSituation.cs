/*
 * Drives a union cup situation panel. One of three Init overloads records which owner the panel
 * belongs to: the top menu scene, a history view, or neither. A shared init then settles the
 * guild, schedule and result, and hands them to whichever of the info, score and ranking child
 * components are assigned. The owner recorded at Init later decides where the two click handlers
 * forward, and whether the ranking is shown as history. Only the overload with no owner forces
 * settings on the score list.
 */
using UnityEngine;
using UnionClient;

namespace UnionCup
{
    public class UnionCupSituation : MonoBehaviour
    {
        public UnionCupSituationInfo eUnionCupSituationInfo;
        public UnionCupSituationScore eUnionCupSituationScore;
        public UnionCupSituationRanking eUnionCupSituationRanking;

        private Guild m_guild;
        private int m_scheduleId;
        private GuildCupResult m_guildCupResult;
        private GuildCupTopMenuScene m_guildCupTopMenuScene;
        private UnionClient.UnionCupHistory m_unionCupHistory;

        /// <summary>
        /// Top menu overload: it clears any history owner, so clicks go to the scene and a live
        /// round shows the ranking as non-history.
        /// </summary>
        public void Init(GuildCupTopMenuScene scene, Guild guild, int schedule_id, GuildCupResult result)
        {
            m_guildCupTopMenuScene = scene;
            m_unionCupHistory = null;
            init(guild, schedule_id, result, false);
        }

        /// <summary>
        /// History overload: it clears the scene owner, so clicks go to the history object and the
        /// ranking is always treated as history.
        /// </summary>
        public void Init(UnionClient.UnionCupHistory history, Guild guild, int schedule_id, GuildCupResult result)
        {
            m_unionCupHistory = history;
            m_guildCupTopMenuScene = null;
            init(guild, schedule_id, result, false);
        }

        /// <summary>
        /// With no owner recorded, both click handlers do nothing, the ranking counts as history,
        /// and only this path passes force_setting true to the score list.
        /// </summary>
        public void Init(Guild guild, int schedule_id, GuildCupResult result)
        {
            m_guildCupTopMenuScene = null;
            m_unionCupHistory = null;
            init(guild, schedule_id, result, true);
        }

        private void init(Guild guild, int schedule_id, GuildCupResult result, bool force_setting = false)
        {
            m_guild = guild;
            m_scheduleId = schedule_id;
            m_guildCupResult = result;
            // A null guild is replaced by one filled from the current user's guild id,
            // nationality, emblem and name. If user data is also null, the new guild keeps its
            // default field values.
            if (m_guild == null)
            {
                m_guild = new Guild();
                UserData userData = GameStateManager.mUserData.mValue;
                if (userData != null)
                {
                    m_guild.guild_id = userData.guild_id;
                    m_guild.nationality_id = userData.guild_nationality_id;
                    m_guild.guild_emblem_guild_item_id = userData.guild_emblem_guild_item_id;
                    m_guild.guild_name = userData.guild_name;
                }
            }
            // ギルドリスト
            if (eUnionCupSituationInfo != null)
            {
                eUnionCupSituationInfo.Init(m_guild);
            }

            // スコアリスト
            if (eUnionCupSituationScore != null)
            {
                eUnionCupSituationScore.Init(m_guild, m_scheduleId, m_guildCupResult, force_setting);
            }

            // ランキング
            if (eUnionCupSituationRanking != null)
            {
                // Only a live round of the top menu is no history; a closed round and the history
                // and no-target overloads pass true.
                bool isHistory = ((m_guildCupTopMenuScene != null) && (!m_guildCupTopMenuScene.mIsClosedRound)) ? false : true;
                eUnionCupSituationRanking.Init(m_guildCupResult, m_scheduleId, isHistory);
            }
        }

        /// <summary>
        /// The scene owner is checked before the history owner. With neither recorded, the click is
        /// ignored.
        /// </summary>
        public void ClickCupInfo()
        {
            if (m_guildCupTopMenuScene != null)
            {
                m_guildCupTopMenuScene.ClickCupInfo();
            }
            else if(m_unionCupHistory != null)
            {
                m_unionCupHistory.ClickCupInfo();
            }
        }

        // 順位表
        public void ClickUnionRanking()
        {
            if (m_guildCupTopMenuScene != null)
            {
                m_guildCupTopMenuScene.ClickRanking();
            }
            else if(m_unionCupHistory != null)
            {
                m_unionCupHistory.ClickRanking();
            }
        }
    }
}
