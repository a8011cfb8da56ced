/*
 * Reports the result of a cup match to the server and reads back what the server awarded for it.
 * The constructor only copies the match figures into private fields. SendContent later adds a key
 * for each of those fields onto the dictionary from GetCheckData, leaving out the optional lists
 * when they are null. CallbackNetworkContent then fills the two public result fields from the
 * response. The public fields mean something only after a callback that returned true, and the
 * request is built from exactly what was passed at construction.
 */
using System.Collections;
using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// Each instance carries one match result, and the private fields are assigned only in the
    /// constructor, so a new message is needed for each submission.
    /// </summary>
    public class MessageEndCupMatch : Core.NetworkMessage
    {
        #region Screenに表示する情報
        // 今回適用した道具表示用のリスト
        public List<OwnedFootballerData> mGetUserFootballers = default(List<OwnedFootballerData>);
        // 表彰アイテム
        public GetItem mContinueAwardItem = default(GetItem);
        #endregion Screenに表示する情報

        public MessageEndCupMatch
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
            List<Experience> experiences
            ) 
            : base
            (
            Common.ApiType.SaveFriendMatch, 
            _callback
            )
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
            m_experiences = experiences;
        }

        /// <summary>
        /// Always returns true, even when GetCheckData yields null; in that case the URL is still
        /// set but no match fields are attached. IDictionary.Add throws on a key already present,
        /// so each key here may appear only once and must not clash with any key GetCheckData
        /// already put in.
        /// </summary>
        protected override bool SendContent(ref string _url, ref IDictionary _data)
        {
            _url = GetUrl(Api);
            _data = GetCheckData();

            if (_data != null)
            {
                _data.Add("result_team_name", m_resultTeamName);
                _data.Add("left_side", m_leftSide);
                _data.Add("skill_id", m_skillId);
                _data.Add("right_side", m_rightSide);
                // The two scorer lists are optional: a null list leaves its key out of the request
                // rather than sending something empty. Experiences follow the same rule further
                // down, while the two rating lists are always added.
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
                if (m_experiences != null)
                {
                    _data.Add("experiences", _CreateObjectList(m_experiences));
                }
            }

            return true;
        }

        /// <summary>
        /// Parses in a fixed order and stops at the first failure. A failed request returns false
        /// at once. A footballer list that _Obj2Footballers cannot read also returns false, before
        /// the award item is touched, so mContinueAwardItem keeps its previous value in that case.
        /// </summary>
        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if (!success)
            {
                return false;
            }

            if(!_Obj2Footballers(data, out mGetUserFootballers))
            {
                return false;
            }

            if (!JsonHelper.FromJson(data, out mContinueAwardItem, "continue_award_item"))
            {
                return false;
            }

            return true;
        }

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
        List<Experience> m_experiences;
    }
}
