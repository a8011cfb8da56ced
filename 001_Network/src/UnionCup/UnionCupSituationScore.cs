/*
 * Shows a guild's overall guild cup standing: its rank icon and ordinal text, total points,
 * whether the participation award threshold was reached, and the points that threshold requires.
 * Init first blanks the texts with clear and then refills the fixed titles with localize, so each
 * call starts from the same state. Record data comes from the GuildCupResult, and the threshold
 * comes from the schedule looked up by id. The two action buttons appear only for the guild of the
 * user in GameStateManager.mUserData. The button handlers forward taps to the parent
 * UnionCupSituation.
 */
using A;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UnionCup
{
    public class UnionCupSituationScore : MonoBehaviour
    {
        /// <summary>
        /// ボタン情報
        /// </summary>
        [Serializable]
        public struct ButtonInfo
        {
            /// <summary>
            /// Serializable, so the inspector can assign each button together with its label text.
            /// </summary>
            public Text text;
            public Button button;
        }

        /// <summary>
        /// タイトル（ギルドランキング・獲得ポイント）表記
        /// </summary>
        public Text eTitleText;

        /// <summary>
        /// 表示する場所を含むオブジェクト
        /// </summary>
        public GameObject eRecoad;

        /// <summary>
        /// ギルドランキング画像
        /// </summary>
        public RawImage eRankingImage;

        /// <summary>
        /// ギルドランキング文言
        /// </summary>
        public Text eRankingText;

        /// <summary>
        /// 獲得ギルドカップポイント文言
        /// </summary>
        public Text eTotalPointTitleText;

        /// <summary>
        /// 獲得ギルドカップポイント文言
        /// </summary>
        public Text eTotalPointText;

        /// <summary>
        /// データがない場合「連合戦記録はありません」の文言表示
        /// </summary>
        public Text eNotRecoadText;

        /// <summary>
        /// 「参加報酬受取条件」を含んでいる
        /// </summary>
        public GameObject eAwardCondition;

        /// <summary>
        /// 参加報酬受取条件を満たしたの画像
        /// </summary>
        public Image eClearTelopImage;

        /// <summary>
        /// 「参加報酬獲得条件」文言
        /// </summary>
        public Text eAwardPointTitleText;

        /// <summary>
        /// 獲得ポイント文言
        /// </summary>
        public Text eAwardPointText;

        /// <summary>
        /// 戦績パック一覧表示ボタン
        /// </summary>
        public ButtonInfo eCupInfoButton;

        /// <summary>
        /// 連合戦結果表示ボタン
        /// </summary>
        public ButtonInfo eUnionRankingButton;

        /// <summary>
        /// 親クラス参照
        /// </summary>
        public UnionCupSituation eUnionCupSituation;

        /// <summary>
        /// result may be null or partly filled, and schedule_id may match no schedule; each part of
        /// the view handles this on its own. Setting force_setting to true hides both buttons, even
        /// for the user's own guild.
        /// </summary>
        public void Init(Guild guild, int schedule_id, GuildCupResult result, bool force_setting = false)
        {
            // 初期化
            clear();

            // Localize
            localize();

            // データあり表示
            if (result != null && result.guild_ranking != null)
            {
                // The record area depends only on guild_ranking, so a result with points but no
                // rank shows the no-record message.
                if (eRecoad != null)
                {
                    eRecoad.SetActive(true);
                }

                if (eNotRecoadText != null)
                {
                    eNotRecoadText.gameObject.SetActive(false);
                }

                //---☆ランキング---//
                int ranking = (int)result.guild_ranking;
                if (eRankingText != null)
                {
                    eRankingText.text = ranking.ToString() + GameCommonManager.GetRankEndString(ranking);

                    // As in the member rows, ranks 1 to 3 show only the icon, and every other rank
                    // also shows the text.
                    if (ranking > 0 && ranking < 4)
                    {
                        eRankingText.gameObject.SetActive(false);
                    }
                    else
                    {
                        eRankingText.gameObject.SetActive(true);
                    }

                }
                if (eRankingImage != null)
                {
                    GameCommonManager.SetRankingIconImage(eRankingImage.gameObject, ranking);
                }

                //---獲得ポイント---//
                int guild_total_point = result.total_guild_get_point != null ? (int)result.total_guild_get_point : 0;
                // A null total is shown as 0 here.
                if (eTotalPointText != null)
                {
                    eTotalPointText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILD_B_GUILDCUPPOINT"), guild_total_point.ToString());
                }
            }
            else
            {
                if (eRecoad != null)
                {
                    eRecoad.SetActive(false);
                }

                if (eNotRecoadText != null)
                {
                    eNotRecoadText.gameObject.SetActive(true);
                }
            }


            // クリアしていたらバナー表示
            GuildCupSchedulesData schedule = DataBase.ManagerBase<GuildCupSchedulesDataManager, GuildCupSchedulesData>.Get(schedule_id);

            // The award banner needs both a result and a schedule. It is shown when
            // total_guild_get_point is set and at least condition_join_award. For example, 500
            // against 500 shows it, while 499 or a null total hides it. This check ignores
            // guild_ranking, so it can show while the no-record message is up.
            if (result != null && schedule != null)
            {
                // 参加基準を満たすと画像表示
                // 参加条件未満の場合nullになる模様
                if (eClearTelopImage != null)
                {
                    eClearTelopImage.gameObject.SetActive(result.total_guild_get_point != null && (int)result.total_guild_get_point >= schedule.condition_join_award);
                }
            }
            else
            {
                if (eClearTelopImage != null)
                {
                    eClearTelopImage.gameObject.SetActive(false);
                }
            }

            //---報酬受取りに必要なポイント---//
            if (schedule != null)
            {
                // The required points come only from the schedule, so they appear even when there
                // is no result.
                if (eAwardPointText != null)
                {
                    eAwardPointText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PARTICIPATIONAWARD2"), schedule.condition_join_award.ToString());

                }
            }
            else
            {
                if (eAwardPointText != null)
                {
                    eAwardPointText.text = string.Empty;
                }
            }

            // The buttons are for members of the shown guild. They need user data, a guild, and
            // matching guild_id values.
            UserData user_data = GameStateManager.mUserData.mValue;
            bool is_guild_member = true;
            if (user_data == null ||
                guild == null ||
                user_data.guild_id != guild.guild_id)
            {
                is_guild_member = false;
            }

            // 強制設定時はボタンを表示しない
            if (force_setting == true)
            {
                is_guild_member = false;
            }


            //---戦績情報表示ボタン---//
            if (eCupInfoButton.button != null)
            {
                // Both buttons share one visibility flag.
                eCupInfoButton.button.gameObject.SetActive(is_guild_member);
            }

            //---戦績表示ボタン---//
            if (eUnionRankingButton.button != null)
            {
                eUnionRankingButton.button.gameObject.SetActive(is_guild_member);
            }
        }

        /// <summary>
        ///  連合戦情報表示確認ウィンドウ
        /// </summary>
        public void OnClickCupInfo()
        {
            // Taps are forwarded to the parent UnionCupSituation. If no parent is assigned,
            // nothing happens.
            if (eUnionCupSituation != null)
            {
                eUnionCupSituation.ClickCupInfo();
            }
        }

        /// <summary>
        /// 連合戦result画面　遷移画面確認ウィンドウ
        /// </summary>
        public void OnClickUnionRanking()
        {
            if (eUnionCupSituation != null)
            {
                eUnionCupSituation.ClickUnionRanking();
            }
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        private void clear()
        {
            // Blanks the texts that Init fills. localize runs right after and refills the titles,
            // while the ranking, total and award point texts stay empty unless their data is
            // present.
            if (eTitleText != null)
            {
                eTitleText.text = string.Empty;
            }

            if (eRankingText != null)
            {
                eRankingText.text = string.Empty;
            }

            if (eTotalPointTitleText != null)
            {
                eTotalPointTitleText.text = string.Empty;
            }

            if (eTotalPointText != null)
            {
                eTotalPointText.text = string.Empty;
            }

            if (eAwardPointTitleText != null)
            {
                eAwardPointTitleText.text = string.Empty;
            }

            if (eAwardPointText != null)
            {
                eAwardPointText.text = string.Empty;
            }
        }

        /// <summary>
        /// 文言を設定
        /// </summary>
        private void localize()
        {
            if (eTitleText != null)
            {
                eTitleText.text = TextDataManager.Change("MSG_GUILDCUP_T_UNIONRECORD_SUBTITLE");
            }

            if (eTotalPointTitleText != null)
            {
                eTotalPointTitleText.text = TextDataManager.Change("MSG_GUILD_B_GUILDCUPPOINT2");
            }

            if (eAwardPointTitleText != null)
            {
                eAwardPointTitleText.text = TextDataManager.Change("MSG_COMMON_T_PARTICIPATIONAWARD");
            }

            if (eCupInfoButton.text != null)
            {
                eCupInfoButton.text.text = TextDataManager.Change("MSG_GUILDCUP_B_CUPDATA");
            }

            if (eUnionRankingButton.text != null)
            {
                eUnionRankingButton.text.text = TextDataManager.Change("MSG_GUILDCUP_B_ORDERDETAILS");
            }

            // NoticeMsgText
            if (eNotRecoadText != null)
            {
                // This message is always the no-gameplay-data text; unlike the ranking list, there
                // is no history variant.
                eNotRecoadText.text = TextDataManager.Change("MSG_GUILD_T_NO_GAMEPLAY_DATA");
            }
        }
    }
}
