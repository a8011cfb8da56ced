/*
 * Fills the opponent panel shown before a match. Team name, emblem and nationality are always set,
 * and one of three bottom sections is chosen by game mode and screen type. The record section
 * shows wins, draws, losses, points and goal difference. The union score section shows the
 * opponent's weekly best point total, and the third case hides the record block entirely. Every
 * field except the name text and the two images is null-checked, so a prefab may leave any of them
 * out.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FormationMenu
{
    public class EnemyInfo : MonoBehaviour
    {
        public Text eTeamName;
        public Text eRecord;
        public Text eVictory;
        public Text ePenalty;
        public Text eUnionScore;
        public GameObject eRecordObj;

        public RawImage eEmblem;
        public RawImage eNationality;

        /// <summary>
        /// Does nothing when no opposing team is set, leaving the previous texts in place.
        /// </summary>
        public void Init(Type _type)
        {
            TeamManager team_manager = TeamManager.mInstance;
            Team team = team_manager.mOpposingTeam;
            if (team == null) { return; }
            GetTeamInfo(team);

            bool is_friendly = GameStateManager.mGameMode == GameStateManager.GameMode.FriendlyMatch;
            bool is_career = GameStateManager.mGameMode == GameStateManager.GameMode.Career;
            bool is_friend = GameStateManager.mIsCareerMatchType == GameStateManager.CareerMatchType.Friend;
            bool is_raid = GameStateManager.mIsCareerMatchType == GameStateManager.CareerMatchType.Raid;
            // 選手選択 か スコア表示
            if ((_type == Type.Select || _type == Type.Score) &&
                (is_career && (is_friend || is_raid)) || is_friendly)
            {
                // A friendly match hides the record for any _type, while a career Friend or Raid
                // match hides it only when _type is Select or Score.
                setRecord(team, false);
            }
            else if (GameStateManager.mGameMode == GameStateManager.GameMode.Guild)
            {
                // Guild mode is neither friendly nor career, so it never matches the first case
                // and always shows the union score here.
                setUnionScore();
            }
            else
            {
                // Every other mode shows the full record.
                setRecord(team, true);
            }
        }

        void GetTeamInfo(Team _team)
        {
            var team_text = TextDataManager.Change("MSG_FORMATION_T_ENEMY_TEAM_01");
            // The team name is inserted into a localised template rather than shown raw.
            eTeamName.text = StringUtility.Format(team_text, new object[] { _team.mTeamName });

            GameCommonManager.SetEmblemItemImage(eEmblem.gameObject, _team.mEmblermID);
            GameCommonManager.SetNationalityImage(eNationality.gameObject, _team.mNationalityID);
        }

        void setUnionScore()
        {
            if (eRecordObj != null)
            {
                eRecordObj.SetActive(true);
            }

            if (eRecord != null)
            {
                eRecord.text = TextDataManager.Change("MSG_MATCH_BEFORE_T_UNION_SCORE_01");
            }

            if (eUnionScore != null)
            {
                eUnionScore.gameObject.SetActive(true);
                
                string unionScore = string.Empty;

                // A null value means no weekly score is known, and a hyphen is shown in place of a
                // number.
                int? mOpponentWeekMaxPoint = UnionCupDataManager.GetInstance().mMessanger.mOpponentWeekMaxPoint;

                if (mOpponentWeekMaxPoint == null)
                {
                    unionScore = TextDataManager.Change("MSG_COMMON_T_HYPHEN");
                }
                else
                {
                    unionScore = mOpponentWeekMaxPoint.Value.ToString();
                }

                eUnionScore.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_T_UNION_SCORE_02"), new object[] { unionScore });
            }

            if (eVictory != null)
            {
                // Victory points and goal difference belong to the record view and are hidden
                // here.
                eVictory.gameObject.SetActive(false);
            }

            if (ePenalty != null)
            {
                ePenalty.gameObject.SetActive(false);
            }
        }

        void setRecord(Team _team, bool enable = true)
        {
            if (eRecordObj != null)
            {
                eRecordObj.SetActive(enable);
            }

            // When disabled, only the record block is hidden; the other texts keep whatever they
            // showed before.
            if (enable == false)
            {
                return;
            }

            TeamResult result = _team.mResult;
            if (eRecord != null)
            {
                var record_msg = TextDataManager.Change("MSG_COMMON_T_RESULT02");
                // The template receives the win, draw and loss counts in that order.
                eRecord.text = StringUtility.Format(record_msg, new object[] { result.mWin, result.mDraw, result.mLose });
            }

            if (eVictory != null)
            {
                var victory_msg = TextDataManager.Change("MSG_COMMON_T_RESULT04_PTS");
                eVictory.text = StringUtility.Format(victory_msg, new object[] { result.mHpoints });
                eVictory.gameObject.SetActive(true);
            }

            if (ePenalty != null)
            {
                var penalty_msg = TextDataManager.Change("MSG_COMMON_T_RESULT03_GD");
                ePenalty.text = StringUtility.Format(penalty_msg, new object[] { result.mGoalDifference });
                ePenalty.gameObject.SetActive(true);
            }

            if (eUnionScore != null)
            {
                // Hidden so a union score from an earlier guild setup does not stay visible next
                // to the record.
                eUnionScore.gameObject.SetActive(false);
            }
        }
    }
}
