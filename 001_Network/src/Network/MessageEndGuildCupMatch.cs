/*
 * Submits a finished guild cup match and collects the rewards, points and standings the server
 * returns. The constructor copies every argument into a private field. SendContent writes those
 * fields onto the check-data dictionary, adding the optional lists and the nullable settings only
 * when they are non-null. CallbackNetworkContent parses the response into the public fields in a
 * fixed order and returns false at the first part it cannot read. Callers should read the public
 * fields only after a callback that returned true, since a failure partway leaves the later fields
 * unassigned and may leave the list being filled partly populated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Network
{
    public class MessageEndGuildCupMatch : Core.NetworkMessage
    {
        #region Screenに表示する情報
        // 今回適用した道具表示用のリスト
        public System.Collections.Generic.List<OwnedFootballerData> mGetUserFootballers = default(System.Collections.Generic.List<OwnedFootballerData>);

        // 獲得した表彰
        public System.Collections.Generic.List<GetItem> mAwards;

        // 獲得した週間総ポイントの表彰
        public System.Collections.Generic.List<AwardItem> mTotalPointAwardItems;

        // 今週のポイント情報
        public ResultGetPoint mResultGetPoint;
        // ユーザーギルドカップ情報
        public UserGuildCupResult mUserGuildCupResult;
        /// <summary>
        /// Read from the response key "guild_cup_result". It is the last value parsed, so it stays
        /// unset whenever any earlier step of the callback fails.
        /// </summary>
        public GuildCupResult mGuildCupResult;
        #endregion Screenに表示する情報

        /// <summary>
        /// Only stores the arguments; nothing is validated here. Several parameters are sent under
        /// different names: formationItemId and selectedSkillId go out as
        /// official_formation_setting_id and official_selected_skill_id, and hAV goes out as
        /// visitor_hai_bun_formation_setting_id. A null for any int? argument means that key is
        /// left out of the request.
        /// </summary>
        public MessageEndGuildCupMatch
            (
            MessageCallback _callback, 
            string resultTeamName, 
            int leftSide, 
            int skillId, 
            int rightSide, 
            List<ScorerFootballer> goalScorerUserFootballerIds, 
            List<ScorerFootballer> goalScorerUserFootballerIdsOwn,
            int goalFor, 
            int goalAgainst,
            int finishStatus,
            int result,
            int goalForPk,
            int goalAgainstPk,
            int playCount,
            int additionalValue1,
            int additionalValue2,
            int additionalValue3,
            List<Rating> keeperRatings, 
            List<Rating> conditionRatings,
            List<RentedHelper> rentedHelpers,
            List<Experience> experiences,
            MatchRecord teamName,
            Dictionary<string, int> byUsageItemIds,
            int? formationItemId,
            int? selectedSkillId,
            int? visitorFormationItemId,
            int? visitorSelectedSkillId,
            int? officialNonAttackerFormationItemId,
            int? officialAttackerFormationItemId,
            int? officialOpponentNonAttackerFormationItemId,
            int? officialOpponentAttackerFormationItemId,
            int? hAV,
            int? additionalSettingId1,
            int? additionalSettingId2,
            int? additionalSettingId3,
            int? additionalSettingId4,
            int? additionalSettingId5,
            int? additionalSettingId6,
            int? additionalSettingId7
            ) 
            : base
            (Common.ApiType.SaveGuildCupMatch, _callback)
        {
            m_resultTeamName = resultTeamName;
            m_leftSide = leftSide;
            m_skillId = skillId;
            m_rightSide = rightSide; 
            m_goalScorerUserFootballerIds = goalScorerUserFootballerIds;
            m_goalScorerUserFootballerIdsOwn = goalScorerUserFootballerIdsOwn;
            m_goalFor = goalFor;
            m_goalAgainst = goalAgainst;
            m_finishStatus = finishStatus;
            m_result = result;
            m_goalForPk = goalForPk;
            m_goalAgainstPk = goalAgainstPk;
            m_playCount = playCount;
            m_additionalValue1 = additionalValue1;
            m_additionalValue2 = additionalValue2;
            m_additionalValue3 = additionalValue3;
            m_keeperRatings = keeperRatings;
            m_conditionRatings = conditionRatings;
            m_rentedHelpers = rentedHelpers;
            m_experiences = experiences;
            m_teamName = teamName;
            m_getByUsageItemIds = byUsageItemIds;
            m_main_formation_setting_id = formationItemId;
            m_selected_skill_id = selectedSkillId;
            m_visitor_formation_setting_id = visitorFormationItemId;
            m_visitor_selected_skill_id = visitorSelectedSkillId;

            // The four official formation ids and the one taken from hAV are independent of one
            // another. Any subset of them may be null, and only the non-null ones reach the
            // request.
            m_officialNonAttackerFormationItemId = officialNonAttackerFormationItemId;
            m_officialAttackerFormationItemId = officialAttackerFormationItemId;
            m_officialOpponentNonAttackerFormationItemId = officialOpponentNonAttackerFormationItemId;
            m_officialOpponentAttackerFormationItemId = officialOpponentAttackerFormationItemId;
            m_haibunVisitorFormationSettingId  = hAV;

            // The seven additional setting ids are likewise optional, each sent under its own
            // numbered key. For example, with only the first and fourth non-null, just
            // additional_setting_id1 and additional_setting_id4 are sent.
            m_additionalSettingId1 = additionalSettingId1;
            m_additionalSettingId2 = additionalSettingId2;
            m_additionalSettingId3 = additionalSettingId3;
            m_additionalSettingId4 = additionalSettingId4;
            m_additionalSettingId5 = additionalSettingId5;
            m_additionalSettingId6 = additionalSettingId6;
            m_additionalSettingId7 = additionalSettingId7;
        }

        /// <summary>
        /// Always returns true. If GetCheckData returns null, none of the keys below are added and
        /// _data stays null.
        /// </summary>
        protected override bool SendContent(ref string _url, ref IDictionary _data)
        {
            _url = GetUrl(Api);
            _data = GetCheckData();

            if (_data != null)
            {
                // Each key is its field's name (m_resultTeamName -> result_team_name, m_teamName ->
                // team_name); an Add of a key already present would throw.
                _data.Add("result_team_name", m_resultTeamName);
                _data.Add("left_side", m_leftSide);
                _data.Add("skill_id", m_skillId);
                _data.Add("right_side", m_rightSide);
                if (m_goalScorerUserFootballerIds != null)
                {
                    _data.Add("goal_scorer_user_footballer_ids", _CreateObjectList(m_goalScorerUserFootballerIds));
                }
                if (m_goalScorerUserFootballerIdsOwn != null)
                {
                    _data.Add("goal_scorer_user_footballer_ids_own", _CreateObjectList(m_goalScorerUserFootballerIdsOwn));
                }
                _data.Add("goal_for", m_goalFor);
                _data.Add("goal_against", m_goalAgainst);
                _data.Add("finish_status", m_finishStatus);
                _data.Add("result", m_result);
                _data.Add("goal_for_pk", m_goalForPk);
                _data.Add("goal_against_pk", m_goalAgainstPk);
                _data.Add("play_count", m_playCount);
                _data.Add("additional_value1", m_additionalValue1);
                _data.Add("additional_value2", m_additionalValue2);
                _data.Add("additional_value3", m_additionalValue3);
                _data.Add("keeper_ratings", _CreateObjectList(m_keeperRatings));
                _data.Add("condition_ratings", _CreateObjectList(m_conditionRatings));
                // Rented helpers and experiences are optional lists: null omits the key, while an
                // empty list still adds it.
                if (m_rentedHelpers != null)
                {
                    _data.Add("rented_helpers", _CreateObjectList(m_rentedHelpers));
                }
                if (m_experiences != null)
                {
                    _data.Add("experiences", _CreateObjectList(m_experiences));
                }
                // ToData is called unconditionally, so m_teamName must not be null here or this
                // line throws before the remaining keys are added. get_by_usage_item_ids, by
                // contrast, is added as it is, including when it is null.
                _data.Add("team_name", m_teamName.ToData());
                _data.Add("get_by_usage_item_ids", m_getByUsageItemIds);
                // Each int? below is added as the nullable itself. Once checked non-null, it boxes
                // to a plain int, so the dictionary holds, for example, 12 rather than a Nullable
                // wrapper.
                if (m_main_formation_setting_id != null)
                {
                    _data.Add("official_formation_setting_id", m_main_formation_setting_id);
                }
                if (m_selected_skill_id != null)
                {
                    _data.Add("official_selected_skill_id", m_selected_skill_id);
                }
                if (m_visitor_formation_setting_id != null)
                {
                    _data.Add("visitor_formation_setting_id", m_visitor_formation_setting_id);
                }
                if (m_visitor_selected_skill_id != null)
                {
                    _data.Add("visitor_selected_skill_id", m_visitor_selected_skill_id);
                }

                if(m_officialNonAttackerFormationItemId != null)
                {
                    _data.Add("official_nonattacker_formation_setting_id", m_officialNonAttackerFormationItemId);
                }
                if(m_officialAttackerFormationItemId != null)
                {
                    _data.Add("official_attacker_formation_setting_id", m_officialAttackerFormationItemId);
                }
                if(m_officialOpponentNonAttackerFormationItemId != null)
                {
                    _data.Add("official_opponent_nonattacker_formation_setting_id", m_officialOpponentNonAttackerFormationItemId);
                }
                if(m_officialOpponentAttackerFormationItemId != null)
                {
                    _data.Add("official_opponent_attacker_formation_setting_id", m_officialOpponentAttackerFormationItemId);
                }

                if (m_haibunVisitorFormationSettingId != null)
                {
                    _data.Add("visitor_hai_bun_formation_setting_id", m_haibunVisitorFormationSettingId);
                }

                if (m_additionalSettingId1 != null)
                {
                    _data.Add("additional_setting_id1", m_additionalSettingId1);
                }
                if (m_additionalSettingId2 != null)
                {
                    _data.Add("additional_setting_id2", m_additionalSettingId2);
                }
                if (m_additionalSettingId3 != null)
                {
                    _data.Add("additional_setting_id3", m_additionalSettingId3);
                }
                if (m_additionalSettingId4 != null)
                {
                    _data.Add("additional_setting_id4", m_additionalSettingId4);
                }
                if (m_additionalSettingId5 != null)
                {
                    _data.Add("additional_setting_id5", m_additionalSettingId5);
                }
                if (m_additionalSettingId6 != null)
                {
                    _data.Add("additional_setting_id6", m_additionalSettingId6);
                }
                if (m_additionalSettingId7 != null)
                {
                    _data.Add("additional_setting_id7", m_additionalSettingId7);
                }
            }

            return true;
        }

        /// <summary>
        /// statusCode is not consulted; only success decides whether parsing begins.
        /// </summary>
        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if (!success)
            {
                return false;
            }

            if (!_Obj2Footballers(data, out mGetUserFootballers))
            {
                return false;
            }

            // 表彰アイテムの取得
            List<object> awards = null;
            // A failing GetPacketParam aborts the whole callback. A null list, by contrast, is
            // accepted and leaves mAwards as it was (null on a new message), so callers must treat
            // null as no awards.
            if (!GetPacketParam(data, "get_awards", out awards))
            {
                return false;
            }

            if (awards != null)
            {
                mAwards = new List<GetItem>();
                for (int i = 0; i < awards.Count; i++)
                {
                    // The as-cast turns any element that is not an IDictionary into null before it
                    // reaches FromJson. mAwards is created before the loop and grows one element
                    // at a time. If the third of five awards fails to parse, the method returns
                    // false with two items already in the list.
                    IDictionary _data = awards[i] as IDictionary;
                    GetItem _val;
                    if (!JsonHelper.FromJson(_data, out _val))
                    {
                        return false;
                    }
                    mAwards.Add(_val);
                }
            }

            // 週間総ポイント表彰情報の取得
            List<object> totalPointAwards = null;
            // Follows the same pattern as the awards, but each element becomes an AwardItem in
            // mTotalPointAwardItems. A failure here leaves mAwards fully filled while the point,
            // user result and cup result fields stay unset.
            if (!GetPacketParam(data, "get_total_point_awards", out totalPointAwards))
            {
                return false;
            }

            if (totalPointAwards != null)
            {
                mTotalPointAwardItems = new List<AwardItem>();
                for (int i = 0; i < totalPointAwards.Count; i++)
                {
                    IDictionary _data = totalPointAwards[i] as IDictionary;
                    AwardItem _val;
                    if (!JsonHelper.FromJson(_data, out _val))
                    {
                        return false;
                    }
                    mTotalPointAwardItems.Add(_val);
                }
            }

            // These three objects are read by key straight from the top level of the response.
            // Each one is attempted only after the one before it succeeded.
            if (!JsonHelper.FromJson(data, out mResultGetPoint, "result_get_point"))
            {
                return false;
            }

            if (!JsonHelper.FromJson(data, out mUserGuildCupResult, "user_guild_cup_result"))
            {
                return false;
            }

            if (!JsonHelper.FromJson(data, out mGuildCupResult, "guild_cup_result"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// These are request-side values, private and assigned only in the constructor; the public
        /// fields at the top of the class hold the response.
        /// </summary>
        string m_resultTeamName;
        int m_leftSide;
        int m_skillId;
        int m_rightSide;
        List<ScorerFootballer> m_goalScorerUserFootballerIds;
        List<ScorerFootballer> m_goalScorerUserFootballerIdsOwn;
        int m_goalFor;
        int m_goalAgainst;
        int m_finishStatus;
        int m_result;
        int m_goalForPk;
        int m_goalAgainstPk;
        int m_playCount;
        int m_additionalValue1;
        int m_additionalValue2;
        int m_additionalValue3;
        List<Rating> m_keeperRatings;
        List<Rating> m_conditionRatings;
        List<RentedHelper> m_rentedHelpers;
        List<Experience> m_experiences;
        MatchRecord m_teamName;
        Dictionary<string, int> m_getByUsageItemIds;
        int? m_main_formation_setting_id;
        int? m_selected_skill_id;
        int? m_visitor_formation_setting_id;
        int? m_visitor_selected_skill_id;
        int? m_haibunVisitorFormationSettingId = null;

        int? m_officialNonAttackerFormationItemId;
        int? m_officialAttackerFormationItemId;
        int? m_officialOpponentNonAttackerFormationItemId;
        int? m_officialOpponentAttackerFormationItemId;

        int? m_additionalSettingId1;
        int? m_additionalSettingId2;
        int? m_additionalSettingId3;
        int? m_additionalSettingId4;
        int? m_additionalSettingId5;
        int? m_additionalSettingId6;
        int? m_additionalSettingId7;
    }
}
