/*
 * Runs a menu scene where the player picks one of three training cost tiers, checks the cost and
 * the expected gains, then starts the training through EntireTraining. Update drives a state
 * machine. In WAIT it refreshes the item and timer panel about once a second. START sends the API,
 * and APIWAIT, SCENE, CUTSCENE, ATARI_RESULT and RESULT follow EntireTraining's state and step
 * counter back to WAIT. SetSelectCostId rebuilds the panel for the selected toggle; the cost
 * buttons, init, updateItem and the tutorial all call it. A first-visit tutorial, gated by a saved
 * event flag, forces the third cost toggle and the start button, then shows closing messages after
 * the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EntireTrainingScene : SceneBaseInMenuCommon
{
    /// <summary>
    /// Values match the int that the UI passes to OnButtonClick; NUM sizes eButton.
    /// </summary>
    private enum BUTTON_TYPE
    {
        HELP = 0,
        START,
        ITEM,

        NUM
    };

    private enum COST_TYPE
    {
        BUTTON_1 = 0,
        BUTTON_2,
        BUTTON_3,
        BUTTON_1_LOCK,
        BUTTON_2_LOCK,
        BUTTON_3_LOCK,

        NUM,
        VIEW_NUM = BUTTON_3+1,
    };

	/// <summary>
	/// Update dispatches on this value. Only WAIT handles the back button and the item refresh, so
	/// both stop while training is running.
	/// </summary>
	private enum STATE
	{
        WAIT = 0,
        APIWAIT,
        SCENE,
        CUTSCENE,
		ATARI_RESULT,
		RESULT,
        TUTORIAL_COST_20_TAP_WAIT
	}

    public Button[] eButton = new Button[(int)BUTTON_TYPE.NUM];
	/// <summary>
	/// Indexed by COST_TYPE: slots 0-2 are the usable tier toggles and slots 3-5 are shown in their
	/// place while a tier is locked.
	/// </summary>
	public Toggle[] eToggle = new Toggle[(int)COST_TYPE.NUM];
    /// <summary>
    /// Parallel to eToggle; slots may be null, and every use below checks for that before touching
    /// them.
    /// </summary>
    public LabelToggle[] eLabelToggle = new LabelToggle[(int)COST_TYPE.NUM];

	public Text eSubTitleText;
	public Text eCostText;
	public Text eCostNum;
	public Text eFootballerExpText;
	public Text eFootballerExpNum;
	public Text eSupporterText;
	public Text eSupporterNum;
    public GameObject eUnionBase;
    public Text eUnionText;
	public Text eUnionNum;
    public Text eLimitText;
    public GameObject e_ItemTextBase;
	public Text eItemText;
    public GameObject eTimeIcon;
	public RemainingTime e_RemainTime;
    public Image eTimeBg;

	public Text eRateText;
	public Text eRateAnimText;
	public Text eExpText;
	public Text e_ClubExpText;
	public Text eExpSubTitleText;

	public GameObject e_TotalCostBase;
	public GameObject e_TotalCostAnimBase;
	public Text eTotalCostNum;
	public Text eTotalCostAnimNum;
	public GameObject e_TotalRateBase;
	public GameObject e_TotalRateAnimBase;
	public Text eTotalRateNum;
	public Text eTotalRateAnimNum;
	public Text eTotalFootballerExpNum;
	public Text eTotalLvNum;
	public Text eItemButtonText;
    public Text eOldLvText;
    public GameObject e_LevelUpArrow;
    public Text eNewLvText;
    public Button eStartBtn;
    public Text eStartBtnText;
    public GameObject eStartDisable;
    public GameObject e_Cost20TapHere;
    public GameObject e_StartTapHere;

    public RectTransform eExpGuageBase;
    public RectTransform eExpUpGuage;
    public RectTransform eExpGuage;
    public Image eExpUpGuageImage;
    public Image eExpGuageImage;
    public CampaignTelopScroll eCampaignTelopScroll;

    public Image eCampaignBg;

    /// <summary>
    /// Index into eToggle (0-5), not a tier index; readers take it modulo VIEW_NUM. SetSelectCostId
    /// treats -1 as no selection.
    /// </summary>
    private int mSelectCostId = 0;
    private readonly float UPDATE_TIME = 1.0f;
    /// <summary>
    /// Countdown for updateItem's throttle; it starts at 0, so the first WAIT frame refreshes at
    /// once, and after that a refresh runs every UPDATE_TIME seconds.
    /// </summary>
    private float m_subUpdateTime = 0;
    /// <summary>
    /// End time of the active boost item, handed to the remaining-time widget; it is set to empty
    /// when no boost is active.
    /// </summary>
    private string mEndAt = string.Empty;
    /// <summary>
    /// Last boost item id seen by updateItem; a change in it re-runs SetSelectCostId so the
    /// multipliers on the panel follow the new item.
    /// </summary>
    private int mUseItemId = 0;
    /// <summary>
    /// Index into TUTORIAL_MESSAGE_END_TBL for the chain of closing dialogs.
    /// </summary>
    private int m_tutorialMessageStep;
    private bool m_tutorialEnable;
    private STATE mState;
    /// <summary>
    /// Toggle returned by TutorialManager for the highlighted third cost button; it is polled in
    /// TUTORIAL_COST_20_TAP_WAIT and cleared once it is seen on.
    /// </summary>
    private Toggle m_tutorialConst20Toggle;

    /// <summary>
    /// All of these keys are joined into one secretary dialog by SecretaryMessageConcat.
    /// </summary>
    private readonly string[] TUTORIAL_MESSAGE_START_TBL = new string[]
    {
        "MSG_TUTORIAL_S_SECRETARY74000", // 【秘書チュートリアル】74000「新人選手の育成についてお話しますね。」
        "MSG_TUTORIAL_S_SECRETARY74001", // 【秘書チュートリアル】74001「新人選手をトレーニングし、能力値を成長させていきましょう。」
        "MSG_TUTORIAL_S_SECRETARY74002", // 【秘書チュートリアル】74002「トレーニングの進行度を決める『PRACTICE COST』を調整できます。」
        "MSG_TUTORIAL_S_SECRETARY74003", // 【秘書チュートリアル】74003「即座に逆転することもできますが・・」
    };
    /// <summary>
    /// Unlike the start table, these keys are shown one dialog at a time by openSecretaryEnd.
    /// </summary>
    private readonly string[] TUTORIAL_MESSAGE_END_TBL = new string[]
    {
        "MSG_TUTORIAL_S_SECRETARY74004", // 【秘書チュートリアル】74004「お願いします」
    };

	/// <summary>
	/// Registers this scene with SceneChanger and keeps it inactive until the changer activates it.
	/// </summary>
	void Awake()
    {
        SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.ENTIRE_TRAINING, this);
        
        this.ActivateScene(false, false);
    }

	/// <summary>
	/// Loads the ticket master data if it is empty, sets up the labels, the default tier and the
	/// campaign telop, and begins the tutorial if its flag is unset. mState is set to WAIT last;
	/// WAIT is also 0, the field's default.
	/// </summary>
	private void Start()
	{
        if(ExperienceTicketsDataManager.Count == 0)
        {
            ExperienceTicketsDataManager.Instance.Load();
        }

        // Bounded by BUTTON_TYPE.NUM (3), so only label toggles 0-2 are refreshed here.
        for (int i = 0; i < (int)BUTTON_TYPE.NUM; ++i)
        {
            eLabelToggle[i].UpdateView();
        }

        if (eLimitText != null)
        {
            eLimitText.gameObject.SetActive(false);
        }

        // Selects tier 0. The panel is filled only if toggle 0 is already on, because
        // SetSelectCostId checks isOn.
        SetSelectCostId(0);

        campaignInit();

        // An unset flag means the description tutorial has not been finished. The flag is saved in
        // SendApiCallback after a successful send.
        bool tutorialFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION");
        if(!tutorialFlag)
        {
            m_tutorialEnable = true;
            m_tutorialMessageStep = 0;

            // Focuses the header cost part while the opening dialog is shown; the dialog callback
            // clears the focus again.
            MenuCommon.Instance.SetHeaderTutorialParts(MenuCommon.HeaderTutorialParts.FOCUS_TARINING_COST, true);

            openSecretaryStart();
        }

		mState = STATE.WAIT;
	}

    /// <summary>
    /// Loads tickets if they are empty, sets the BGM, the menu type and the static labels, then
    /// rebuilds toggle visibility from the club level.
    /// </summary>
    protected override void init()
    {
        base.init();

        if(ExperienceTicketsDataManager.Count == 0)
        {
            ExperienceTicketsDataManager.Instance.Load();
        }

        Sound.Play(Sound.BGM.ID_001);

        MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
        MenuCommon.Instance.SetOnButtonClickReturnCallback(MenuCommon.Instance.DefaultOnButtonClickReturn);

        eRateText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_RATE");
		eRateAnimText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_RATE");
		eExpText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_EXPTEXT");
		e_ClubExpText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_SUPPORTERS");
		eSubTitleText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_COSTSERECT");
		eExpSubTitleText.text = TextDataManager.Change("MSG_COMMON_T_TRAININGGEFFECT");
        eItemButtonText.text = TextDataManager.Change("MSG_COMMON_B_ITEM02");
		eStartBtnText.text = TextDataManager.Change("MSG_COMMON_B_START");

        // Clearing the tracked item makes the next updateItem see any active boost as a change and
        // call SetSelectCostId again.
        mUseItemId = 0;

        //　COSTオブジェクト更新
        costObjectUpdate();

        // Outside WAIT the current selection is re-applied at once; in WAIT, updateItem will
        // re-apply it anyway.
        if(mState != STATE.WAIT)
        {
            SetSelectCostId(mSelectCostId);
        }
    }

    /// <summary>
    /// Removes the tutorial button focus and mask before the base exit, if a TutorialManager
    /// exists, so the highlights do not stay over the next scene.
    /// </summary>
    protected override void exit()
    {
        if(TutorialManager.IsExistInstance)
        {
            TutorialManager tutorialInstance = TutorialManager.GetInstance();
            tutorialInstance.EndButton();
            tutorialInstance.EndMask();
        }

        base.exit();
    }

	/// <summary>
	/// Each phase method only moves mState forward when its condition is met, so this runs once per
	/// frame until the sequence gets back to WAIT.
	/// </summary>
	void Update ()
	{
        switch(mState)
        {
        case STATE.WAIT:
            BackButtonManager.Instance.BackButtonProc( this.gameObject );

			updateItem();
            break;
        case STATE.APIWAIT:
            apiWaitProc();
            break;
        case STATE.SCENE:
            sceneProc();
            break;
        case STATE.CUTSCENE:
            cutSceneProc();
            break;
        case STATE.ATARI_RESULT:
            atariResultProc();
            break;
        case STATE.RESULT:
            resultProc();
            break;
        case STATE.TUTORIAL_COST_20_TAP_WAIT:
            tutorialConst20TapWaitProc();
            break;
        }
	}

    /// <summary>
    /// Shows the joined start messages. When the dialog closes, it re-enables the header controls
    /// and points the tutorial at the BUTTON_3 toggle and its tap-here marker. It then stores the
    /// returned toggle and enters TUTORIAL_COST_20_TAP_WAIT.
    /// </summary>
    void openSecretaryStart()
    {
        //秘書セリフ処理
        DialogManager.mInstance.CallSecretaryDialogClear(TextDataManager.Change("MSG_TOP_S_ADVICE"),
                                                          GameCommonManager.SecretaryMessageConcat(TUTORIAL_MESSAGE_START_TBL),
                                                          (dialog, result) =>
                                                          {
                                                              //親機能が入力をブロックしていたものを解除
                                                              MenuCommon.Instance.SetHeaderGaugeEnable(true);
                                                              MenuCommon.Instance.SetBackButtonEnable(true);
                                                              MenuCommon.Instance.SetEmblemButtonEnable(true);

                                                              //タップさせる箇所を設定
                                                              MenuCommon.Instance.SetHeaderTutorialParts(MenuCommon.HeaderTutorialParts.FOCUS_TARINING_COST, false);

                                                              GameObject buttonObject;
                                                              // The object returned by SetButton is the one whose
                                                              // Toggle is polled later, not necessarily eToggle[2]
                                                              // itself.
                                                              buttonObject = TutorialManager.GetInstance().SetButton(eToggle[((int)COST_TYPE.BUTTON_3)].gameObject, true );

                                                              GameObject tapHereObject = TutorialManager.GetInstance().SetButton( e_Cost20TapHere, true );
                                                              tapHereObject.SetActive( true );

                                                              m_tutorialConst20Toggle = buttonObject.GetComponent<Toggle>();

                                                              mState = STATE.TUTORIAL_COST_20_TAP_WAIT;
                                                          } );
    }

    /// <summary>
    /// Each dialog's callback advances the step and opens the next dialog until the table is used
    /// up, then turns on the back-button cursor. With one entry, one dialog is shown and then the
    /// cursor appears.
    /// </summary>
    void openSecretaryEnd()
    {
        DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change( "MSG_TOP_S_ADVICE" ),
                                                          GameStateManager.GetAssistantMessage( TUTORIAL_MESSAGE_END_TBL[ m_tutorialMessageStep ] ),
                                                          new Dialog.Callback( ( dialog, result ) =>
                                                          {
                                                              m_tutorialMessageStep++;
                                                              if ( m_tutorialMessageStep < TUTORIAL_MESSAGE_END_TBL.Length )
                                                              {
                                                                  openSecretaryEnd();
                                                              }
                                                              else
                                                              {
                                                                  MenuCommon.Instance.SetBackButtonTapCursor(true);
                                                              }
                                                          } ) );
    }

    /// <summary>
    /// Clears the telop and builds the list of campaign types: beginner types first, and only if
    /// the user is a beginner target, then normal types. It then adds the info string and starts
    /// scrolling from index 0.
    /// </summary>
    void campaignInit()
    {
        eCampaignTelopScroll.AllClear();

        bool beginnerCampaignFlag = GameStateManager.IsBeginnerCampaignTarget();

        List<int> campaignTypeList = new List<int>();

        if (beginnerCampaignFlag)
        {
            foreach (int campaignType in CampaignSchedulesDataManager.GetEntireTrainingBeginnerCampaignTypeList())
            {
                campaignTypeList.Add(campaignType);
            }
        }

        foreach (int campaignType in CampaignSchedulesDataManager.GetEntireTrainingNormalCampaignTypeList())
        {
            campaignTypeList.Add(campaignType);
        }

        eCampaignTelopScroll.AddType(campaignTypeList.ToArray());

        eCampaignTelopScroll.AddString(TextDataManager.Change("MSG_TEAMTRAINING_T_INFORMATION"));
        eCampaignTelopScroll.startTelop(0);
    }

	/// <summary>
	/// Refreshes the boost-item display and the cost and rate totals. Boosts are checked in a fixed
	/// priority order: footballer exp, then club exp, then guild point. The first one with an item
	/// id above 0 that is within its time window wins, so only one item is shown even when several
	/// are active.
	/// </summary>
	private void updateItem()
	{
        // Unscaled time keeps the one-second refresh running even when Time.timeScale is changed.
        m_subUpdateTime -= Time.unscaledDeltaTime;

        if ( m_subUpdateTime > 0.0f )
        {
            return;
        }

        m_subUpdateTime = UPDATE_TIME;

        bool isItemUse = false;
        int itemId = 0;
        string endDate = string.Empty;

        if ((GameStateManager.mUserData.mValue.footballer_exp_item_id > 0)
            && (GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.footballer_exp_up_time)))
        {
            isItemUse = true;
            itemId = GameStateManager.mUserData.mValue.footballer_exp_item_id;
            endDate = GameStateManager.mUserData.mValue.footballer_exp_up_time;
        }
        else if ((GameStateManager.mUserData.mValue.club_exp_item_id > 0)
            && (GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.club_exp_up_time)))
        {
            isItemUse = true;
            itemId = GameStateManager.mUserData.mValue.club_exp_item_id;
            endDate = GameStateManager.mUserData.mValue.club_exp_up_time;
        }
        else if ((GameStateManager.mUserData.mValue.guild_point_item_id > 0)
            && (GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.guild_point_up_time)))
        {
            isItemUse = true;
            itemId = GameStateManager.mUserData.mValue.guild_point_item_id;
            endDate = GameStateManager.mUserData.mValue.guild_point_up_time;
        }

        if(isItemUse)
        {
            mEndAt = endDate;

            // The label key is fixed whatever the item is, and it is shown only if the item data
            // exists. The countdown below is shown for any active boost.
            ItemData itemData = ItemDataManager.Get(itemId);
            if(itemData != null)
            {
                string text = string.Empty;

                text = "MSG_TEAMTRAINING_T_USEDITEMNAME";
                
                text = TextDataManager.Change(text);

                // Re-selects the same tier so the panel's multiplied exp values pick up the new
                // item's ticket value.
                if(mUseItemId != itemId)
                {
                    mUseItemId = itemId;

                    SetSelectCostId( mSelectCostId );
                }

                e_ItemTextBase.SetActive(true);
                eItemText.gameObject.SetActive(true);
                eItemText.text = text;
            }

            updateTimeCount();
        }
        else
        {
            mEndAt = string.Empty;

            if(mUseItemId != 0)
            {
                mUseItemId = 0;

                SetSelectCostId( mSelectCostId );
            }

            e_ItemTextBase.SetActive(false);
            eItemText.gameObject.SetActive(false);
            e_RemainTime.gameObject.SetActive(false);
            eTimeIcon.SetActive(false);
            eTimeBg.enabled = false;
        }

		// The stored toggle index is mapped to a tier, e.g. locked slot 5 % 3 = 2 reads the third
		// tier's cost.
		int costNum = EntireTraining.GetInstance().GetCostNum(mSelectCostId % (int)COST_TYPE.VIEW_NUM);
        
        bool insufficiency = false;
        bool campaignCost0 = false;

        GameStateParam<UserData> stateParam = GameStateManager.mUserData;

        //■放課後キャンペーン
        CampaignSchedulesData data;
        // Either this campaign or the level-gated one below marks the cost as campaign-styled. The
        // cost number itself always comes from GetCostNum.
        if (EntireTraining.GetInstance().GetCampaignFlg(EntireTraining.CAMPAIGN.COST_HALF, out data))
        {
            campaignCost0 = true;
        }

        int level = 0; 

        if (stateParam != null)
	    {
		    var userData = stateParam.mValue;

            level = userData.level;
            // The second campaign is only checked when the club level is at or below the
            // ROOKIE_LIMIT_CLUB_LEVEL constant.
            if (level <= GameConstantDataManager.Get("ROOKIE_LIMIT_CLUB_LEVEL").intValue)
            {
                //■スクールキャンペーン
                if (EntireTraining.GetInstance().GetCampaignFlg(EntireTraining.CAMPAIGN.CLUB_UNDER_10_COST_0, out data))
                {
                    campaignCost0 = true;
                }
            }
    
            if(userData != null)
            {
                // The cost is short when it exceeds the points held, e.g. cost 20 with 15 points
                // turns red; 20 with exactly 20 stays white.
                if (costNum > userData.training_point)
                {
                    insufficiency = true;
                }
            }
	    }

        eCostText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_NEEDPRACTICECOST");
        eCostNum.text = string.Format(TextDataManager.Change("MSG_COMMON_T_NEEDPRACTICECOST_NUM"), costNum.ToString());

        if (!insufficiency)
        {
            eCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
        }
        else
        {
            eCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_RED;
        }

        //　経験値倍率

		int expMagnification = 1;
		// Only the footballer item's ticket value is applied to the rate here, as in SetSelectCostId.
		if((GameStateManager.mUserData.mValue.footballer_exp_item_id > 0) && (GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.footballer_exp_up_time)))
		{
			// experience_value is multiplied and truncated to int, e.g. 1.5 gives 1, and a
			// campaign target_value of 2 then doubles it. With a ticket of 2.0 and that campaign
			// the shown rate is 4.
			ExperienceTicketsData expTicketData = ExperienceTicketsDataManager.GetItemId(GameStateManager.mUserData.mValue.footballer_exp_item_id);
			if(expTicketData != null)
			{
				expMagnification = (int)(expMagnification * expTicketData.experience_value);
			}
		}

		if(EntireTraining.GetInstance().GetCampaignFlg(EntireTraining.CAMPAIGN.POINT_UP, out data))
		{
			expMagnification *= (int)data.target_value;
		}

		//Txt「チーム練習研究倍率」
		string teamRateText = TextDataManager.Change("MSG_TEAMTRAINING_T_RATENUM");
        eTotalRateNum.text = string.Format(teamRateText, expMagnification);
		eTotalRateAnimNum.text = string.Format(teamRateText, expMagnification);
		
		// Any rate above 1 switches to the highlighted base in yellow; a rate of 1 shows the plain
		// base in white.
		if(expMagnification > 1)
		{
			eTotalRateAnimNum.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
			e_TotalRateBase.SetActive(false);
			e_TotalRateAnimBase.SetActive(true);
		}
		else
		{
			eTotalRateNum.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
			e_TotalRateBase.SetActive(true);
			e_TotalRateAnimBase.SetActive(false);
		}

		//「消費練習ポイント」（現在の消費）
		eTotalCostNum.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_COSTNUMBER"), costNum.ToString());

		eTotalCostAnimNum.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_COSTNUMBER"), costNum.ToString());

		// Three cases: short on points shows the highlighted base in red; a campaign shows it in
		// yellow; otherwise the plain base is shown in white. Being short takes precedence over a
		// campaign.
		if(!insufficiency)
		{
			if(campaignCost0)
			{
				eTotalCostAnimNum.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
				e_TotalCostBase.SetActive(false);
				e_TotalCostAnimBase.SetActive(true);
			}
			else
			{
				eTotalCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
				e_TotalCostBase.SetActive(true);
				e_TotalCostAnimBase.SetActive(false);
			}
		}
		else
		{
			eTotalCostAnimNum.color = GameCommonManager.TRAINING_TEXT_COLOR_RED;
			e_TotalCostBase.SetActive(false);
			e_TotalCostAnimBase.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the timer widgets and passes mEndAt to RemainingTime with a detailed-day format and a
	/// 3-minute warning; updateItem calls it each refresh while a boost is active.
	/// </summary>
	private void updateTimeCount()
	{
        e_RemainTime.gameObject.SetActive(true);
        eTimeIcon.SetActive(true);
        eTimeBg.enabled = true;
        
		string time = mEndAt;

        e_RemainTime.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.MINUTE_3);
        e_RemainTime.SetTime(0, time);
	}

    /// <summary>
    /// A toggle's event fires on both on and off, so the sound plays only when it turns on. Every
    /// COST_TYPE maps to its own index, and locked slots 3-5 are passed through unchanged.
    /// </summary>
    public void OnButtonClickCost( int no )
    {
        if(eToggle[no].isOn)
        {
            Sound.PlayDecideSE();
        }

        COST_TYPE costType = (COST_TYPE)no;

        switch(costType)
        {
        case COST_TYPE.BUTTON_1:
            SetSelectCostId( 0 );
            break;
        case COST_TYPE.BUTTON_2:
            SetSelectCostId( 1 );
            break;
        case COST_TYPE.BUTTON_3:
            SetSelectCostId( 2 );
            break;
        case COST_TYPE.BUTTON_1_LOCK:
            SetSelectCostId( 3 );
            break;
        case COST_TYPE.BUTTON_2_LOCK:
            SetSelectCostId( 4 );
            break;
        case COST_TYPE.BUTTON_3_LOCK:
            SetSelectCostId( 5 );
            break;
        }
    }

    /// <summary>
    /// HELP plays the sound and does nothing else. ITEM opens ticket use through ItemManager.
    /// </summary>
    public void OnButtonClick( int no )
    {
        Sound.PlayDecideSE();

        BUTTON_TYPE buttonType = (BUTTON_TYPE)no;

        switch (buttonType)
        {
        case BUTTON_TYPE.HELP:
            break;

        case BUTTON_TYPE.START:
            // Ignores START while a network access is in progress so a second tap cannot send the
            // request twice.
            if(DialogManager.GetInstance().IsNetworkAccess)
            {
                return;
            }

            // Sends the tier index, so a locked slot's index becomes its tier, e.g. 3 becomes 0.
            SendApi( mSelectCostId % (int)COST_TYPE.VIEW_NUM );
		    break;

		case BUTTON_TYPE.ITEM:
            ItemManager.mInstance.ItemUseTicket(true);
            break;
        }
    }

    /// @brief チーム専用にAPIを呼ぶ
    private void SendApi(int costId)
    {
        EntireTraining.GetInstance().SendApi(costId, null, SendApiCallback);
    }

    /// <summary>
    /// API叩いた時のコールバック
    /// </summary>
    /// <param name="flg">API送信に成功したかどうか</param>
    public void SendApiCallback(bool flg)
    {
        if(flg)
        {
            if(m_tutorialEnable)
            {
                TutorialManager.GetInstance().EndButton();

                // 指導ページに入った時点でチュートリアルフラグを保存
                SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION");
            }
            
            mState = STATE.APIWAIT;
        }
    }

	/// <summary>
	/// Compares the club level with each tier's unlock_club_level. It enables and labels the real
	/// toggle when unlocked, or hides it and shows the locked slot i + 3 with the unlock level. It
	/// returns early if user data is missing and loads the tier master data if it is empty.
	/// </summary>
	private void costObjectUpdate()
	{
		int level = 0; 
        GameStateParam<UserData> stateParam = GameStateManager.mUserData;

        if (stateParam == null)
	    {
            return;
	    }

		var userData = stateParam.mValue;
        if(userData == null)
        {
            return;
        }

        level = userData.level;

		if(EntireTraningsDataManager.Count == 0)
		{
			EntireTraningsDataManager.Instance.Load();
		}

		var dataArray = EntireTraningsDataManager.MakeList();
		// Reads dataArray[0..2], so the tier master list is expected to hold at least three
		// entries.
		for(int i = 0; i < 3; ++i)
		{
			// トグルの初期化
			if(level >= dataArray[i].unlock_club_level)
			{
				eToggle[i].enabled = true;
				eToggle[i].gameObject.SetActive(true);

                if(eToggle[i+3] != null)
                {
                    eToggle[i+3].gameObject.SetActive(false);
                }

                if(eLabelToggle[i] != null)
                {
                    if(eLabelToggle[i].view != null)
                    {
                        eLabelToggle[i].view.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING_B_MAGNIFICATION"), dataArray[i].training_point_cost.ToString());
                    }
                }
			}
			else
			{
				eToggle[i].enabled = false;
				eToggle[i].gameObject.SetActive(false);
                
                if(eToggle[i+3] != null)
                {
                    eToggle[i+3].gameObject.SetActive(true);

                    if(eLabelToggle[i+3] != null)
                    {
                        if(eLabelToggle[i+3].view != null)
                        {
                            eLabelToggle[i+3].view.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING_B_OPENLEVEL"), dataArray[i].unlock_club_level);
                        }
                    }
                }
			}
		}
	}

    /// <summary>
    /// Works like a radio group. It turns the previous toggle off and re-enables it, fills the
    /// panel from the new toggle if that toggle is on, then disables the new toggle so a second tap
    /// cannot switch it off. The id is stored even when the panel is not filled.
    /// </summary>
    private void SetSelectCostId(int id)
    {
        var dataArray = EntireTraningsDataManager.MakeList();

        // Selecting the same id again skips this step, so the current toggle is not switched off.
        if((mSelectCostId != -1) && (mSelectCostId != id))
        {
            if(eToggle[mSelectCostId].isOn)
            {
                eToggle[mSelectCostId].isOn = false;
                eToggle[mSelectCostId].enabled = true;

                if(eLabelToggle[mSelectCostId] != null)
                {
                    eLabelToggle[mSelectCostId].UpdateView();
                }
            }
        }

        // Reading eToggle[id] needs id to be within 0-5.
        if((id != -1) && eToggle[id].isOn)
        {
            //選択されたコストに合わせた表示へ更新


            bool insufficiency = false;
            bool campaignCost0 = false;

            int costDataIndex = id % (int)COST_TYPE.VIEW_NUM;
            GameStateParam<UserData> stateParam = GameStateManager.mUserData;

            int costNum1 = EntireTraining.GetInstance().GetCostNum( costDataIndex );


            //■放課後キャンペーン
            CampaignSchedulesData data;
            if (EntireTraining.GetInstance().GetCampaignFlg(EntireTraining.CAMPAIGN.COST_HALF, out data))
            {
                campaignCost0 = true;
            }

            int level = 0; 

            if (stateParam != null)
		    {
			    var userData = stateParam.mValue;

                level = userData.level;
                if (level <= GameConstantDataManager.Get("ROOKIE_LIMIT_CLUB_LEVEL").intValue)
                {
                    //■スクールキャンペーン
                    if (EntireTraining.GetInstance().GetCampaignFlg(EntireTraining.CAMPAIGN.CLUB_UNDER_10_COST_0, out data))
                    {
                        campaignCost0 = true;
                    }
                }
    
                if(userData != null)
                {
                    if (costNum1 > userData.training_point)
                    {
                        insufficiency = true;
                    }
                }
    	    }

            eCostText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_NEEDPRACTICECOST");
            eCostNum.text = string.Format(TextDataManager.Change("MSG_COMMON_T_NEEDPRACTICECOST_NUM"), costNum1.ToString());

            if (!insufficiency)
            {
                eCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
            }
            else
            {
                eCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_RED;
            }

            // The base supporter gain comes from club_exp and is multiplied further down if a
            // club-exp ticket is active.
            long expNum1 = dataArray[costDataIndex].club_exp;

            eFootballerExpText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_PLAYERSEXP");
            eFootballerExpNum.text = string.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERSEXP_NUM"), dataArray[costDataIndex].all_footballer_exp_min.ToString());

            eSupporterText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_SUPPORTERS");
            eSupporterNum.text = string.Format(TextDataManager.Change("MSG_COMMON_T_SUPPORTERS_NUM"), expNum1.ToString());

            bool unionFlag = false;
            
            // While the debug no-point flag is off, unionFlag ends up true whether guild_id is set
            // or not, so only that flag hides the union row.
            if(!GameStateManager.IsDebugNoPointFlag)
            {
                if(GameStateManager.mUserData.mValue.guild_id != 0)
                {
                    unionFlag = true;
                }
                unionFlag = true;
            }
            
            if(unionFlag)
            {
                eUnionBase.gameObject.SetActive(true);
                eUnionText.gameObject.SetActive(true);
                eUnionText.text = TextDataManager.Change("MSG_TEAMTRAINING_T_UNIONPENNANT_DROP");
                eUnionNum.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_PERCENT_NUM"), ( dataArray[costDataIndex].drop_guild_point_rate / 100 ).ToString());
            }
            else
            {
                eUnionBase.gameObject.SetActive(false);
                eUnionText.gameObject.SetActive(false);
                eUnionText.text = string.Empty;
                eUnionNum.text = string.Empty;
            }

            //チーム経験値倍率
            if ((GameStateManager.mUserData.mValue.club_exp_item_id > 0)
            && (GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.club_exp_up_time)))
            {
                int itemId = GameStateManager.mUserData.mValue.club_exp_item_id;
                ExperienceTicketsData expTicketData = ExperienceTicketsDataManager.GetItemId(itemId);
                if(expTicketData != null)
                {
                    // Cast back to long after the float product, e.g. club_exp 300 with a 1.5
                    // ticket gives 450.
                    expNum1 = (long)(expNum1 * expTicketData.experience_value);
                }
            }

            //選手経験値倍率
            int expMagnification = 1;
            if ((GameStateManager.mUserData.mValue.footballer_exp_item_id > 0)
            && (GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.footballer_exp_up_time)))
            {
                int itemId = GameStateManager.mUserData.mValue.footballer_exp_item_id;
                ExperienceTicketsData expTicketData = ExperienceTicketsDataManager.GetItemId(itemId);
                if(expTicketData != null)
                {
                    expMagnification = (int)(expMagnification * expTicketData.experience_value);
                }
            }

            if (EntireTraining.GetInstance().GetCampaignFlg(EntireTraining.CAMPAIGN.POINT_UP, out data))
            {
                expMagnification *= (int)data.target_value;
            }

            // This visibility choice is repeated after the cost block below, with the same result.
            if(expMagnification > 1)
            {
                eTotalRateAnimNum.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
                e_TotalRateBase.SetActive(false);
                e_TotalRateAnimBase.SetActive(true);
            }
            else
            {
                eTotalRateNum.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
                e_TotalRateBase.SetActive(true);
                e_TotalRateAnimBase.SetActive(false);
            }

            string teamRateText = TextDataManager.Change("MSG_TEAMTRAINING_T_RATENUM");

            //「消費練習ポイント」（現在の消費）
            eTotalCostNum.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_COSTNUMBER"), costNum1.ToString());

            
            //「消費練習ポイント」（キャンペーンの消費）
            eTotalCostAnimNum.text = string.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_COSTNUMBER"), costNum1.ToString());
                        
            // Same three-way cost styling as in updateItem. Here the campaign yellow is written to
            // eTotalCostNum while the highlighted base is the one shown.
            if (!insufficiency)
            {
                if(campaignCost0)
                {
                    eTotalCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
                    e_TotalCostBase.SetActive(false);
                    e_TotalCostAnimBase.SetActive(true);
                }
                else
                {
                    eTotalCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
                    e_TotalCostBase.SetActive(true);
                    e_TotalCostAnimBase.SetActive(false);
                }
            }
            else
            {
                eTotalCostNum.color = GameCommonManager.TRAINING_TEXT_COLOR_RED;
                e_TotalCostBase.SetActive(false);
                e_TotalCostAnimBase.SetActive(true);
            }

            eTotalRateNum.text = string.Format(teamRateText, expMagnification);
            eTotalRateAnimNum.text = string.Format(teamRateText, expMagnification);

            if(expMagnification > 1)
            {
                eTotalRateAnimNum.color = GameCommonManager.TRAINING_TEXT_COLOR_YELLOW;
                e_TotalRateBase.SetActive(false);
                e_TotalRateAnimBase.SetActive(true);
            }
            else
            {
                eTotalRateNum.color = GameCommonManager.TRAINING_TEXT_COLOR_WHITE;
                e_TotalRateBase.SetActive(true);
                e_TotalRateAnimBase.SetActive(false);
            }

            // Footballer exp is the tier minimum times the combined rate, e.g. 100 × 2 = 200. The
            // second total shows the ticket-boosted supporter value.
            eTotalFootballerExpNum.text = (dataArray[costDataIndex].all_footballer_exp_min * expMagnification).ToString();
            eTotalLvNum.text = expNum1.ToString();
            
            if(eOldLvText != null)
            {
                eOldLvText.gameObject.SetActive(false);
            }

            if(e_LevelUpArrow != null)
            {
                e_LevelUpArrow.SetActive(false);
            }

            if(eNewLvText != null)
            {
                eNewLvText.gameObject.SetActive(false);
            }

            if(eExpGuageBase != null)
            {
                eExpGuageBase.gameObject.SetActive(false);
            }

            // The start button is locked or unlocked only when eLimitText exists. The lock is
            // based on the raw club level against the selected tier's unlock level.
            if(eLimitText != null)
            {
                if (GameStateManager.mUserData.mValue.level < dataArray[costDataIndex].unlock_club_level)
                {
                    eLimitText.gameObject.SetActive(true);

                    string limitText = TextDataManager.Change("MSG_TEAMTRAINING_T_OPENLEVEL");
                    eLimitText.text = string.Format(limitText, dataArray[costDataIndex].unlock_club_level);

                    eStartBtn.interactable = false;
                    eStartDisable.SetActive(true);
                }
                else
                {
                    eLimitText.gameObject.SetActive(false);
                    eStartBtn.interactable = true;
                    eStartDisable.SetActive(false);
                }
            }

            //トグルボタンメッセージ更新
            if(eLabelToggle[id] != null)
            {
                // Refreshed before the toggle is disabled on the next line.
                eLabelToggle[id].UpdateView();
            }

            //トグルを戻す
            eToggle[id].enabled = false;
        }

        //保存しておく
        mSelectCostId = id;
    }

    /// <summary>
    /// Moves to SCENE and hides the team players once EntireTraining reports ApiOk, or back to WAIT
    /// on Error; any other state keeps waiting.
    /// </summary>
    private void apiWaitProc()
    {
        if( EntireTraining.GetInstance().mState == EntireTraining.State.ApiOk )
        {
            mState = STATE.SCENE;

            TeamManager.HidePlayers();
        }
        else if(EntireTraining.GetInstance().mState == EntireTraining.State.Error)
        {
            mState = STATE.WAIT;
        }
    }

    /// <summary>
    /// Each phase waits for EntireTraining's step to move off its own value: 0 for SCENE, 1 for
    /// CUTSCENE, 2 for ATARI_RESULT and 3 for RESULT.
    /// </summary>
    private void sceneProc()
    {
        if( EntireTraining.GetInstance().GetStep() != 0 )
        {
            mState = STATE.CUTSCENE;
        }
    }

	private void cutSceneProc()
	{
        if( EntireTraining.GetInstance().GetStep() != 1 )
        {
			// The branch is decided once, when the cut scene ends; ATARI_RESULT always leads on to
			// RESULT.
			if(EntireTraining.GetInstance().IsAtariResult())
			{
				mState = STATE.ATARI_RESULT;
			}
			else
			{
				mState = STATE.RESULT;
			}
        }
	}
	
	private void atariResultProc()
    {
        if ( EntireTraining.GetInstance().GetStep() != 2 )
        {
			mState = STATE.RESULT;
        }
    }
	
	/// <summary>
	/// When step 3 ends, the scene goes back to WAIT, restores the menu type and closes
	/// EntireTraining. If the tutorial ran, it clears the tutorial flag first so the closing
	/// dialogs open only once.
	/// </summary>
	private void resultProc()
    {
        if( EntireTraining.GetInstance().GetStep() != 3 )
        {
            mState = STATE.WAIT;

            MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

            EntireTraining.Close();


            if(m_tutorialEnable)
            {
                m_tutorialEnable = false;
                m_tutorialMessageStep = 0;

                openSecretaryEnd();
            }
        }
    }

    /// <summary>
    /// Polls the highlighted toggle each frame. When it is on, the scene's own BUTTON_3 toggle is
    /// forced on and passed through OnButtonClickCost so the panel updates as if it were tapped.
    /// The focus then moves to the start button and the scene returns to WAIT.
    /// </summary>
    private void tutorialConst20TapWaitProc()
    {
        if ( m_tutorialConst20Toggle != null && m_tutorialConst20Toggle.isOn )
        {
            // コストボタンをタップした瞬間に呼ばれる
            eToggle[((int)COST_TYPE.BUTTON_3)].isOn = true;
            OnButtonClickCost( (int)COST_TYPE.BUTTON_3 );

            TutorialManager.GetInstance().EndButton();
            // Clearing the reference keeps the poll from firing again if this state is entered
            // once more.
            m_tutorialConst20Toggle = null;

            // The start marker is active while SetButton runs and is hidden again right after it.
            if ( e_StartTapHere != null )
            {
                e_StartTapHere.SetActive( true );
            }
            TutorialManager.GetInstance().SetButton( eStartBtn.gameObject, true );
            if ( e_StartTapHere != null )
            {
                e_StartTapHere.SetActive( false );
            }

            mState = STATE.WAIT;
        }
    }
}
