/*
 * Shows the cost, training count, level coefficient, rate and club experience figures for
 * individual training on top of the base exp window. SetParam stores the values and ResetParam
 * clears them; both then call individualParamDisp, which redraws every field in turn. Each field
 * shows one shared text when e_PlayerId is 0. Cost and rate each keep a normal and an animated
 * version whose visibility switches on the special flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndividualExpWindow : TrainingExpWindow
{
    public GameObject e_CostBaseNormal;
    public Text e_CostTextNormal;
    public GameObject e_CostBaseAnime;
    public Text e_CostTextAnime;
    public Text e_TrainingNumLabelText;
    public Text e_TrainingNumText;
    public Text e_FootballerLevelRateLabelText;
    public Text e_FootballerLevelRateText;
    public GameObject e_RateBaseNormal;
    public Text e_RateLabelTextNormal;
    public Text e_RateTextNormal;
    public GameObject e_RateBaseAnime;
    public Text e_RateLabelTextAnime;
    public Text e_RateTextAnime;
    public Text e_ClubExpLabelText;
    public Text e_ClubExpText;

    /// <summary>
    /// Holds the values last passed to SetParam or ResetParam; they are read only when the display
    /// is redrawn.
    /// </summary>
    private int m_cost = 0;
    private bool m_isEnoughCost = true;
    private bool m_isSpecialCost = false;
    private int m_trainingNum = 0;
    private int m_footballerLevelRate = 0;
    private int m_rate = 0;
    private bool m_isSpecialRate = false;
    private int m_clubExp = 0;

    /// <summary>
    /// Label texts are set once here after the base setup; the value texts are filled later by the
    /// update methods.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        if (e_TrainingNumLabelText != null)
        {
            e_TrainingNumLabelText.text = TextDataManager.Change("MSG_PERSONALTRAINING_T_TRAINING_TIMES");
        }
        if (e_FootballerLevelRateLabelText != null)
        {
            e_FootballerLevelRateLabelText.text = TextDataManager.Change("MSG_PERSONALTRAINING_T_LEVEL_COEFFICIENT");
        }
        if (e_RateLabelTextNormal != null)
        {
            e_RateLabelTextNormal.text = TextDataManager.Change("MSG_PERSONALTRAINING_T_MAGNIFICATION");
        }
        if (e_RateLabelTextAnime != null)
        {
            e_RateLabelTextAnime.text = TextDataManager.Change("MSG_PERSONALTRAINING_T_MAGNIFICATION");
        }
        if (e_ClubExpLabelText != null)
        {
            e_ClubExpLabelText.text = TextDataManager.Change("MSG_PERSONALTRAINING_T_GETSUPPORTER");
        }
    }

    /// <summary>
    /// Passes player ID 0 to the base window. With the flags reset to enough cost and nothing
    /// special, the normal cost and rate bases are the ones shown.
    /// </summary>
    public void ResetParam()
    {
        this.SetExpWindowValue(0, 0);
        this.m_cost = -1;
        this.m_trainingNum = 0;
        this.m_footballerLevelRate = 0;
        this.m_rate = 0;
        this.m_clubExp = 0;
        this.m_isEnoughCost = true;
        this.m_isSpecialCost = false;
        this.m_isSpecialRate = false;
        this.individualParamDisp();
    }

    /// <summary>
    /// Stores one player's training figures and redraws; the second value given to the base window
    /// is always 0 here.
    /// </summary>
    public void SetParam(
        long player_id,
        int cost,
        int training_num,
        int footballer_level_rate,
        int rate,
        int club_exp,
        bool is_enough_cost,
        bool is_special_cost,
        bool is_special_rate
        )
    {
        this.SetExpWindowValue(player_id, 0);
        this.m_cost = cost;
        this.m_trainingNum = training_num;
        this.m_footballerLevelRate = footballer_level_rate;
        this.m_rate = rate;
        this.m_clubExp = club_exp;
        this.m_isEnoughCost = is_enough_cost;
        this.m_isSpecialCost = is_special_cost;
        this.m_isSpecialRate = is_special_rate;
        this.individualParamDisp();
    }

    /// <summary>
    /// Each of these calls reads only the stored fields and e_PlayerId, so none depends on another
    /// having run first.
    /// </summary>
    private void individualParamDisp()
    {
        this.updateCost();
        this.updateTrainingNum();
        this.updateFootballerLevelRate();
        this.updateRate();
        this.updateClubExp();
    }

    private void updateCost()
    {
        // The animated cost is shown only when the cost is both affordable and special. An
        // unaffordable special cost falls back to the normal base, which is then drawn in red.
        bool isSpecial = m_isEnoughCost == true && m_isSpecialCost == true;
        string sCost = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
        // A nonzero e_PlayerId replaces the shared text with the formatted cost, and the same
        // string goes to both the normal and animated texts.
        if (this.e_PlayerId != 0)
        {
            sCost = string.Format(TextDataManager.Change("MSG_PERSONALTRAINING_T_COSTNUMBER"), this.m_cost);
        }
        if (this.e_CostTextNormal != null)
        {
            this.e_CostTextNormal.text = sCost;
            if (m_isEnoughCost == true)
            {
                this.e_CostTextNormal.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
            }
            else
            {
                this.e_CostTextNormal.color = GameCommonManager.TRAINING_TEXT_COLOR_RED;
            }
        }
        if (this.e_CostBaseNormal != null)
        {
            this.e_CostBaseNormal.SetActive(!isSpecial);
        }
        if (this.e_CostTextAnime != null)
        {
            this.e_CostTextAnime.text = sCost;
            // The animated copy always gets yellow text, whatever the affordability.
            this.e_CostTextAnime.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
        }
        if (this.e_CostBaseAnime != null)
        {
            this.e_CostBaseAnime.SetActive(isSpecial);
        }
    }

    private void updateTrainingNum()
    {
        if (this.e_TrainingNumText != null)
        {
            string sTrainingNum = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
            if (this.e_PlayerId != 0)
            {
                sTrainingNum = string.Format(TextDataManager.Change("MSG_PERSONALTRAINING_T_TRAINING_TIMES_NUM"), this.m_trainingNum);
            }
            this.e_TrainingNumText.text = sTrainingNum;
        }
    }

    private void updateFootballerLevelRate()
    {
        if (this.e_FootballerLevelRateText != null)
        {
            string sFootballerLevelRate = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
            if (this.e_PlayerId != 0)
            {
                // The coefficient arrives as an integer divided by 10000 here, so 12500 is
                // formatted as 1.25.
                float srcNum = this.m_footballerLevelRate / 10000f;
                sFootballerLevelRate = string.Format(TextDataManager.Change("MSG_PERSONALTRAINING_T_LEVEL_COEFFICIENT_NUM"), srcNum);
            }
            this.e_FootballerLevelRateText.text = sFootballerLevelRate;
        }
    }

    private void updateRate()
    {
        // Unlike cost, the rate's special display depends only on m_isSpecialRate, and both copies
        // get the same text with fixed colors.
        string sRate = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
        if (this.e_PlayerId != 0)
        {
            sRate = string.Format(TextDataManager.Change("MSG_COMMON_T_RATENUM"), this.m_rate);
        }
        if (this.e_RateTextNormal != null)
        {
            this.e_RateTextNormal.text = sRate;
            this.e_RateTextNormal.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
        }
        if (this.e_RateBaseNormal != null)
        {
            // Exactly one of the normal and animated rate bases is active when both are assigned.
            this.e_RateBaseNormal.SetActive(!this.m_isSpecialRate);
        }
        if (this.e_RateTextAnime != null)
        {
            this.e_RateTextAnime.text = sRate;
            this.e_RateTextAnime.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
        }
        if (this.e_RateBaseAnime != null)
        {
            this.e_RateBaseAnime.SetActive(this.m_isSpecialRate);
        }
    }

    private void updateClubExp()
    {
        if (this.e_ClubExpText != null)
        {
            // Club experience follows the same rule: the shared text without a player, the
            // formatted number otherwise.
            string sClubExp = TextDataManager.Change("MSG_COMMON_T_GAMEPOINT4");
            if (this.e_PlayerId != 0)
            {
                sClubExp = string.Format(TextDataManager.Change("MSG_PERSONALTRAINING_T_GETSUPPORTERNUMBER"), this.m_clubExp);
            }
            this.e_ClubExpText.text = sClubExp;
        }
    }
}
