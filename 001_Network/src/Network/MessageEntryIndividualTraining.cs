/*
 * Sends the outcome of an individual training session and reads back the trained footballer and a
 * set of level figures. The constructor stores the arguments, and SendContent adds them to the
 * check-data dictionary. CallbackNetworkContent then fills the public fields declared at the end
 * of the class, in order, and stops at the first value it cannot read.
 */
using System.Collections;
using System.Collections.Generic;
using Network;

namespace Network
{
    public class MessageEntryIndividualTraining : Core.NetworkMessage
    {
        public MessageEntryIndividualTraining
            (
            MessageCallback _callback,
            string resultTeamName,
            int leftSide,
            int iMostDurationHours,
            int playCount,
            List<IndividualTrainingResult> individualTrainingResults,
            IndividualTrainingStatus individualTrainingStatus,
            Dictionary<string, int> by_usage_item_ids
            )
            : base
            (
                Common.ApiType.SaveIndividualTrainingLifting,
                _callback
            )
        {
            m_resultTeamName = resultTeamName;
            m_leftSide = leftSide;
            m_iMostDurationHours = iMostDurationHours;
            m_playCount = playCount;
            m_individualTrainingResults = individualTrainingResults;
            m_individualTrainingStatus = individualTrainingStatus;
            m_by_usage_item_ids = by_usage_item_ids;
        }

        /// <summary>
        /// individual_training_results goes through _CreateObjectList, while
        /// individual_training_status is serialised on its own with JsonHelper.ToJson; both are
        /// skipped when null. get_by_usage_item_ids is always added, even when null. The method
        /// always returns true.
        /// </summary>
        protected override bool SendContent(ref string url, ref IDictionary data)
        {
            url = GetUrl(Api);
            data = GetCheckData();

            if (data != null)
            {
                data.Add("result_team_name", m_resultTeamName);
                data.Add("left_side", m_leftSide);
                data.Add("i_most_duration_hours", m_iMostDurationHours);
                data.Add("play_count", m_playCount);
                if (m_individualTrainingResults != null)
                {
                    data.Add("individual_training_results", _CreateObjectList(m_individualTrainingResults));
                }
                if (m_individualTrainingStatus != null)
                {
                    data.Add("individual_training_status", JsonHelper.ToJson(m_individualTrainingStatus));
                }
                data.Add("get_by_usage_item_ids", m_by_usage_item_ids);
            }

            return true;
        }

        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if (!success)
            {
                return false;
            }

            // The footballer is parsed first. When it is present, its user_id is overwritten with
            // GameStateManager.UserId, so whatever the response held for that field is replaced
            // with the current user's id.
            if (!JsonHelper.FromJson(data, out mUserFootballer, "user_footballer"))
            {
                return false;
            }
            if (mUserFootballer != null)
            {
                mUserFootballer.user_id = GameStateManager.UserId;
            }

            // 前回レベル
            if (!GetPacketParam(data, "pre_level", out mPreLevel))
            {
                return false;
            }

            // 現在レベル
            if (!GetPacketParam(data, "level", out mLevel))
            {
                return false;
            }

            // 次のレベルまで必要な経験値
            if (!GetPacketParam(data, "next", out mNext))
            {
                return false;
            }

            if (!JsonHelper.FromJson(data, out mContinueAwardItem, "continue_award_item"))
            {
                return false;
            }

            // Every value from pre_level through additional_value is required. A missing or
            // unreadable one returns false, and the values after it keep their earlier contents (0
            // or null on a fresh message).
            if (!GetPacketParam(data, "pre_bp_level", out mPreBPLevel))
            {
                return false;
            }

            if (!GetPacketParam(data, "bp_level", out mBPLevel))
            {
                return false;
            }

            if (!GetPacketParam(data, "max_level", out mMaxLevel))
            {
                return false;
            }

            if (!GetPacketParam(data, "additional_value", out mAdditionalValue))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// These request fields are set once in the constructor and only read by SendContent.
        /// </summary>
        string m_resultTeamName;
        int m_leftSide;
        int m_iMostDurationHours;  // 所要時間
        int m_playCount;
        List<IndividualTrainingResult> m_individualTrainingResults;
        IndividualTrainingStatus m_individualTrainingStatus;
        Dictionary<string, int> m_by_usage_item_ids;

        /// <summary>
        /// These response results are valid only after CallbackNetworkContent returns true.
        /// </summary>
        public OwnedFootballerData mUserFootballer;
        public int mPreLevel;
        public int mLevel;
        public int mNext;
        public GetItem mContinueAwardItem;
        public int mPreBPLevel;
        public int mBPLevel;
        public int mMaxLevel;
        public int mAdditionalValue;
    }
}
