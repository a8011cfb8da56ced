/*
 * Fills one row of a guild cup member ranking from a GuildCupMember: the rank icon and ordinal
 * text, emblem, nationality, club and chat names, best weekly points, and a correction value taken
 * from the schedule's rank table. UnionCupSituationRanking.Init creates the prefab, calls Init,
 * and then hands the panel to its grid. Init stores the member's user in m_userData, and
 * OnClickClubInformation later passes that user to the club information screen.
 */
using A;
using UnityEngine;
using UnityEngine.UI;

namespace UnionCup
{
    public class UnionCupMemberPanel : MonoBehaviour
    {
        // 編成中
        // ランキングをランキング画像で表示
        public RawImage eRankingImage;

        // 編成中
        // ギルド加入後のランキング
        public Text eRankingText;

        // 編成中
        // エンブレム画像
        public RawImage eEmblemImage;

        // 編成中
        // 国籍
        public RawImage eNationalityImage;

        // 編成中
        // クラブ名
        public Text eClubNameText;

        // 編成中
        // チャット名
        public Text eChatNameText;

        /// <summary>
        /// ギルドカップ　最高獲得ポイント
        /// </summary>
        public Text ePointText;

        /// <summary>
        /// 補正値マーク ギルドカップのみ
        /// </summary>
        public Text eCorrectionPlusText;
        /// <summary>
        /// 補正値 ギルドカップのみ
        /// 補正ポイントを表示する
        /// </summary>
        public Text eCorrectionText;
        /// <summary>
        /// タッチしたらクラブ情報画面へ移動
        /// </summary>
        OtherUser m_userData = null;

        private void OnApplicationQuit()
        {
            Destroy(this);
        }

        /// <summary>
        /// schedule_id selects the GuildCupSchedulesData whose correction table turns the member's
        /// in-guild rank into a percentage. UI fields left unassigned are skipped one at a time.
        /// </summary>
        public void Init(GuildCupMember member, int schedule_id)
        {
            //---8月27日仕様追加---//
            RectTransform rect = gameObject.GetComponent<RectTransform>();

            // z is forced to 0 and scale to 1 before any data check, so a row given a null member
            // is still laid out flat and at unit size.
            if (rect != null)
            {
                rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0.0f);
                rect.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }


            // A null member leaves every field and m_userData as they were.
            if(member == null)
            {
                return;
            }

            // Kept for OnClickClubInformation. It stays null if the member has no user.
            m_userData = member.user;

            // ランキング番号
            int ranking_number = member.in_guild_ranking != null ? (int)member.in_guild_ranking : 0;
            // A missing rank becomes 0 for the icon. The text below checks in_guild_ranking itself
            // rather than relying on this 0.
            if (eRankingImage != null)
            {
                GameCommonManager.SetRankingIconImage(eRankingImage.gameObject, ranking_number);
            }
            if (eRankingText != null)
            {
                if (member.in_guild_ranking != null)
                {
                    // 数字に英語を付けて表示
                    eRankingText.text = ranking_number.ToString() + GameCommonManager.GetRankEndString(ranking_number);

                    // Ranks 1 to 3 hide the text and leave only the icon. For example, rank 3 is
                    // hidden, while rank 4 shows "4" plus the suffix from GetRankEndString.
                    if (ranking_number > 0 && ranking_number < 4)
                    {
                        eRankingText.gameObject.SetActive(false);
                    }
                    else
                    {
                        eRankingText.gameObject.SetActive(true);
                    }
                }
                else
                {
                    eRankingText.gameObject.SetActive(false);
                }
            }

            // クラブ名
            // エンブレム画像
            if (member.user != null)
            {
                // Emblem, nationality and names are set only when the member has a user; otherwise
                // they keep their earlier contents.
                if (eEmblemImage != null)
                {
                    GameCommonManager.SetEmblemItemImage(eEmblemImage.gameObject, member.user.emblem_item_id);
                }

                // 国籍
                if (eNationalityImage != null)
                {
                    GameCommonManager.SetNationalityImage(eNationalityImage.gameObject, member.user.nationality_id);
                }

                // クラブ名
                if (eClubNameText != null)
                {
                    eClubNameText.text = member.user.club_name;
                }

                // チャット名
                if (eChatNameText != null)
                {
                    eChatNameText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_CHATNAME"), member.user.short_club_name);
                }
            }

            // 獲得pt
            if (ePointText != null)
            {
                // A null week_max_point blanks the text instead of showing 0.
                if (member.week_max_point != null)
                {
                    int point = member.week_max_point != null ? (int)member.week_max_point : 0;
                    ePointText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_BESTSCORE"), point.ToString());
                }
                else
                {
                    // 空にする
                    ePointText.text = string.Empty;
                }
            }

            // 補正値 ギルド内ランキング順位から計算して決定
            int correction_point = 0;

            // The correction needs both the best point and the in-guild rank. If either is
            // missing, or no schedule matches, correction_point stays 0 and the mark is hidden.
            if (member.week_max_point != null && member.in_guild_ranking != null)
            {
                int point = (int)member.week_max_point;

                // 上位補正テーブルに存在するか
                GuildCupSchedulesData guild_cup_schedule_data = DataBase.ManagerBase<GuildCupSchedulesDataManager, GuildCupSchedulesData>.Get(schedule_id);
                if (guild_cup_schedule_data != null)
                {
                    // Integer division truncates the corrected point. With point 999 and 110
                    // percent, 999*110/100 = 1098, so the correction is 1098 - 999 = 99. At 100
                    // percent it is 0, and below 100 percent it is negative.
                    int correction_percent = guild_cup_schedule_data.GetCorrection((int)member.in_guild_ranking);

                    // 補正pt 補正がかかったポイント - 通常のポイント
                    correction_point = (point * correction_percent / 100) - point;
                }
            }

            // 補正表示
            if (correction_point != 0)
            {
                // Any nonzero correction, positive or negative, shows the mark and the formatted
                // value.
                if (eCorrectionPlusText != null)
                {
                    eCorrectionPlusText.gameObject.SetActive(true);
                    eCorrectionPlusText.text = TextDataManager.Change("MSG_COMMON_T_MARK_CORRECTION_VALUE");
                }

                if (eCorrectionText != null)
                {
                    eCorrectionText.text = StringUtility.Format(TextDataManager.Change("MSG_GUILDCUP_T_REVISIONSCORE"), correction_point.ToString());
                }
            }
            else
            {
                if(eCorrectionPlusText != null)
                {
                    eCorrectionPlusText.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// クラブ情報
        /// </summary>
        public void OnClickClubInformation()
        {
            // m_userData is null when Init never received a member with a user. In that case an OK
            // dialog appears, and its callback does nothing.
            if(m_userData == null)
            {
                DialogManager.mInstance.CallAppliDialogBase(
                    "Debug\nユーザーデータ取得に失敗しました。",
                    BaseDialog.ButtonType.Ok,
                    (Dialog dialog, int result) =>
                    {
                        // ボタンタッチ時処理
                    });

                return;
            }

            // クラブ情報オブジェクト作成
            ClubInformation.CreateInstance();

            // IsInstance is checked after CreateInstance and before use. The instance is activated
            // before SetOtherClubInfo receives the stored user.
            if(ClubInformation.IsInstance == true)
            {
                // アクティブにしてから開く
                ClubInformation.Instance.SetActive(true);
                ClubInformation.Instance.SetOtherClubInfo(m_userData);
            }
        }
    }
}
