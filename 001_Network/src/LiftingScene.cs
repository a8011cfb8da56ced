/*
 * Runs a tap-timing ball-lifting minigame scene. Each frame, Update advances a
 * LiftingMotionManager and then a five-state machine: Wait, Normal, Trick, Failed and Finish. A
 * tap through OnClickLiftingBtn during the cursor window records a grade. When the cursor ends,
 * procPlay reads that grade and either scores the lift and may level up, or plays a failure and
 * moves to Failed. Trick mode follows the gauge: mIsTrickMode is compared with its previous-frame
 * value, and each change drives TrickModeChange. OnEnable builds the stadium, avatar, animations
 * and shadows and then calls Reset. exit tears these down again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using PlayerAvatar;
using DataBase;

/// <summary>
/// カウント回しシーンクラス
/// </summary>
public class LiftingScene : SceneBaseInMenuCommon
{
	public int eStadiumId;
	public GameObject eModelRoot;
	public Texture eStadiumTexture;
	public Animator ePlayer;
	public Animator eBall;
	public Animator eTargetBall;
	public Animator eTargetBall2;
	public GameObject ePlayerEffect;
	public GameObject eBallEffect;
	public GameObject m_TrickLight;
	public string ePlayerAnimationName;
	public string eBallAnimationName;
	public Animator[] eLightAnim;
	public TrickModeCutIn eTrick;
	public LiftingGauge eGauge;
	public LiftingTarget eTarget;
	public LiftingTapEffect eTapEffect;
	public LiftingDebugParameter eDebug;
	/// <summary>
	/// Speed passed to the motion manager's StartMotion, PlayMotion and SetSpeed. Reset sets it to
	/// 0.8, and levelUp and procFailed replace it with the speed for the current level.
	/// </summary>
	[Range(0.01f, 20.0f)]
	public float mTimeScale;
	/// <summary>
	/// Seconds of unscaled time that DelaySoundSE waits after trick start before it plays its clap
	/// sound.
	/// </summary>
	[Range(0.0f, 10.0f)]
	public float eDelayClappingHandSE = 2.0f;

	public Image e_TrickBackground;
	public Text e_TrickDescription;
	/// <summary>
	/// Duration used for the slide-in, fade-in and fade-out tweens of the trick description.
	/// </summary>
	public float e_TrickDescriptionAnimationTime = 0.2f;
	/// <summary>
	/// Width added to the text's preferred width when sizing the description background.
	/// </summary>
	public float e_TrickDescriptionBackgroundMargin = 150.0f;

	/// <summary>
	/// Rolled by IsChanceBall in Reset and again when a failure ends. It selects the gold ball
	/// material and index 1 of mChanceBallRate.
	/// </summary>
	private bool m_isChanceBall;
	public Material eGoldBallMaterial;
	private Material m_baseMaterial;
	/// <summary>
	/// Product of the target_value of every trick-point-up campaign schedule found by
	/// CheckCampaign. It is applied to scoring only while trick mode is on.
	/// </summary>
	private float mTrickScoreRate = 1.0f;
	/// <summary>
	/// Holds the previous frame's mIsTrickMode, so the two flags together form the trick start and
	/// end edge triggers.
	/// </summary>
	private bool m_isPreTrickMode;
	public bool mIsTrickMode;
	private bool mTrickGaugeStartMax;

	/// <summary>
	/// ステート
	/// </summary>
	public enum State
	{
		Wait,	// 待機中.
		Normal,	// カウント回し中.
		Trick,	// トリック中.
		Failed,	// 落とした.
		Finish,	// 終了.
		Num
	}

    /// <summary>
    /// Builds and releases the displayed player avatar.
    /// </summary>
    public AdvertisePlayerSetting eSetting;

	// Variable Definitions

	static LiftingScene s_instance = null;
	LiftingMotionManager m_motionManager;
	/// <summary>
	/// Value that m_grade and m_currentGrade are reset to after each input window, in OnEnable and
	/// in Reset.
	/// </summary>
	A.ca.ce m_default_grade;
	/// <summary>
	/// Grade of the current input window. OnClickLiftingBtn writes it, and procPlay reads it when
	/// the cursor ends.
	/// </summary>
	A.ca.ce m_grade;
	/// <summary>
	/// Grade given to a tap that falls outside both timing windows.
	/// </summary>
	A.ca.ce m_currentGrade;
	/// <summary>
	/// While true, taps are ignored. It starts true so nothing counts before play begins, is
	/// cleared at game start and at each cursor start, and is set again by the first accepted tap
	/// or by a miss.
	/// </summary>
	bool m_isPushed = true;
	/// <summary>
	/// True only between the cursor start trigger and the cursor end trigger.
	/// </summary>
	bool m_isInputSpan;
	/// <summary>
	/// Set by addScore when the combo count maps to a different level. levelUp consumes it later in
	/// the same success branch.
	/// </summary>
	bool m_requestLevelUp;
	int m_currentLevel = 1;
	/// <summary>
	/// Mirrors the last argument passed to TrickModeChange, so procFinish closes the trick visuals
	/// only once.
	/// </summary>
	bool m_isTrickmodeBG;
	/// <summary>
	/// Scaled seconds spent in Failed before play returns to Wait.
	/// </summary>
	float m_faild_delay_time = 2.0f;
	float m_timer;
	MiniGame.MiniGameManager m_minigame_manager;
	State m_state;

	/// <summary>
	/// Constant keys that CheckCampaign resolves to integer campaign types on its first call.
	/// </summary>
	static readonly string[] m_individualCampaignList =
	{
		"CAMPAIGN_TYPE_INDIVIDUAL_FOOTBALLER_EXP_UP",
		"CAMPAIGN_TYPE_INDIVIDUAL_TRICK_MAX",
		"CAMPAIGN_TYPE_INDIVIDUAL_TRICK_POINT_UP",
		"CAMPAIGN_TYPE_INDIVIDUAL_MAX_COST",
		"CAMPAIGN_TYPE_INDIVIDUAL_GUILD_POINT_UP",
		"CAMPAIGN_TYPE_INDIVIDUAL_TRAINING_NO_POINT",
		"CAMPAIGN_TYPE_INDIVIDUAL_COST_UP",
		"CAMPAIGN_TYPE_INDIVIDUAL_TELOP",
	};

	// キャンペーンの適用(取得した所で即座に適用する)
	private int[] m_individual_campaign_type = null;

	/// <summary>
	/// Returns null when no scene instance is live, that is before init or after exit.
	/// </summary>
	public static MiniGame.MiniGameManager GetMinigameManager()
	{
		if(s_instance)
		{
			return s_instance.m_minigame_manager;
		}
		return null;
	}

	/// <summary>
	/// Recomputes the campaign effects from scratch on every Reset. The trick-max flag becomes true
	/// if any schedule entry matches that type. Each trick-point-up entry multiplies the rate, so
	/// two active entries with 1.5 and 2 give 3.0. The gauge is then initialised with the flag.
	/// </summary>
	void CheckCampaign()
	{
		mTrickScoreRate = 1.0f;
		mTrickGaugeStartMax = false;

		string[] checkListBuff = m_individualCampaignList;

		// 初回だけキャンペーンデータを全部収集する
		if(m_individual_campaign_type == null && checkListBuff != null)
		{
			int campaignListLength = checkListBuff.Length;

			m_individual_campaign_type = new int[campaignListLength];
			for(int i = 0; i < campaignListLength; i++)
			{
				m_individual_campaign_type[i] = GameConstantDataManager.Get(checkListBuff[i]).intValue;
			}
		}


		// キャンペーンで必要なデータを収集する.
		for(int i = 0; i < m_individual_campaign_type.Length; i++)
		{
			// キャンペーンのスケジュールを取得する
			CampaignSchedulesData[] schedDataArr = CampaignSchedulesDataManager.GetSchduleDataArray(m_individual_campaign_type[i]);

			// A null array means this campaign type has no schedule, so it contributes nothing.
			if(schedDataArr == null)
			{
				continue;
			}
			
			CampaignSchedulesData schedData = null;

			for(int j = 0; j < schedDataArr.Length; j++)
			{
				schedData = schedDataArr[j];

				if(schedData == null)
				{
					continue;
				}

				int campaignType = schedData.campaign_type;

				// トリックのゲージをMAXから開始する
				if(campaignType == GameConstantDataManager.Get("CAMPAIGN_TYPE_INDIVIDUAL_TRICK_MAX").intValue)
				{
					mTrickGaugeStartMax = true;
				}
				// トリック成功時に獲得できるポイントの加算
				else if(campaignType == GameConstantDataManager.Get("CAMPAIGN_TYPE_INDIVIDUAL_TRICK_POINT_UP").intValue)
				{
					mTrickScoreRate = mTrickScoreRate * schedData.target_value;
				}
			}
		}

		if(eGauge != null)
		{
			eGauge.Init(mTrickGaugeStartMax);
		}
	}

	/// <summary>
	/// Creates the minigame manager early, so the Reset callback exists before the scene is
	/// registered and deactivated.
	/// </summary>
	void Awake()
	{
		InitMiniGameManager();
		SceneChanger.Instance.SetSceneObject( SceneChanger.SceneName.LIFTING, this );
		ActivateScene( false, false );
	}

	/// <summary>
	/// Avatar generation stays disabled until exit turns it back on.
	/// </summary>
	protected override void init ()
	{
		base.init ();

        // アバターの個別生成をOFFにする(1frame中に大量のアバターを生成するためにカクツキが発生するので一時OFF)
        PlayerAvatar.AvatarGenerator.Instance.GenerateEnable = false;

		s_instance = this;
	}

    // キーから選手データ取得
    OwnedFootballerData GetOwnedFootBallerData(long _owned_id = -1)
    {
        if (_owned_id >= 0)
        {
            if (GameStateManager.mOwnedFootballerData.mValue.ContainsKey(_owned_id))
            {
                return GameStateManager.mOwnedFootballerData.mValue[_owned_id];
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the whole scene each time the object is enabled, ending in Reset and the Wait state
    /// with the normal BGM.
    /// </summary>
    void OnEnable()
	{
        bool first = true;

        InitMiniGameManager();
		if (m_minigame_manager != null)
		{
			m_minigame_manager.SetMenuType(MiniGame.MenuType.INDIVIDUAL_TRAINING, first);
		}

        // 試遊
        int id = 0;
        int foot = 0;
        UniformAvatarInfomation info = new UniformAvatarInfomation();
        if (first)
        {
            // 試遊選手セット
            OwnedFootballerData foxFootballerData = null;
            foxFootballerData = GetOwnedFootBallerData(GameStateManager.mIndividualTrainingPlayerId);
            if (foxFootballerData != null)
            {
                // 選手データ
                id = foxFootballerData.footballer_id;
                PcFootballerData pcFootballerData = PcFootballerDataManager.GetPcFootBaller(id);
                foot = pcFootballerData.preferred_foot;

                // ユニフォーム
                bool isKeeper = (pcFootballerData.position_id == Player.category.GK);
                if (isKeeper)
                {
                    info.CopyFrom(GameStateManager.mUserData.mValue.keeper_uniform);
                }
                else
                {
                    info.CopyFrom(GameStateManager.mUserData.mValue.field_uniform);
                }

                // ユニフォーム情報
                UniformItemSet uniformItemSet = isKeeper
                   ? GameStateManager.mUserData.mValue.keeper_uniform_items
                   : GameStateManager.mUserData.mValue.field_uniform_items;

                info.shirt_id = uniformItemSet.shirt_item_id;
                info.pants_id = uniformItemSet.pants_item_id;
                info.socks_id = uniformItemSet.socks_item_id;
                info.shoes_id = uniformItemSet.shoes_item_id;
                info.gloves_id = uniformItemSet.gloves_item_id;
            }
		}

		// eStadiumId is passed by ref, and fog and ambient light use whatever value it holds after
		// this call.
		StadiumManager.InstantiateStadium(ref eStadiumId);
		Renderer[] renders = StadiumManager.GetStadiumObj().GetComponentsInChildren<Renderer>();
		foreach(Renderer render in renders)
		{
			// Every renderer under the stadium gets the same texture. Reading Renderer.material
			// gives each renderer its own material instance first.
			render.material.mainTexture = eStadiumTexture;
		}
		FogManager.mInstance.SetFogFromStadiumID(eStadiumId);
		AmbientLightManager.mInstance.SetAmbientLightFromStadiumID(eStadiumId);

		// A fresh motion manager is made on every enable. The target receives the same instance so
		// its cursor follows these animations.
		m_motionManager = new LiftingMotionManager();
		m_motionManager.Init(foot, ePlayer, eBall);
		if(eTarget != null)
		{
			eTarget.Init(m_motionManager);
		}

		// Copies the avatar from the individual training scene if one exists. Otherwise it builds
		// one from the id and uniform gathered above.
		AvatarController avatar = IndividualTrainingScene.GetAvater();
		if(avatar != null)
		{
			eSetting.m_Player = AvatarController.CopyAvatar(avatar.gameObject);
            eSetting.InitPlayerSetting();
		}
		else
		{
            eSetting.SetPlayer(id, info, true);
		}

		LoadAnimAsset();

		if(ePlayerEffect != null)
		{
			ePlayerEffect.SetActive(false);
		}

		if(eBallEffect != null)
		{
			eBallEffect.SetActive(false);
		}

		// The ball's original material is captured only once, before changeBallMaterial can swap
		// in the gold one, and is restored from here afterwards.
		if(m_baseMaterial == null)
		{
			Renderer render = eBall.gameObject.GetComponent<Renderer>();
			m_baseMaterial = render.material;
		}

		m_grade = m_default_grade;
		m_currentGrade = m_default_grade;

		PlaneShadow.changeLight();
		PlaneShadow.setReceiver("Field 1");
		if(eBall != null)
		{
			PlaneShadow.setBallCaster(eBall.transform.name);
		}
		if(ePlayer != null)
		{
			PlaneShadow.setCaster(ePlayer.gameObject);
		}

		// Training game data is loaded only when none is present.
		if (IndividualTrainingGameDataManager.Count == 0L)
		{
			IndividualTrainingGameDataManager.Instance.Load(-1);
		}

		InitMasterData();

		if (m_minigame_manager != null)
		{
			// ボタンセット.
			m_minigame_manager.SetBtnListener(MiniGame.ButtonManager.Type.LIFT, OnClickLiftingBtn);
			m_minigame_manager.ChangeShowBtn(MiniGame.ButtonManager.Type.LIFT);

			// リセット処理をした後にゲーム開始.
			m_minigame_manager.Reset();
		}

		// リセット.(普通のリセット処理は行わない.)
		Reset();

        if (first)
        {
            TeamManager.HidePlayers();
        }

		// メニュー非表示
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.HIDE);
		m_state = State.Wait;

        // BGM
        Sound.Play(Sound.BGM.ID_013, true);
	}

	/// <summary>
	/// Loads two animator controllers from one local asset bundle. The player gets one, and the
	/// ball and both target balls share the other. Rebind follows each assignment so the animator
	/// picks up the new controller. A step is skipped when the path or name is empty, or when the
	/// bundle or asset fails to load.
	/// </summary>
	void LoadAnimAsset()
	{
        string assetBundlePath = LiftingDefineManager.ASSET_BUNDLE_PATH;
        string assetName = ePlayerAnimationName;

        if (string.IsNullOrEmpty(assetBundlePath) == false && string.IsNullOrEmpty(assetName) == false)
        {
            AssetBundle assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(assetBundlePath);
            if (assetBundle != null)
            {
                RuntimeAnimatorController anim = assetBundle.LoadAsset(assetName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
                if (anim != null && ePlayer != null)
                {
                    ePlayer.runtimeAnimatorController = anim;
                    ePlayer.Rebind();
                }
            }
        }

        assetName = eBallAnimationName;

        if (string.IsNullOrEmpty(assetBundlePath) == false && string.IsNullOrEmpty(assetName) == false)
        {
            AssetBundle assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(assetBundlePath);
            if (assetBundle != null)
            {
                RuntimeAnimatorController anim = assetBundle.LoadAsset(assetName, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
                if (anim != null)
                {
                    if (eBall != null)
                    {
                        eBall.runtimeAnimatorController = anim;
                        eBall.Rebind();
                    }

                    if (eTargetBall != null)
                    {
                        eTargetBall.runtimeAnimatorController = anim;
                        eTargetBall.Rebind();
                    }

                    if (eTargetBall2 != null)
                    {
                        eTargetBall2.runtimeAnimatorController = anim;
                        eTargetBall2.Rebind();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 自分のアクティブをコントロールする.
    /// </summary>
    public override void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
        if (!active)
        {
            bool first = true;

            if (m_TrickLight != null)
            {
                m_TrickLight.SetActive(false);
            }

            eSetting.ReleasePlayer();

            if (first)
        {
                TeamManager.ShowPlayers();
            }
            
            if (m_minigame_manager != null)
            {
                m_minigame_manager.BackBtnManDeleteRegObj(active);
            }
        }
    }

	/// <summary>
	/// Runs only while no manager is held. It reuses a child named MiniGameManager or instantiates
	/// the prefab from Resources under this object, then registers Reset as the manager's reset
	/// callback.
	/// </summary>
	void InitMiniGameManager()
	{
		if (m_minigame_manager == null)
		{
			Transform findObj = this.gameObject.transform.Find("MiniGameManager");
			if (findObj == null)
			{
				GameObject objMiniGameManager = (GameObject)Resources.Load("Scene/Minigame/MiniGameManager");
				objMiniGameManager = (GameObject)GameObject.Instantiate(objMiniGameManager);
				m_minigame_manager = objMiniGameManager.GetComponent<MiniGame.MiniGameManager>();
				m_minigame_manager.gameObject.transform.SetParent(this.gameObject.transform, false);
			}
			else
			{
				m_minigame_manager = findObj.gameObject.GetComponent<MiniGame.MiniGameManager>();
			}
			m_minigame_manager.SetResetCallback(Reset);
        }
	}

	void InitMasterData()
	{
		LiftingDefineManager manager = LiftingDefineManager.mInstance;
		//個別トレ
		manager.InitData();
	}

	/// <summary>
	/// Undoes the work of init and OnEnable: resets training data, destroys every PlaneShadow child
	/// and the stadium, restores default fog and light, and re-enables avatar generation.
	/// </summary>
	protected override void exit()
	{
        if (IndividualTrainingGameDataManager.IsExistInstance)
        {
            IndividualTrainingGameDataManager.Instance.Reset();
		}
		PlaneShadow.terminate();
		PlaneShadow[] paners = base.transform.GetComponentsInChildren<PlaneShadow>(true);
		if(paners != null)
		{
			for(int i = 0; i < paners.Length; i ++)
			{
				Destroy(paners[i].gameObject);
			}
		}

		StadiumManager.DestroyStadium();
		FogManager.mInstance.SetDefault();
		AmbientLightManager.mInstance.SetDefault();
        
        // アバターの個別生成をONにする
        PlayerAvatar.AvatarGenerator.Instance.GenerateEnable = true;

		s_instance = null;
		base.exit();
	}

	/// <summary>
	/// The motion manager is updated first, so the triggers checked below reflect this frame's
	/// animation. The previous trick flag is saved before the gauge is polled.
	/// </summary>
	void Update()
	{
		m_motionManager.Update();

		m_isPreTrickMode = mIsTrickMode;
		if(eGauge != null)
		{
			mIsTrickMode = eGauge.IsTrickMode();
		}

		switch(m_state)
		{
		case State.Wait:
			#region [処理待ち]
			// While IsCommonStart returns true the scene keeps waiting. When a debug component is
			// assigned, procDebug replaces the normal start.
			if (m_minigame_manager.IsCommonStart())
			{
			}
			else if(eDebug)
			{
				procDebug();
			}
			else
			{
				// Starts a round: the first motion, the timer and the combo begin, input is
				// allowed, and the state follows the current trick mode.
				m_motionManager.StartSetting();
				m_motionManager.RequestNextMotion(mIsTrickMode, Lifting.PlayerAnim.Invalid);
				m_motionManager.StartMotion(mTimeScale);
				m_minigame_manager.TimerStart();
				m_minigame_manager.InitCombo();
				m_isPushed = false;
				if(mIsTrickMode)
				{
					m_state = State.Trick;
				}
				else
				{
					m_state = State.Normal;
				}
			}
			#endregion
			break;
		case State.Normal:
			#region [通常中]
			procPlay(mIsTrickMode);

			// 切り替り確認
			if(IsTrickStartTrigger)
			{
				TrickModeChange(true);
				// procPlay may already have moved to Finish or Failed this frame. The state
				// changes only if it is still Normal, but the trick visuals switch regardless.
				if(m_state == State.Normal)
				{
					m_state = State.Trick;
				}
			}
			#endregion
			break;
		case State.Trick:
			#region [トリック中]
			procPlay(mIsTrickMode);

			// 切り替わり確認
			if(IsTrickEndTrigger)
			{
				TrickModeChange(false);
				if(m_state == State.Trick)
				{
					m_state = State.Normal;
				}
			}
			#endregion
			break;
		case State.Failed:
			#region [落とした直後]
			procFailed();
			#endregion
			break;
		case State.Finish:
			#region [通常終了直後]
			procFinish();
			#endregion
			break;
		}
	}

	/// <summary>
	/// True only on the frame the gauge turns trick mode on. For example, previous false and
	/// current true gives true, and on the next frame both are true, giving false.
	/// </summary>
	bool IsTrickStartTrigger
	{
		get
		{
			return (!m_isPreTrickMode && mIsTrickMode == true);
		}
	}

	bool IsTrickEndTrigger
	{
		get
		{
			return (m_isPreTrickMode && !mIsTrickMode);
		}
	}

	/// <summary>
	/// プレイ中処理
	/// </summary>
	/// <param name="_trick">トリックフラグ</param>
	void procPlay(bool _trick)
	{
		if(!_trick && m_minigame_manager.IsGameOver())
		{
			// 時間切れ.
			m_minigame_manager.FinishCut();

			//時間切れの時は、ガイジュモードのボタンを触れないように.
			eGauge.SetGaugeButtonEnable(false);

			m_state = State.Finish;
		}
		else
		{
			// 切り替りチェック
			if(m_motionManager.IsCrossFadeTrigger())
			{
				// 次の動きの開始
				m_motionManager.RequestNextMotion(_trick, Lifting.PlayerAnim.Invalid);
				bool isHit = m_motionManager.PlayMotion(mTimeScale);
				if(isHit)
				{
					float time = m_motionManager.GetCursolShowTime();
					if(eTarget)
					{
						eTarget.SetTarget(m_motionManager.CurrentAnim, m_motionManager.NextAnim, time);
					}
				}
			}

			if(m_motionManager.IsCursolEndTrigger())
			{
				// カーソルの終わり
				m_isInputSpan = false;
				if(eTarget != null)
				{
					eTarget.Disp(false);
				}

				m_minigame_manager.ResetGradePoint();
				m_minigame_manager.ResetGradeEffect();

				// 次の動作をセット
				bool hasNextAnim = m_motionManager.RequestNextMotion(_trick, Lifting.PlayerAnim.Invalid);

				// A MISS, or a NONE grade left when there was no accepted tap, ends the lift as a
				// failure.
				if(m_grade == A.ca.ce.MISS || m_grade == A.ca.ce.NONE)
				{
					#region [失敗表示]
					if(eBallEffect != null)
					{
						eBallEffect.SetActive(false);
					}

					m_isPushed = true;

					// 失敗表示
					m_motionManager.PlayFailedMotion(hasNextAnim);

					m_timer = 0f;
					m_state = State.Failed;

					m_minigame_manager.CalcIndividualTrainingMasterHash();
					m_minigame_manager.ResetCombo();

                    // [@] スコア計算式に掛ける補正値を取得
                    float chanceBallRate = LiftingDefineManager.mInstance.mChanceBallRate[m_isChanceBall? 1: 0];
                    float trickRate = mIsTrickMode? mTrickScoreRate: 1.0f;

					// 全グレードの計算が終わってから設定する
					int score = m_minigame_manager.CalcIndividualTrainingScore(0, 0, 0, A.ca.ce.MISS, m_isChanceBall, mIsTrickMode, eGauge.GetGaugeProgress(), (int)chanceBallRate, (int)trickRate);
					m_minigame_manager.AddScorePoint(score);
					#endregion
				}
				else
				{
					#region [成功表示]
					// addScore must run before levelUp, because it updates the combo and sets the
					// request flag that levelUp consumes.
					Sound.Play(Sound.SE.ID_016);
					// スコアを加点.
					addScore();

					// コンボ数からレベルチェック.
					levelUp();

					// 次に落とす前の動きで初期化.
					m_motionManager.SetSpeed(mTimeScale);
					m_motionManager.SetNextHitInfo(mTimeScale, hasNextAnim);
					float time = m_motionManager.GetCursolShowTime();
					if(eTarget != null)
					{
						eTarget.SetTarget(m_motionManager.CurrentAnim, m_motionManager.NextAnim, time);
					}
					if(eBallEffect != null)
					{
						// The ball effect stays visible only while in trick mode.
						eBallEffect.SetActive(_trick);
					}
					#endregion
				}

				// The effect shows the grade just judged. Both grades are then reset so the next
				// window starts clean.
				m_minigame_manager.StartGradeEffect(m_grade, true);
				// タイミングリセット.
				m_grade = m_default_grade;
				m_currentGrade = m_default_grade;
			}
			else if(m_motionManager.IsCursolStartTrigger())
			{
				// カーソルの開始
				m_isPushed = false;
				m_isInputSpan = true;
				if(eTarget != null)
				{
					eTarget.Disp(true);
				}
			}
		}
	}
	/// <summary>
	/// 失敗後処理
	/// </summary>
	void procFailed()
	{
		m_timer += Time.deltaTime;
		if(m_timer >= m_faild_delay_time)
		{
			// 失敗から遊べるまでの秒数で切り替え.
			m_state = State.Wait;

			int combo = 0;
			LiftingDefineManager manager = LiftingDefineManager.mInstance;
			m_currentLevel = manager.GetLevel(combo);
			mTimeScale = manager.GetSpeed(m_currentLevel);

            m_isChanceBall = manager.IsChanceBall();
            changeBallMaterial();
		}

		if(IsTrickStartTrigger)
		{
			TrickModeChange(true);
		}
		else if(IsTrickEndTrigger)
		{
			TrickModeChange(false);
		}
	}

	/// <summary>
	/// 処理終了
	/// </summary>
	void procFinish()
	{
		if(m_isTrickmodeBG)
		{
			TrickModeChange(false);
		}

		if(eTarget != null)
		{
			eTarget.Disp(false);
		}

        if (m_motionManager.CurrentAnim != Lifting.PlayerAnim.Joy && m_motionManager.IsCrossFadeTrigger())
        {
			m_motionManager.SetNextMotion(false, Lifting.PlayerAnim.Joy);
			m_motionManager.PlayMotion(mTimeScale);
		}
	}

	/// <summary>
	/// Uses the gold material only when this is a chance ball and one is assigned. Otherwise it
	/// restores the captured base material.
	/// </summary>
	void changeBallMaterial()
	{
        Renderer render = eBall.gameObject.GetComponent<Renderer>();

        if (render == null)
        {
            return;
        }

        if (m_isChanceBall && eGoldBallMaterial != null)
        {
            render.material = eGoldBallMaterial;
        }
        else
        {
			render.material = m_baseMaterial;
		}
	}

	/// <summary>
	/// Sets the TrickLight bool on each light animator. On start it shows the light, cut-in, player
	/// effect and description, queues the delayed clap, and plays the trick SE and BGM. On end it
	/// hides the effect and description and plays the normal BGM again. m_TrickLight is only
	/// switched off in SetActive.
	/// </summary>
	void TrickModeChange(bool _start)
	{
		if(eLightAnim != null)
		{
			for(int i = 0; i < eLightAnim.Length; i ++)
			{
				if(eLightAnim[i] != null)
				{
					eLightAnim[i].SetBool("TrickLight", _start);
				}
			}
		}

		if(_start)
		{
			if(m_TrickLight)
			{
				m_TrickLight.SetActive(true);
			}

			if(eTrick != null)
			{
				eTrick.StartCutIn();
			}

			if(ePlayerEffect != null)
			{
				ePlayerEffect.SetActive(true);
			}

			showTrickDescription();

			// トリック開始時の音
			StartCoroutine(DelaySoundSE());
			Sound.Play(Sound.SE.ID_030);
			Sound.Play(Sound.BGM.ID_014, true);
		}
		else
		{
			if(ePlayerEffect != null)
			{
				ePlayerEffect.SetActive(false);
			}

			hideTrickDescription();

			Sound.Play(Sound.BGM.ID_013, true);
		}

		m_isTrickmodeBG = _start;
	}

	/// <summary>
	/// Makes both graphics transparent and sets the text. It sizes the background to the text's
	/// preferred width plus the margin and shifts it left by that width, then tweens it back to its
	/// resting position while fading in through changeAlpha. For example, width 400 plus margin 150
	/// gives 550, starting 550 units left. Both tweens ignore the time scale.
	/// </summary>
	void showTrickDescription()
	{
		e_TrickBackground.gameObject.SetActive(true);

		Color color = e_TrickBackground.color;
		color.a = 0.0f;
		e_TrickBackground.color = color;

		color = e_TrickDescription.color;
		color.a = 0.0f;
		e_TrickDescription.color = color;

		e_TrickDescription.text = TextDataManager.Get("MSG_PERSONALTRAINING_T_DESCRIPTION").text;

		RectTransform backgroundRectTransform = e_TrickBackground.rectTransform;
		Vector2 backgroundPosition = backgroundRectTransform.anchoredPosition;
		Vector3 backgroundImagePosition = backgroundRectTransform.position;
		Vector2 size = backgroundRectTransform.sizeDelta;
		size.x = e_TrickDescription.preferredWidth + e_TrickDescriptionBackgroundMargin;
		backgroundRectTransform.sizeDelta = size;
		e_TrickBackground.rectTransform.anchoredPosition = new Vector2(backgroundPosition.x - size.x, backgroundPosition.y);

		iTween.MoveTo(e_TrickBackground.gameObject, iTween.Hash("time", e_TrickDescriptionAnimationTime, "position", backgroundImagePosition, "ignoretimescale", true));

		iTween.ValueTo(gameObject, iTween.Hash("time", e_TrickDescriptionAnimationTime, "from", 0.0f, "to", 1.0f, "onupdate", "changeAlpha", "ignoretimescale", true));
	}

	/// <summary>
	/// Fades the description out through changeAlpha. The completion callback then deactivates the
	/// background.
	/// </summary>
	void hideTrickDescription()
	{
		iTween.ValueTo(gameObject, iTween.Hash("time", e_TrickDescriptionAnimationTime, "from", 1.0f, "to", 0.0f, "onupdate", "changeAlpha", "oncomplete", "onComepleteHideTrickDescription", "oncompletetarget", gameObject));
	}

	void onComepleteHideTrickDescription()
	{
		e_TrickBackground.gameObject.SetActive(false);
	}

	/// <summary>
	/// iTween callback that applies the same alpha to the background and to the text.
	/// </summary>
	void changeAlpha(float alpha)
	{
		Color color = e_TrickBackground.color;
		color.a = alpha;
		e_TrickBackground.color = color;

		color = e_TrickDescription.color;
		color.a = alpha;
		e_TrickDescription.color = color;
	}

    /// <summary>
    /// Measures with unscaled time so a changed time scale does not stretch the delay. It checks
    /// once per frame.
    /// </summary>
    IEnumerator DelaySoundSE()
    {
		float now = Time.unscaledTime;
		float pass = 0f;
		while(pass < eDelayClappingHandSE)
		{
			pass = Time.unscaledTime - now;
			yield return false;
		}
		Sound.Play(Sound.SE.ID_025);
		yield break;
    }

	/// <summary>
	/// Fades out over 0.25 seconds, calls Reset while the screen is hidden, then fades back in.
	/// </summary>
	IEnumerator GameReset()
	{
		Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
		while(Fader.Instance.IsFade())
			yield return null;

		Reset();

		Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);
		while(Fader.Instance.IsFade())
			yield return null;
	}

	/// <summary>
	/// リセット
	/// </summary>
	void Reset()
	{
		m_state = State.Wait;
		m_grade = m_default_grade;

		m_minigame_manager.ResetGradeEffect();

		if(m_motionManager != null)
		{
			m_motionManager.StartSetting();
		}

		if(eBallEffect != null)
		{
			eBallEffect.SetActive(false);
		}

		if(ePlayerEffect != null)
		{
			ePlayerEffect.SetActive(false);
		}

		CheckCampaign();
		m_minigame_manager.InitCombo();

		LiftingDefineManager manager = LiftingDefineManager.mInstance;
		m_isChanceBall = manager.IsChanceBall();
		changeBallMaterial();

		mTimeScale = 0.8f;
	}

	/// <summary>
	/// 必要コンボ数からレベルを更新します
	/// </summary>
	void levelUp()
	{
		if(m_requestLevelUp)
		{
			m_requestLevelUp = false;
			int combo = m_minigame_manager.GetComboCount();
			LiftingDefineManager manager = LiftingDefineManager.mInstance;
			m_currentLevel = manager.GetLevel(combo);
			mTimeScale = manager.GetSpeed(m_currentLevel);
		}
	}

	/// <summary>
	/// スコアを加算
	/// </summary>
	void addScore()
	{
		if(m_minigame_manager != null)
		{
			int score = 0;
			int comboCount = m_minigame_manager.GetComboCount();
			int comboScore = 0;
			int gradeInt = (int)m_grade;
			LiftingDefineManager manager = LiftingDefineManager.mInstance;

			//マスターのDirty更新.
			m_minigame_manager.CalcIndividualTrainingMasterHash();

			if(m_grade == A.ca.ce.GOOD)
			{
				score = manager.GetScore(m_grade, mIsTrickMode);
				if(eGauge != null)
				{
					// The grade's integer value indexes the gauge-increment table.
					eGauge.AddGaugePoint(manager.mGuageAdd[gradeInt]);
				}
				m_minigame_manager.AddComboCount(0);
			}
			else if(m_grade == A.ca.ce.GREAT)
			{
				score = manager.GetScore(m_grade, mIsTrickMode);
				m_minigame_manager.AddComboCount(1);
				comboCount = m_minigame_manager.GetComboCount();
				comboScore = LiftingDefineManager.mInstance.GetComboScore(comboCount, mIsTrickMode);
				if(eGauge != null)
				{
					eGauge.AddGaugePoint(manager.mGuageAdd[gradeInt]);
				}
			}

            float chanceBallRate = LiftingDefineManager.mInstance.mChanceBallRate[m_isChanceBall? 1: 0];
            float trickRate = mIsTrickMode? mTrickScoreRate: 1.0f;

			// [@] 最後に選手パラメーターを乗算する
			score = m_minigame_manager.CalcIndividualTrainingScore(score, comboScore, comboCount, m_grade, m_isChanceBall, mIsTrickMode, eGauge.GetGaugeProgress(), (int)chanceBallRate, (int)trickRate);
			m_minigame_manager.StartGradePoint(score);
			m_minigame_manager.AddScorePoint(score);

			int checkLevel = manager.GetLevel(comboCount);
			if(m_currentLevel != checkLevel)
			{
				// スコア加算後(return後)にレベルアップするフラグを立てる.
				m_requestLevelUp = true;
			}
		}
	}

	/// <summary>
	/// At each crossfade, plays either the failure motion or the next debug motion at the debug
	/// speed. mCheckNext follows the debug setting.
	/// </summary>
	void procDebug()
	{
		if(m_motionManager.IsCrossFadeTrigger() && eDebug)
		{
			if(eDebug.mNextAnim == Lifting.PlayerAnim.Failed)
			{
				m_motionManager.PlayFailedMotion(false);
				m_motionManager.mCheckNext = false;
			}
			else
			{
				// 次の動きをセットする
				bool check = eDebug.SetNextMotionDebug();
				Lifting.PlayerAnim anim = check ? eDebug.mNextAnim : eDebug.mAnim;
				m_motionManager.SetNextMotion(false, anim);
				m_motionManager.mCheckNext = check;

				// 速さを指定する
				mTimeScale = eDebug.eTimeScale;

				// 次の動きを開始する
				m_motionManager.PlayMotion(mTimeScale);
			}
		}
	}

	#region ====== IME_UPDATE ============

	/// <summary>
	/// Accepts one tap per input window, and only while the motion manager allows a next motion.
	/// The marvelous window gives GREAT. The good window gives GOOD, or GREAT in trick mode. Any
	/// other tap gives m_currentGrade.
	/// </summary>
	public void OnClickLiftingBtn()
	{
		if(m_motionManager.mCheckNext && m_isInputSpan && !m_isPushed)
		{
			// 押したフラグを立てる
			if(eTapEffect != null)
			{
				eTapEffect.StartTapEffect();
			}

			m_isPushed = true;

			// 次の動きが出来ているなら判定を行う
			if(m_motionManager.IsMoverousTiming())
			{
				m_grade = A.ca.ce.GREAT;
			}
			else if(m_motionManager.IsGoodTiming())
			{
				m_grade = mIsTrickMode ? A.ca.ce.GREAT : A.ca.ce.GOOD;
			}
			else
			{
				m_grade = m_currentGrade;
			}
		}
	}

	/// <summary>
	/// Starts a debug motion pair. The second SetNextMotion repeats mAnim when no next animation is
	/// set.
	/// </summary>
	public void OnClickDebugStart()
	{
		if(eDebug)
		{
			eDebug.InitMotion();
			bool check = eDebug.mNextAnim != Lifting.PlayerAnim.Invalid;
			m_motionManager.mCheckNext = check && true;
			mTimeScale = eDebug.eTimeScale;
			m_motionManager.SetNextMotion(false, eDebug.mAnim);
			m_motionManager.SetNextMotion(false, check? eDebug.mNextAnim: eDebug.mAnim);
			m_motionManager.StartMotion(mTimeScale);
		}
	}

	#endregion
}
