/*
 * Plays the union cup result window's sequence: score counters first, then badges, then done.
 * InitWindow sets the title and starting values and starts both counters. Update polls m_state
 * until both counters finish and then calls startBadgeEffect. That method reads the messenger's
 * results to decide which badges to show, and the state reaches EFFECT_END once they finish.
 * Callers poll IsAnimEnd to learn when the sequence is over.
 */
using UnityEngine;
using UnityEngine.UI;

using UnionCup;

public class UnionScoreResultWindow : MonoBehaviour
{
    private enum State
    {
        INVALID = 0,
        SCORE_EFFECT_WAIT,          //スコア変化演出待ち
        BADGE_EFFECT_WAIT,          //バッジ演出待ち
        EFFECT_END,                 //演出終了
    }
    /// <summary>
    /// Defaults to INVALID, so Update does nothing until InitWindow sets SCORE_EFFECT_WAIT.
    /// </summary>
    State m_state;

    // タイトル
    public Text e_StageTitle;
    // スコア変化
    public ScoreChangeEffect e_ScoreEffect;
    // ウィークトータルポイント変化
    public ScoreChangeEffect e_TotalScoreEffect;
    // 得点バッジアニメ
    public AnimationControler e_ScoreBadgeAnim;
    // ウィークトータルポイントバッジアニメ
    public AnimationControler e_TotalScoreBadgeAnim;

	void Update()
	{
        switch (m_state)
        {
            case State.SCORE_EFFECT_WAIT:
                {
                    // Badges wait until both counters have finished.
                    if(e_ScoreEffect.IsEffectEnd() && e_TotalScoreEffect.IsEffectEnd())
                        startBadgeEffect();
                }
                break;
            case State.BADGE_EFFECT_WAIT:
                {
                    // startBadgeEffect sets m_IsFinish on any badge it does not show, so this wait
                    // never stalls on a hidden badge.
                    if (e_ScoreBadgeAnim.m_IsFinish && e_TotalScoreBadgeAnim.m_IsFinish)
                        m_state = State.EFFECT_END;
                }
                break;
        }
	}

    void startBadgeEffect()
    {
        bool isEffectStart = false;
        UnionCupDataManager guildCup_Manager = UnionCupDataManager.GetInstance();
        bool isBadge = false;

        // The score badge shows when a current result exists and either there is no previous
        // result or week_max_point rose. For example, 120 against 100 shows it, but 100 against
        // 100 does not.
        if (guildCup_Manager.mMessanger.mCurrentUserGuildCupResult != null)
        {
            if (guildCup_Manager.mMessanger.mPrevUserGuildCupResult != null)
            {
                if (guildCup_Manager.mMessanger.mCurrentUserGuildCupResult.week_max_point > guildCup_Manager.mMessanger.mPrevUserGuildCupResult.week_max_point)
                {
                    isBadge = true;
                }
            }
            else
            {
                isBadge = true;
            }
        }

        if (isBadge)
        {
            isEffectStart = true;
            this.e_ScoreBadgeAnim.gameObject.SetActive(true);
        }
        else
             this.e_ScoreBadgeAnim.m_IsFinish = true;

        // The total-point badge shows whenever awards data exists.
        if (guildCup_Manager.mMessanger.mWeekTotalPointAwards != null)
        {
            isEffectStart = true;
            this.e_TotalScoreBadgeAnim.gameObject.SetActive(true);
        }
        else
            this.e_TotalScoreBadgeAnim.m_IsFinish = true;

        // With no badge shown, the sequence ends at once.
        if (!isEffectStart)
            m_state = State.EFFECT_END;
        else
            m_state = State.BADGE_EFFECT_WAIT;
    }

    /// <summary>
    /// Returns true only in EFFECT_END.
    /// </summary>
    public bool IsAnimEnd()
    {
        bool isEnd = true;
        if (m_state != State.EFFECT_END)
            return false;
        return isEnd;
    }

    public void InitWindow()
    {
        UnionCup.Messanger guildCupMesanger = UnionCupDataManager.GetInstance().mMessanger;
        UserGuildCupResult current = guildCupMesanger.mCurrentUserGuildCupResult;
        UserGuildCupResult prev = guildCupMesanger.mPrevUserGuildCupResult;

        int fromGetPoint = guildCupMesanger.GetPrevGetPoint();
        int toGetPoint = guildCupMesanger.GetCurrentGetPoint();

        // A missing previous result or a null total counts up from 0.
        int fromWeekTotalPoint = (prev == null || prev.week_total_point == null) ? 0 : (int)prev.week_total_point;
        // Unlike prev, current is used without a null check, so a current result must exist here.
        int toWeekTotalPoint = current.week_total_point == null ? 0 : (int)current.week_total_point;

        int matchCount = UnionCupDataManager.mGuildCupDay;
        int currentCount = UnionCupDataManager.mMatchCount;

        string dayMaxGame = GameConstantDataManager.Get("GUILD_CUP_DAY_MAX_GAME").stringValue;

        this.m_state = State.SCORE_EFFECT_WAIT;
        // Both badges are hidden first so they appear only after the counters finish.
        e_ScoreBadgeAnim.gameObject.SetActive(false);
        e_TotalScoreBadgeAnim.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        // The starting value is written before each counter starts.
        this.e_ScoreEffect.e_Target.text = fromGetPoint.ToString();
        bool isScoreEffect = this.e_ScoreEffect.EffectStart(toGetPoint, fromGetPoint, 0);
        this.e_TotalScoreEffect.e_Target.text = fromWeekTotalPoint.ToString();
        bool isTotalScore = this.e_TotalScoreEffect.EffectStart(toWeekTotalPoint, fromWeekTotalPoint, 0);

        string BASE_TITLE_TXT = TextDataManager.Change("MSG_MATCH_BEFORE_T_MATCHCLASS_04");
        // The placeholders receive the cup day, the match count and the daily game limit, in that
        // order.
        this.e_StageTitle.text = string.Format(BASE_TITLE_TXT, matchCount, currentCount, dayMaxGame);
        // If neither EffectStart call returned true, Update has no counter to wait for, so the
        // badge step starts here.
        if (!isScoreEffect && !isTotalScore)
            startBadgeEffect();
    }
}
