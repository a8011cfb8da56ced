/*
 * Saves user profile settings and reads back items, awards, teams and footballers from the reply.
 * The class has two constructors. The full one sets every profile field, and the short one sets
 * only the tutorial and game status, leaving the rest null. SendContent sends just the non-null
 * fields, so the short form sends at most tutorial_status and game_status. CallbackNetworkContent
 * then fills four public lists one after another and stops at the first one that fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Network
{
    public class MessageSaveUser : Core.NetworkMessage
    {
        public MessageSaveUser(MessageCallback callback, string clubName, string shortClubName, int? emblemItemId, int? hometownId, int? nationalityId, int? clubPhraseId, int? nicknameId, int? tutorialStatus, long? gameStatus, UniformItemSet fieldUniformItems, UniformItemSet keeperUniformItems, int? assistantItemId, int? language_id) : 
            base(Common.ApiType.SaveUser, callback)
        {
            m_clubName = clubName;
            m_shortClubName = shortClubName;
            m_emblemItemId = emblemItemId;
            m_hometownId = hometownId;
            m_nationalityId = nationalityId;
            m_clubPhraseId = clubPhraseId;
            m_nicknameId = nicknameId;
            m_tutorialStatus = tutorialStatus;
            m_gameStatus = gameStatus;
            m_fieldUniformItems = fieldUniformItems;
            m_keeperUniformItems = keeperUniformItems;
            m_assistantItemId = assistantItemId;
            m_languageId = language_id;
        }

        /// <summary>
        /// Every other field stays at its default null, which SendContent treats as absent.
        /// </summary>
        public MessageSaveUser(MessageCallback callback, int? tutorialStatus, long? gameStatus) :
            base(Common.ApiType.SaveUser, callback)
        {
            m_tutorialStatus = tutorialStatus;
            m_gameStatus = gameStatus;
        }

        /// <summary>
        /// Always returns true. Nullable ids are added through .Value, so the dictionary holds
        /// plain ints and longs; the uniform sets are serialised with JsonHelper.ToJson first.
        /// </summary>
        protected override bool SendContent(ref string url, ref IDictionary data)
        {
            url = GetUrl(Api);
            data = GetCheckData();

            if (data != null)
            {
                // Only null skips a club name; an empty string is still sent.
                if (m_clubName != null)
                {
                    data.Add("club_name", m_clubName);
                }
                if (m_shortClubName != null)
                {
                    data.Add("short_club_name", m_shortClubName);
                }
                if (m_emblemItemId != null)
                {
                    data.Add("emblem_item_id", m_emblemItemId.Value);
                }
                if (m_hometownId != null)
                {
                    data.Add("hometown_id", m_hometownId.Value);
                }
                if (m_nationalityId != null)
                {
                    data.Add("nationality_id", m_nationalityId.Value);
                }
                if (m_clubPhraseId != null)
                {
                    data.Add("club_phrase_id", m_clubPhraseId.Value);
                }
                if (m_nicknameId != null)
                {
                    data.Add("nickname_id", m_nicknameId.Value);
                }
                if (m_tutorialStatus != null)
                {
                    data.Add("tutorial_status", m_tutorialStatus.Value);
                }
                if (m_gameStatus != null)
                {
                    data.Add("game_status", m_gameStatus.Value);
                }
                if (m_fieldUniformItems != null)
                {
                    data.Add("field_uniform_items", JsonHelper.ToJson(m_fieldUniformItems));
                }
                if (m_keeperUniformItems != null)
                {
                    data.Add("keeper_uniform_items", JsonHelper.ToJson(m_keeperUniformItems));
                }
                if (m_assistantItemId != null)
                {
                    data.Add("assistant_item_id", m_assistantItemId.Value);
                }
                // language_id has a second skip value: -1 is also left out. With m_languageId =
                // -1, the null test passes but -1 != -1 is false, so nothing is added. With 2,
                // language_id = 2 is sent.
                if (m_languageId != null && m_languageId != -1)
                {
                    data.Add("language_id", m_languageId.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// The four lists are read in the fixed order items, awards, teams, footballers. A failure
        /// in one returns false and leaves every later list unset.
        /// </summary>
        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if(!success)
            {
                return false;
            }

            #region GetItems
            List<object> _GetItems = null;
            // A failing GetPacketParam aborts the callback. A null list is accepted and leaves
            // mGetItems null, so callers must treat null as no items.
            if (!GetPacketParam(data, "get_items", out _GetItems))
            {
                return false;
            }

            if (_GetItems != null)
            {
                mGetItems = new List<GetItem>();
                for(int i = 0; i < _GetItems.Count; i++)
                {
                    // The as-cast passes any element that is not an IDictionary on as null. The
                    // list is assigned before the loop, so if element 2 of 4 fails, mGetItems
                    // keeps one item and the method returns false.
                    IDictionary _data = _GetItems[i] as IDictionary; 
                    GetItem _val;  
                    if (!JsonHelper.FromJson(_data, out _val)) 
                    {
                        return false; 
                    }
                    mGetItems.Add(_val); 
                }
            }
            #endregion GetItems

            #region GetAwards
            List<object> _GetAwards = null;
            if (!GetPacketParam(data, "get_awards", out _GetAwards))
            {
                return false;
            }

            if (_GetAwards != null)
            {
                // Follows the same pattern as get_items, but each element is parsed as an
                // AwardItem into mGetAwards.
                mGetAwards = new List<AwardItem>();
                for(int i = 0; i < _GetAwards.Count; i++) 
                {
                    IDictionary _data = _GetAwards[i] as IDictionary; 
                    AwardItem _val;  
                    if (!JsonHelper.FromJson(_data, out _val)) 
                    {
                        return false; 
                    }
                    mGetAwards.Add(_val); 
                }
            } 
            #endregion GetAwards

            #region UserTeams
            List<object> _UserTeams = null;
            if (!GetPacketParam(data, "user_teams", out _UserTeams))
            {
                return false;
            }

            if (_UserTeams != null)
            {
                // Teams parse into TeamData. A failure here leaves mGetItems and mGetAwards filled
                // but mUserFootballers unset.
                mUserTeams = new List<TeamData>();
                for(int i = 0; i < _UserTeams.Count; i++) 
                {
                    IDictionary _data = _UserTeams[i] as IDictionary; 
                    TeamData _val;  
                    if (!JsonHelper.FromJson(_data, out _val)) 
                    {
                        return false; 
                    }
                    mUserTeams.Add(_val); 
                }
            } 
            #endregion UserTeams

            #region UserFootballers
            List<object> _UserFootballers = null;
            if (!GetPacketParam(data, "user_footballers", out _UserFootballers))
            {
                return false;
            }

            if (_UserFootballers != null)
            {
                // Footballers are parsed element by element with JsonHelper.FromJson into
                // OwnedFootballerData, not through _Obj2Footballers.
                mUserFootballers = new List<OwnedFootballerData>();
                for(int i = 0; i < _UserFootballers.Count; i++) 
                {
                    IDictionary _data = _UserFootballers[i] as IDictionary; 
                    OwnedFootballerData _val;  
                    if (!JsonHelper.FromJson(_data, out _val)) 
                    {
                        return false; 
                    }
                    mUserFootballers.Add(_val); 
                }
            } 
            #endregion UserFootballers

            return true;
        }

        /// <summary>
        /// Request fields; each is null unless its constructor set it, and null means its key is
        /// left out.
        /// </summary>
        string m_clubName;
        string m_shortClubName;
        int? m_emblemItemId;
        int? m_hometownId;
        int? m_nationalityId;
        int? m_clubPhraseId;
        int? m_nicknameId;
        int? m_tutorialStatus;
        long? m_gameStatus;
        UniformItemSet m_fieldUniformItems;
        UniformItemSet m_keeperUniformItems;
        int? m_assistantItemId;
        int? m_languageId;

        /// <summary>
        /// Response lists, filled only by CallbackNetworkContent. Each stays null when its key was
        /// null in the reply or when parsing stopped before reaching it.
        /// </summary>
        public List<GetItem> mGetItems = default(List<GetItem>);
        public List<AwardItem> mGetAwards = default(List<AwardItem>);
        public List<TeamData> mUserTeams = default(List<TeamData>);
        public List<OwnedFootballerData> mUserFootballers = default(List<OwnedFootballerData>);
    }
}
