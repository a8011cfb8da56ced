/*
 * Runs the full-training flow as a persistent singleton. SendApi checks the point cost against the
 * user's training points and sends the training request; when points run short, it offers a
 * training item and resends. CallbackMessage turns the server's slot result into a ResultPattern,
 * dropping it to HAZURE when no owned player fits or no experience was gained, then stores the new
 * data, builds the scene list through SetPattern and compares old and new player experience.
 * SetPattern starts the sceneLoad coroutine, while Update polls mState to finish master setup or
 * init before StartScene and GetNextSceneID walk the Start, Cutin, AtariResult and Result steps.
 * Master-version mismatches go through CallbackMessageMasterCheck and then MasterSetupUpdateProc.
 */
using UnityEngine;
/**
 * 総合トレーニングの管理
 */
using System.Collections;
using System.Collections.Generic;
using Network;

#pragma warning disable 162
#pragma warning disable 219

/// <summary>
/// Kept alive across scene loads and reached through Instance or GetInstance; the per-run results
/// live in public fields set by CallbackMessage and slotResultExpCheck.
/// </summary>
public class EntireTraining : MonoBehaviour 
{
	public ResultPattern resultPattern;				// 結果演出の種類
	/// <summary>
	/// Holds a footballer_id, not an owned-player id, chosen in CallbackMessage; SetPattern and
	/// InitProc read it, so it must be set before SetPattern runs.
	/// </summary>
	public int mSlotUserFootballerId;
	/// <summary>
	/// Cost row index given to SendApi, kept so LowCostDialog can resend the same request.
	/// </summary>
	public int mSelectCost;
	public GameObject[] sceneObject = new GameObject[(int)Step.MAX];	// シーンの生成リスト
	/// <summary>
	/// Scene ids indexed by Step, where -1 means the step has no scene; the array starts as all
	/// zeros until SetPattern fills it for a run.
	/// </summary>
	private int[] sceneList = new int[(int)Step.MAX];
	/// <summary>
	/// Last stadium type seen by SetStadium.
	/// </summary>
	private int mStadiumId = 0;
	public string mFootballerName = string.Empty;
	public string mPlayingYear = string.Empty;

	// 状態
	public State mState;

	// カットインの演出
	public CutinPattern cutinPattern;

	// スカウトディレクター
	public ScoutDirectorController mDirector;

	// 現在のステップ
	public Step step;

	/// <summary>
	/// False from SetPattern until sceneLoad has loaded every listed scene; StartScene waits on it.
	/// </summary>
	private bool m_sceneLoadFlg;

	// 経験値アップ数（指定ポジション）
	public long mUpExp;

	// 経験値アップ数（それ以外)
	public long mOtherExp;

	// 旧UserData
	public UserData mOldUserData;

	// 新UserData
	public UserData mNewUserData;

	// OwnedFootballerData
	public Dictionary<long, OwnedFootballerData> mUser_footballers;

	// GetItem
	public List<GetItem> mGet_item;

	// ドロップアイテム
	public GetItem mResultDropItems;

	// マスターチェック処理：プレイヤーマスターバージョンが一致していなかったか
	private bool m_isMasterNotMatch;

	// コールバック.
	public delegate void Callback();
	/// <summary>
	/// Completion callback from SendApi; the paths that fire it or give up on it set it to null
	/// afterwards.
	/// </summary>
	private Callback mCallback;

	// シーン遷移用コールバック.
	private StartSceneCallback m_startSceneCallback;
	/// <summary>
	/// Receives true after sceneLoad finishes and false when the training request fails; the stored
	/// callback is cleared after either call.
	/// </summary>
	public delegate void StartSceneCallback(bool flg);

	/// <summary>
	/// Only InitWait and MasterSetup make Update do work each frame; the other values mark idle,
	/// pending-request, finished and error points.
	/// </summary>
	public enum State
	{
		Wait,			// 待機中
		ApiWait,		// 結果待ち
		ApiOk,
		InitWait,		// 初期化待ち
		MasterSetup,	// マスターセットアップ
		Error,
	}

	// ステップ
	public enum Step
	{
		Start,		// スタート
		Cutin,		// カットイン
		AtariResult,	// 当たり時リザルト
		Result,		// リザルト
		/// <summary>
		/// Count of real steps; sizes sceneList and sceneObject and marks the end of the walk in
		/// GetNextSceneID.
		/// </summary>
		MAX,
	}
	
	// 結果演出の種類
	public enum ResultPattern
	{
		/// <summary>
		/// Values arrive from the server as SlotResult and are used as ints in SetPattern and the
		/// check helpers; FW through GK (1 to 4) are also matched against Player.category offsets
		/// in CallbackMessage.
		/// </summary>
		HAZURE = 0,
		FW,
		MF,
		DF,
		GK,
		COACH,
		MEDAL,
		FOOTBALLER_EXPERIENCE,
		FOOTBALLER_GET,
		GACHA,
		MAX,
	}

	/// <summary>
	/// Each value indexes mCampaignTypeTbl; values below API are the ones SendApi reports to the
	/// server.
	/// </summary>
	public enum CAMPAIGN
	{
		PROBABILITY_FW,
		PROBABILITY_MF,
		PROBABILITY_DF,
		PROBABILITY_GK,
		PROBABILITY_PLAYER,
		PROBABILITY_COACH,
		PROBABILITY_MEDAL,
		PROBABILITY_GET_PLAYER,
		PROBABILITY_ITEM,
		COST_HALF,
		CLUB_UNDER_10_COST_0,
		CLUB_UNDER_10_PROBABILITY_ALL,
		POINT_UP,
		UNION_POINT_UP,
		API,
		/// <summary>
		/// TACTICAL_TELOP shares API's value (14), so NUM is 15, matching the fifteen names in
		/// mCampaignTypeTbl, and the telop entry falls outside the SendApi loop.
		/// </summary>
		TACTICAL_TELOP = API,
		NUM,
	}

	// カットインの演出
	public enum CutinPattern
	{
		/// <summary>
		/// SetPattern picks only L_C_R for a zero pattern, and any of these five for other
		/// patterns.
		/// </summary>
		L_C_R= 0,		// 左→中→右
		L_R_C,			// 左→右→中
		R_C_L,			// 右→中→左
		L_C_R_R,		// 左→中→右→リピート
		L_R_C_C,		// 左→右→中→リピート
		MAX,
	}

	public static readonly string ASSET_BUNDLE_PATH = "animator_entiretraining";

	/// <summary>
	/// Assigned only in Awake; Instance and GetInstance create the prefab while it is still null.
	/// </summary>
	private static EntireTraining s_instance = null;

	private static readonly string PREFAB_NAME = "Scene/EntireTraining/EntireTrainingManager";

	//テクスチャ格納パス
	public static readonly string RESOURCES_PATH = "Scene/EntireTrainingscene/Sprite/";

	/// <summary>
	/// Constant names that GetCampaignFlg looks up in GameConstantDataManager to get each
	/// campaign's schedule id; the order must follow CAMPAIGN.
	/// </summary>
	public static readonly string[] mCampaignTypeTbl = new string[(int)CAMPAIGN.NUM]
	{
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_FW",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_MF",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_DF",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_GK",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_SP",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_COACH",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_MEDAL",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_FOOTBALLER",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_ITEM",
		"CAMPAIGN_TYPE_TACTICAL_TRAINING_POINT_HALF",
		"CAMPAIGN_TYPE_TACTICAL_TRAINING_NO_POINT",
		"CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_ALL",
		"CAMPAIGN_TYPE_TACTICAL_FOOTBALLER_EXP_UP",
		"CAMPAIGN_TYPE_TACTICAL_GUILD_POINT_UP",
		"CAMPAIGN_TYPE_TACTICAL_TELOP",
	};

	public static readonly string mImageAssetBundleFileName = "language_entiretraining";

	/// <summary>
	/// Ten names, the same count as the ResultPattern values before MAX.
	/// </summary>
	public static readonly List<string> mTelopTextureNameList = new List<string>()
	{
		"TelopChance",
		"TelopExp",
		"TelopExp",
		"TelopExp",
		"TelopExp",
		"TelopCoach",
		"TelopItem",
		"TelopExp",
		"TelopPlayer",
		"TelopItem",
	};	

	/** インスタンスの取得 */
	public static EntireTraining Instance 
	{
		get 
		{
			if( s_instance == null ) 
			{
				GetInstance();
			}

			return s_instance;
		}
	}

	/** インスタンスの取得 */
	public static EntireTraining GetInstance()
	{
		// Instantiate runs Awake on the new active object before it returns, and Awake sets
		// s_instance, which is why the field is read right after.
		if( s_instance == null )
		{
			// EntireTrainingのプレハブ取得
			Object prefab = Resources.Load( PREFAB_NAME );

			// プレハブの生成
			Object.Instantiate( prefab );
		}

		return s_instance;
	}


	/** 初期化 */
	public void Awake()
    {
        //ヒエラルキー上に同じのがあるかどうか調べる
        if (s_instance != null)
        {
            // A second copy destroys itself so only the first stays registered; the return keeps
            // it from overwriting s_instance.
            Destroy(this.gameObject);
            return;
        }
		// Keeps the manager alive while the flow switches scenes through SceneChanger.
		DontDestroyOnLoad(this.gameObject);

		//静的インスタンスにthisを代入！
		s_instance = this;

		CommonObject.Instance.Attach( this.gameObject );

		step = Step.Start;
    }

    /** 更新関数  */
    void Update() 
	{
		// 初期化チェック
		switch( mState )
		{
		// Polled every frame until InitProc moves the state to ApiOk.
		case State.InitWait:		// 初期化待ち
			InitProc();
			break;

		// Polled until master setup succeeds; MasterSetupUpdateProc then picks the next state.
		case State.MasterSetup:	// マスターセットアップ
			MasterSetupUpdateProc();
			break;
		}
	}

	/** ステップの取得 */
	public int GetStep()
	{
		return (int)step;
	}

	/** リザルトまでスキップしてシーンIDを取得 */
	public int GetAllSkipSceneID()
	{
		// Jumps straight to the Result step and advances past it, so step becomes MAX and a
		// following GetNextSceneID returns -1.
		int scene_id = -1;

		step = Step.Result;
		scene_id = sceneList[(int)step];
		step++;
		
		return scene_id;
	}

	/** 生成シーンの消去 */
	public void DeleteScene()
	{
		// Unloads each step's scene that is not -1, drops the director reference and hides the
		// stadium; Close calls this.
		for( int i = 0; i < (int)Step.MAX; i++ )
		{
			if( sceneList[i] != -1 )
			{
				SceneChanger.Instance.DeleteScene( (SceneChanger.SceneName)sceneList[i] );
			}
		}

		mDirector = null;

		StadiumManager.SetActive( false );
	}
	/** 前に呼ばれたシーンの消去(ポップアップメッセージ出力からの、リトライ時用)*/
	public void ReTryDeleteScene()
	{
		for( int i = 0; i < (int)Step.MAX; i++ )
		{
			// Keeps the start scene and the common result scene loaded and unloads the rest, such
			// as the cutin scene and any bonus scene.
			if( sceneList[i] != -1 && sceneList[i] != (int)SceneChanger.SceneName.ENTIRE_TRAINING_START && sceneList[i] != (int)SceneChanger.SceneName.RESULT_COMMON)
			{
				SceneChanger.Instance.DeleteScene( (SceneChanger.SceneName)sceneList[i] );
			}
		}

		mDirector = null;
	}

	/** 次のシーンのシーンID取得 */
	public int GetNextSceneID()
	{
		int scene_id = -1;

		// Returns the current step's scene and then advances. From Start it returns the start
		// scene, then always skips Cutin, and also skips AtariResult when that slot is -1; so for
		// HAZURE the next call returns RESULT_COMMON. Once step reaches MAX, every call returns
		// -1.
		if( (int)step < (int)Step.MAX )
		{
			scene_id = sceneList[(int)step];

			step = step + 1;

			// カットインスキップ
			if( step == Step.Cutin )
			{
				step = step + 1;
			}

			// 当たりシーンじゃない場合スキップ
			if( step == Step.AtariResult && sceneList[(int)step] == -1 )
			{
				step = step + 1;
			}
		}

		return scene_id;
	}

	/** 当たり演出か */
	public bool IsAtariResult()
	{
		if (sceneList[(int)Step.AtariResult] != -1)
		{
			return true;
		}
		return false;
	}

	/** 結果の設定 */
	public void SetPattern( int pattern )
	{
		// Resetting step and the load flag first lets a new run begin at Start and makes
		// StartScene wait for this run's loads.
		step = Step.Start;
        m_sceneLoadFlg = false;

		// ランダム、または無し(確変演出あり）
		if( pattern == 0)
		{
			resultPattern = ResultPattern.HAZURE;
			// Random.Range with int arguments excludes the max, so the range (0, 1) here always
			// yields L_C_R, while the range below yields 0 to 4.
			cutinPattern = (CutinPattern)Random.Range( (int)CutinPattern.L_C_R, (int)CutinPattern.L_R_C);
		}
		// 確変演出
		else
		{
			resultPattern = (ResultPattern)pattern;
			cutinPattern = (CutinPattern)Random.Range( (int)CutinPattern.L_C_R, (int)CutinPattern.MAX);
		}

		// ディレクターの初期化
		mDirector = null;

		// シーン設定
		// "EntireTraining_BeforeChanceJudge"
		sceneList[(int)Step.Start] = (int)SceneChanger.SceneName.ENTIRE_TRAINING_START;			

		// "EntireTraining_ChanceJudge"
		sceneList[(int)Step.Cutin] = (int)SceneChanger.SceneName.CUTIN;			

		// Chooses the AtariResult scene: a bonus scene per position, the cutin scene for
		// FOOTBALLER_GET, and -1 for HAZURE, COACH, MEDAL and GACHA.
		switch ( pattern )
		{
			// ハズレ
		case 0:
			sceneList[(int)Step.AtariResult] = -1;
			break;

			// FW
		case (int)ResultPattern.FW:
			sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_SHOOT;
			break;

			// MF
		case (int)ResultPattern.MF:
			sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_DRIBBLE;
			break;

			// DF
		case (int)ResultPattern.DF:
			sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_SLIDING;
			break;

			// GK
		case (int)ResultPattern.GK:
			sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_SHOTSAVED;
			break;

		// Uses the master-data position of mSlotUserFootballerId to pick the same bonus scene the
		// FW to GK cases use.
		case (int)ResultPattern.FOOTBALLER_EXPERIENCE:
			//ここに来た時点で成長枠の選手は確定している為、ポジションチェックは行わない様に変更
			//※経験値が上がったか否かはリザルト呼出箇所で判定している※ 
			// IDから、選手の所属ポジションを求めて、そこから演出シーンを呼ぶ	
			PcFootballerData pc_data = PcFootballerDataManager.Get(mSlotUserFootballerId);
			if(pc_data != null)
			{
			    switch (pc_data.position_id)
			    {
				    case Player.category.FW:
					    sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_SHOOT;
					    break;
				    case Player.category.MF:
					    sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_DRIBBLE;
					    break;
				    case Player.category.DF:
					    sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_SLIDING;
					    break;
				    case Player.category.GK:
					    sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.BONUS_SHOTSAVED;
					    break;
			    }
			}
			break;

			// 獲得演出
		case (int)ResultPattern.FOOTBALLER_GET:
			sceneList[(int)Step.AtariResult] = (int)SceneChanger.SceneName.CUTIN;
			break;

			// コーチ
		case (int)ResultPattern.COACH:
			sceneList[(int)Step.AtariResult] = -1;
			break;

			// メダル
		case (int)ResultPattern.MEDAL:
			sceneList[(int)Step.AtariResult] = -1;
			break;

			// アイテム
		case (int)ResultPattern.GACHA:
			sceneList[(int)Step.AtariResult] = -1;
			break;

		}

		// "EntireTraining_ChanceResult"
		sceneList[(int)Step.Result] = (int)SceneChanger.SceneName.RESULT_COMMON;			

		// Starts loading at once by coroutine name, so the coroutine runs on this component.
		StartCoroutine( "sceneLoad" );
	}

	public IEnumerator sceneLoad()
	{
		while( true )
		{
			// Waits for any running fade to finish before loading anything.
			if( !Fader.Instance.IsFade() )
			{
				break;
			}
			yield return false;
		}

	    // Loads scenes one at a time from the last step back to the first, skipping -1 slots. Each
	    // inner loop requests a load only when the scene is neither loading nor loaded, and exits
	    // once IsLoaded is true.
	    for( int i = (int)Step.MAX - 1; i >= 0; i-- )
	    {
	        if( sceneList[i] == -1 )
	        {
	            continue;
			}
			
			while( true )
			{
				if( !SceneChanger.Instance.IsLoading( (SceneChanger.SceneName)sceneList[i] ) && !SceneChanger.Instance.IsLoaded( (SceneChanger.SceneName)sceneList[i] ) )
				{
					// シーンの読み込み
					SceneChanger.Instance.SceneLoad( (SceneChanger.SceneName)sceneList[i] );
				}
				else
				{
					if( SceneChanger.Instance.IsLoaded( (SceneChanger.SceneName)sceneList[i] ) )
					{
						break;
					}
				}
				yield return false;
			}
		}

		// Stores the previous-value user data next to the mNewUserData set by CallbackMessage.
		GetInstance().mOldUserData = GameStateManager.mUserData.mPrevValue;

		if( m_startSceneCallback != null )
		{
			m_startSceneCallback(true);
			m_startSceneCallback = null;
		}

        // Lets StartScene proceed.
        m_sceneLoadFlg = true;

		yield return true;
	}

	/** スタジアムの生成 */
	public void SetStadium( )
	{
		// The stadium type comes from the club-level table row for the user's current level.
		ClubLevelData club_level_data = ClubLevelDataManager.Get( GameStateManager.mUserData.mValue.level );
		int stadium_id = club_level_data.stadium_type;

		if( mStadiumId != stadium_id )
		{
			mStadiumId = stadium_id;
		}

		StadiumManager.InstantiateStadium( ref stadium_id );
	}

	/** 必要ポイントの取得 */
	public int GetCostNum( int costId )
	{
		EntireTraningsData[] costTbl = EntireTraningsDataManager.MakeList();

		// An out-of-range costId costs 0 instead of throwing; missing user data also gives 0
		// below.
		if (costTbl.Length <= costId)
		{
			return 0;
		}

		int cost = costTbl[costId].training_point_cost;
		int level = 0;

		// UserData取得
		var paramUserData = GameStateManager.mUserData;
        if(paramUserData == null) return 0;

		var userData = paramUserData.mValue;
        if(userData == null) return 0;

		level = userData.level;

		// 総合トレーニング半額キャンペーンチェック
		CampaignSchedulesData data;
		if( GetCampaignFlg( CAMPAIGN.COST_HALF, out data ) )
		{
			// Halving rounds up: a cost of 5 becomes 5/2 + 5%2 = 2 + 1 = 3, and a cost of 4
			// becomes 2.
			cost = (cost / 2) + (cost % 2);		// 切り上げ
		}

		// クラブレベル１０以下0円キャンペーンチェック
		if( level <= GameConstantDataManager.Get("ROOKIE_LIMIT_CLUB_LEVEL").intValue && GetCampaignFlg( CAMPAIGN.CLUB_UNDER_10_COST_0, out data ) )
		{
			// The zero-cost campaign applies after halving, so it wins when both campaigns are
			// active and the club level is at or below ROOKIE_LIMIT_CLUB_LEVEL.
			cost = 0;
		}

		return cost;
	}

	/** API送信 */
	public bool SendApi( int costId, Callback callback = null, StartSceneCallback start_scene_callback = null )
	{
		// Returns true only when the request was sent. False means user data was missing or points
		// were short; in the short case the item prompt may resend later.
		bool result = false;

		// Stored first so LowCostDialog can resend with the same cost and callbacks.
		GetInstance().mSelectCost = costId;
		mCallback = callback;
		m_startSceneCallback = start_scene_callback;

		// 総合トレーニングポイント取得

		int tp = 0;

		// UserData取得
		var paramUserData = GameStateManager.mUserData;
        if(paramUserData == null) return false;

		var userData = paramUserData.mValue;
        if(userData == null) return false;

		tp	= userData.training_point;

		// 総合トレーニングテーブル取得
		EntireTraningsData[] costTbl = EntireTraningsDataManager.MakeList();

		// ポイントチェック
		int cost = GetCostNum( costId );
		// Compares the adjusted cost from GetCostNum, not the table's raw cost, against the user's
		// training points.
		if( cost <= tp )
		{
			result = true;
			// Set before sending; CallbackMessage later moves it to MasterSetup, InitWait or
			// Error.
			mState = State.ApiWait;
			// API送信
			List<MasterVersion> masterVersionList = new List<MasterVersion>()
			{EntireTraningsDataManager.GetMasterVersionData(),CampaignSchedulesDataManager.GetMasterVersionData(),ExperienceTicketsDataManager.GetMasterVersionData()};

			List<int> campaignIdList = new List<int>();

			// Collects the schedule id of every active campaign from PROBABILITY_FW to
			// UNION_POINT_UP; an empty list is sent as null.
			for( int i = 0; i < (int)CAMPAIGN.API; i ++ )
			{
				CampaignSchedulesData data;

				if( GetInstance().GetCampaignFlg( (CAMPAIGN)i, out data ) )
				{
					campaignIdList.Add( data.id );
				}
			}

			if( campaignIdList.Count == 0 )
			{
				campaignIdList = null;
			}

			// Each boost item id is sent as 0 when IsWithinTheTime says its stored end time has
			// passed.
			int club_exp_up_item_id = GameStateManager.mUserData.mValue.club_exp_item_id;

			// クラブ経験値アップアイテム効果時間外
			if (!GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.club_exp_up_time))
			{
				club_exp_up_item_id = 0;
			}

			int footballer_exp_up_item_id = GameStateManager.mUserData.mValue.footballer_exp_item_id;

			// 選手経験値アップアイテム効果時間外
			if (!GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.footballer_exp_up_time))
			{
				footballer_exp_up_item_id = 0;
			}

			// The local guild_point_up_time carries guild_point_item_id, an item id like the two
			// above.
			int guild_point_up_time = GameStateManager.mUserData.mValue.guild_point_item_id;

			// ユニオンポイントアップアイテム効果時間外
			if (!GameStateManager.IsWithinTheTime(0, string.Empty, GameStateManager.mUserData.mValue.guild_point_up_time))
			{
				guild_point_up_time = 0;
			}

			// The server's answer comes back through CallbackMessage.
			new AuthenticationToGetEntireTrainingResult(
				CallbackMessage, 
				costTbl[costId].id,
                club_exp_up_item_id,
                footballer_exp_up_item_id,
                guild_point_up_time,
				masterVersionList,
				campaignIdList,
				SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.ENTIRE_TRAINING]
				).Send();

		}
		else
		{
			// 経験値アップアイテムチェック
			ItemManager.mInstance.GetItemStacks( ItemCategoryId.FOR_TRAINING, GetItemStack );
		}

		return result;
	}

	// 経験値アップアイテムの取得
	public void GetItemStack( bool flg )
	{
		// When flg is true, the item-use prompt opens; when false, nothing more happens here.
		if( flg )
		{
			LowCostDialog();
		}
	}

	/** ポイント不足時のアイテム使用確認 */
	private void LowCostDialog()
	{
		// Copied before the prompt so the lambda resends with the cost chosen at this point.
		int Cost = GetInstance().mSelectCost;
		
		// 経験値アップアイテムを使用しますか
		ItemManager.mInstance.ItemUseCategory( ItemCategoryId.FOR_TRAINING, ( result ) => 
		{
			if( result )
			{
				// Resending repeats the whole point check, so a balance that is still short
				// prompts again.
				SendApi( Cost, mCallback, m_startSceneCallback ); 
			}
			else 
			{
				// On decline, the caller's callback runs once and is then cleared.
				if(mCallback != null)
				{
					mCallback();
					mCallback = null;
				}
			}			
		} );
	}

	// スロット結果が選手経験値だった際、指定ポジションの選手が手持ち選手に含まれているか判定
	private bool isSlotResultNonePosition(int slot_result, Dictionary<long, OwnedFootballerData> user_footballers)
	{
		// Returns true when the pattern is not FW to GK, or when some owned player has that
		// position. It returns false for a null dictionary or for a position nobody holds, and
		// CallbackMessage turns false into HAZURE; for example, DF with no DF owned gives false.
		if(user_footballers == null ) return false;

		bool result = true;

		Player.category slot_position = Player.category.NONE;

		switch (slot_result)
		{
		case (int)ResultPattern.FW:
			slot_position = Player.category.FW;
			break;
		case (int)ResultPattern.MF:
			slot_position = Player.category.MF;
			break;
		case (int)ResultPattern.DF:
			slot_position = Player.category.DF;
			break;
		case (int)ResultPattern.GK:
			slot_position = Player.category.GK;
			break;
		}

		// 指定ポジションに一致した手持ち選手があるか
		if ( slot_position != Player.category.NONE )
		{
			result = false;

			foreach (OwnedFootballerData p_ownedPcData in user_footballers.Values)
			{
				// 指定ポジション
				if (p_ownedPcData.commonData.position_id == slot_position)
				{
					result = true;
					break;
				}
			}
		}

		return result;

	}

	// 経験値アップ判定（当たり演出時用）
	private bool isAtariResultExpCheckZero(int slot_result, int slot_user_footballer_id, Dictionary<long, OwnedFootballerData> user_footballers)
	{
		// Returns true when the pattern should drop to HAZURE because no experience was gained.
		// For FW to GK it takes the largest gain among players of that position; for
		// FOOTBALLER_EXPERIENCE it takes the gain of the player matching the slotted id. Patterns
		// without experience and a null dictionary return false.
		if(user_footballers == null ) return false;


		bool result = false;

		switch (slot_result)
		{
		case (int)ResultPattern.HAZURE:
		case (int)ResultPattern.COACH:
		case (int)ResultPattern.MEDAL:
		case (int)ResultPattern.FOOTBALLER_GET:
		case (int)ResultPattern.GACHA:
			return result;
		}

		result = false;

		// 成長選手の時はIDから選手を取得
		int id = 0;
		if (slot_result == (int)ResultPattern.FOOTBALLER_EXPERIENCE)
		{
			// Maps the owned-player id from the server to its footballer_id, using the stored
			// pre-response data.
			if(GameStateManager.mOwnedFootballerData.mValue != null)
			{
				foreach( OwnedFootballerData p_ownedPcData in GameStateManager.mOwnedFootballerData.mValue.Values )
				{
					if (p_ownedPcData.id == slot_user_footballer_id)
					{
						id = p_ownedPcData.footballer_id;
					}
				}
			}
		}

		Player.category slot_position = Player.category.NONE;

		switch (slot_result)
		{
		case (int)ResultPattern.FW:
			slot_position = Player.category.FW;
			break;
		case (int)ResultPattern.MF:
			slot_position = Player.category.MF;
			break;
		case (int)ResultPattern.DF:
			slot_position = Player.category.DF;
			break;
		case (int)ResultPattern.GK:
			slot_position = Player.category.GK;
			break;
		}

		// Old player data is the stored GameStateManager copy, matched against the server's new
		// dictionary by owned id.
		Dictionary<long, OwnedFootballerData> old_user_footballer = GameStateManager.mOwnedFootballerData.mValue;

		long max = 0;

		foreach (OwnedFootballerData p_ownedPcData in user_footballers.Values)
		{
			// 旧データに無い選手はスルー
			if (!old_user_footballer.ContainsKey(p_ownedPcData.id))
				continue;

			OwnedFootballerData p_oldPlayer = old_user_footballer[p_ownedPcData.id];

			if (p_oldPlayer == null)
				continue;

			// 指定ポジションに一致した手持ち選手があるか
			if (slot_position != Player.category.NONE)
			{
				// 指定ポジション
				if (p_ownedPcData.commonData.position_id == slot_position)
				{
					// 経験値の増加チェック
					if (p_ownedPcData.experience - p_oldPlayer.experience > max)
					{
						max = p_ownedPcData.experience - p_oldPlayer.experience;
					}
				}
			}
			// 指定IDの選手を取得
			else
			{
				// 指定IDの選手
				if (id != 0)
				{
					if (id == p_oldPlayer.footballer_id)
					{
						max = p_ownedPcData.experience - p_oldPlayer.experience;
						break;
					}
				}
			}
		}

		// 経験値が増えていないなら、当たり演出は無し
		if (max == 0)
		{
			// For example, old experience 100 and new 100 give max 0, so the pattern drops to
			// HAZURE; 100 to 150 gives 50 and keeps it. The position branch keeps only gains above
			// 0.
			result = true;
		}

		return result;
	}


	// 経験値のチェック（当たり演出用）
	private void slotResultExpCheck(int slot_result, int slot_user_footballer_id, Dictionary<long, OwnedFootballerData> user_footballers)
	{
		// Fills mUpExp with the largest gain among players of the slotted position, or with the
		// gain of the player whose footballer_id equals slot_user_footballer_id. mOtherExp gets
		// the largest gain among the rest, and the name and playing year are set only in the
		// footballer-id case.
		if(user_footballers == null ) return;

		Player.category slot_position = Player.category.NONE;

		switch (slot_result)
		{
		case (int)ResultPattern.FW:
			slot_position = Player.category.FW;
			break;
		case (int)ResultPattern.MF:
			slot_position = Player.category.MF;
			break;
		case (int)ResultPattern.DF:
			slot_position = Player.category.DF;
			break;
		case (int)ResultPattern.GK:
			slot_position = Player.category.GK;
			break;
		}

		Dictionary<long, OwnedFootballerData> old_user_footballer = GameStateManager.mOwnedFootballerData.mValue;

		// Reset first so values from an earlier run never carry over, even when the loop finds no
		// match.
		mUpExp = 0;
		mOtherExp = 0;
		mFootballerName = string.Empty;
		mPlayingYear = string.Empty;

		foreach (OwnedFootballerData p_ownedPcData in user_footballers.Values)
		{
			// 旧データに無い選手はスルー
			if (!old_user_footballer.ContainsKey(p_ownedPcData.id))
				continue;

			OwnedFootballerData p_oldPlayer = old_user_footballer[p_ownedPcData.id];

			if (p_oldPlayer == null)
				continue;

			// 指定ポジションに一致した手持ち選手があるか
			if (slot_position != Player.category.NONE)
			{
				// 指定ポジション
				if (p_ownedPcData.commonData.position_id == slot_position)
				{
					// 経験値の増加チェック
					if (p_ownedPcData.experience - p_oldPlayer.experience > mUpExp)
					{
						mUpExp = p_ownedPcData.experience - p_oldPlayer.experience;
					}
				}
				// それ以外のポジション
				else
				{
					// 経験値の増加チェック
					if (p_ownedPcData.experience - p_oldPlayer.experience > mOtherExp)
					{
						mOtherExp = p_ownedPcData.experience - p_oldPlayer.experience;
					}
				}

			}
			else
			{
				// For FW to GK, slot_position is set, so this branch serves FOOTBALLER_EXPERIENCE,
				// FOOTBALLER_GET and the non-player patterns. In the non-player patterns the id is
				// 0, so every gain counts as other.
				if (slot_user_footballer_id != 0)
				{
					if (slot_user_footballer_id == p_oldPlayer.footballer_id)
					{
						mUpExp = p_ownedPcData.experience - p_oldPlayer.experience;
						mFootballerName = p_oldPlayer.commonData.name;
						mPlayingYear = p_oldPlayer.commonData.playing_year;
						// The continue keeps the slotted player out of mOtherExp.
						continue;
					}
				}

				// それ以外のポジション
				if (p_ownedPcData.experience - p_oldPlayer.experience > mOtherExp)
				{
					mOtherExp = p_ownedPcData.experience - p_oldPlayer.experience;
				}
			}
		}
	}

	/** エラーコールバック */
	private bool CallbackMessage(Core.NetworkMessage message)
	{
		// Returns true when the response was handled here, including the error statuses that open
		// a dialog or resend; other failures set State.Error and return false.
		bool result = false;

		Common.ApiType tag = message.Api;
		switch (tag)
		{
			// 総合トレーニングの結果取得
		case Common.ApiType.SaveEntireTraining:
			{
				AuthenticationToGetEntireTrainingResult mes = (AuthenticationToGetEntireTrainingResult)message;
				// 証明
				if( mes.IsSuccess )
				{
					int slot_result = mes.SlotResult;
					int slot_user_footballer_id = 0;

					// The do/while(false) only groups the slot-result decisions and runs once.
					do
					{
						// 指定ポジションが手持ちに存在しないなら、選手経験値演出はハズレ
						if (!isSlotResultNonePosition(slot_result, mes.UserFootballers))
						{
							// A position nobody owns turns the result into the miss pattern.
							slot_result = (int)ResultPattern.HAZURE;
						}

						// 指定ポジションに対する経験値が０なら、選手経験値演出はハズレ
						if (isAtariResultExpCheckZero(slot_result, mes.SlotUserFootballerId, mes.UserFootballers))
						{
							// Runs after the ownership test, so a pattern already set to HAZURE
							// returns false here and stays HAZURE.
							slot_result = (int)ResultPattern.HAZURE;
						}

						// slot_user_footballer_id becomes a footballer_id: the slotted owned
						// player's for FOOTBALLER_EXPERIENCE, the first got item's target_value
						// for FOOTBALLER_GET, or a random owned player of the position for FW to
						// GK.
						if (slot_result == (int)ResultPattern.FOOTBALLER_EXPERIENCE)
						{
							if(GameStateManager.mOwnedFootballerData.mValue != null)
							{
								foreach( OwnedFootballerData p_ownedPcData in GameStateManager.mOwnedFootballerData.mValue.Values )
								{
									if (p_ownedPcData.id == mes.SlotUserFootballerId)
    									slot_user_footballer_id = p_ownedPcData.footballer_id;
								}
							}
						}
						else if (slot_result == (int)ResultPattern.FOOTBALLER_GET)
						{
							if (mes.GetItems.Count > 0)
							{
								slot_user_footballer_id = mes.GetItems[0].target_value;
							}
						}
						else
						{
							slot_user_footballer_id = 0;
							switch (slot_result)
							{
							case 1://FW
							case 2://MF
							case 3://DF
							case 4://GK

								List<int> footballer_ids = new List<int>();

								foreach (OwnedFootballerData p_ownedPcData in GameStateManager.mOwnedFootballerData.mValue.Values)
								{
									// 海外に遠征中の選手はスルー
									if (p_ownedPcData.IsAbroad())
									{
										continue;
									}

									// Player.category.NONE + slot_result matches only if FW, MF,
									// DF and GK follow NONE in the same order as ResultPattern 1
									// to 4.
									if (p_ownedPcData.commonData.position_id == Player.category.NONE + slot_result)
									{
										footballer_ids.Add( p_ownedPcData.footballer_id );
									}
								}

								if( footballer_ids.Count > 0 )
								{
									// Random.Range(0, Count) picks any index from 0 to Count - 1.
									slot_user_footballer_id = footballer_ids[ UnityEngine.Random.Range( 0, footballer_ids.Count ) ];
								}
								else
								{
									// 演出で当たった選手が所持していない場合は、
									// 該当ポジションのデフォルト選手IDに差し替え
									switch (slot_result)
									{
									// With no eligible player (all abroad or none of that
									// position), a default footballer id from the game constants
									// is used, so the id is not left at 0 for FW to GK.
									case 1://FW
										slot_user_footballer_id = GameConstantDataManager.Get("INIT_PC_FOOTBALLER_ID_10").intValue;
										break;
									case 2://MF
										slot_user_footballer_id = GameConstantDataManager.Get("INIT_PC_FOOTBALLER_ID_5").intValue;
										break;
									case 3://DF
										slot_user_footballer_id = GameConstantDataManager.Get("INIT_PC_FOOTBALLER_ID_1").intValue;
										break;
									case 4://GK
										slot_user_footballer_id = GameConstantDataManager.Get("INIT_PC_FOOTBALLER_ID_11").intValue;
										break;
									}

								}
								break;
							}
						}
					}
					while (false);

					// A non-null VersionList runs master setup first, and Update waits in
					// MasterSetup before reaching InitWait; otherwise InitWait starts at once.
					if ( mes.VersionList != null )
					{
						GameTotalDataManager.mInstance.SetupAll( mes.VersionList, true, null );
						mState = State.MasterSetup;
					}
					else
					{
						mState = State.InitWait;
					}

					Fader.Instance.FadeStart( Fader.Type.FADE_OUT, 0.25f, false);

					// mSlotUserFootballerId must be set before SetPattern, which reads it for
					// FOOTBALLER_EXPERIENCE and also starts scene loading.
					GetInstance().mSlotUserFootballerId = slot_user_footballer_id;
					GetInstance().SetPattern( slot_result );

					GetInstance().mNewUserData = mes.User;
					GetInstance().mUser_footballers = mes.UserFootballers;
					GetInstance().mGet_item = mes.GetItems;
					GetInstance().mResultDropItems = mes.DropItem;

					// Compares GameStateManager's stored players against mes.UserFootballers to
					// fill the experience fields.
					slotResultExpCheck(slot_result, slot_user_footballer_id, mes.UserFootballers);

					result = true;

				}
				// エラー
				else
				{
					// When the server reports too few points, it opens the same item prompt as the
					// local check in SendApi.
					if ( mes.Status == Network.StatusCode.NOT_ENOUGH_TRAINING_POINT )
					{
						// 経験値アップアイテムチェック
						ItemManager.mInstance.GetItemStacks( ItemCategoryId.FOR_TRAINING, GetItemStack );
						result = true;
					}
					else if (mes.Status == Network.StatusCode.CLUB_EXP_UP_ITEM_TIME_OVER )
					{
						string str_confirm = TextDataManager.Change("クラブ経験値アップアイテム効果切れ");
						DialogManager.mInstance.CallAppliDialogError(str_confirm, BaseDialog.ButtonType.Ok, (dialog, _result) =>
						{

							// After the boost-expired dialog, the flow continues with NextScene
							// only while a caller callback is pending; that callback is dropped
							// rather than invoked.
							if (mCallback != null)
							{
								mCallback = null;
								GetInstance().NextScene();
							}
						}, mes.Status, true);
						result = true;
					}
					else if (mes.Status == Network.StatusCode.FOOTBALLER_EXP_UP_ITEM_TIME_OVER)
					{
						string str_confirm = TextDataManager.Change("選手経験値アップアイテム効果切れ");
						DialogManager.mInstance.CallAppliDialogError(str_confirm, BaseDialog.ButtonType.Ok, (dialog, _result) =>
						{

							if (mCallback != null)
							{
								mCallback = null;
								GetInstance().NextScene();
							}
						}, mes.Status, true);
						result = true;
					}
					else if (mes.Status == Network.StatusCode.GUILD_POINT_UP_ITEM_TIME_OVER)
					{
						string str_confirm = TextDataManager.Change("ユニオンポイントアップアイテム効果切れ");
						DialogManager.mInstance.CallAppliDialogError(str_confirm, BaseDialog.ButtonType.Ok, (dialog, _result) =>
						{

							if (mCallback != null)
							{
								mCallback = null;
								GetInstance().NextScene();
							}
						}, mes.Status, true);
						result = true;
					}
					else if (mes.Status == Network.StatusCode.ENTIRE_TRAINING_MASTER_NOT_MATCH)
					{
						// コールバックのクリア
						if (mCallback != null)
						{
							// Both callbacks are dropped so the shared failure step below reports
							// nothing, and the master refresh takes over.
							mCallback = null;
						}

						// シーン遷移用コールバックのクリア
						if (m_startSceneCallback != null)
						{
							m_startSceneCallback = null;
						}

						// マスター更新データ取得API
						new Network.MessageGetMaster
						(
							CallbackMessageMasterCheck,
							SceneDefine.m_MasterCheckList[(int)SceneDefine.CheckModeType.ENTIRE_TRAINING]
						).Send();

						result = true;

					}
					else if (mes.Status == Network.StatusCode.CAMPAIGN_EXPIRED)
					{
						// An expired campaign closes the training scenes and, after OK, returns to
						// the club top menu.
						string str_confirm = TextDataManager.Change("MSG_ERROR_08");
						DialogManager.mInstance.CallAppliDialogError(str_confirm, BaseDialog.ButtonType.Ok, (dialog, _result) =>
						{
							Close();

							// 所属クラブTOP画面へ戻る
							MenuCommon.Instance.DefaultOnButtonClickReturn();

						}, mes.Status, true);
						result = true;
					}
					else
					{
						// Other failures only play a sound and set Error; the result stays false.
						Sound.Play(Sound.SE.ID_002);
						mState = State.Error;
					}

					// シーン遷移失敗
					if ( m_startSceneCallback != null )
					{
						// Reports failure to the scene-start caller on each error path whose
						// callback is still set.
						m_startSceneCallback( false );
						m_startSceneCallback = null;
					}
				}
			}
			break;

		}

		return result;
	}

	/** エラーコールバック（マスターチェック処理） */
	private bool CallbackMessageMasterCheck(Core.NetworkMessage message)
	{
		// On success with version data, it flags the mismatch and runs master setup, which
		// MasterSetupUpdateProc finishes with a dialog. With no version data it reopens the
		// training panel, and it returns false only when the request failed.
		Network.MessageGetMaster am = (Network.MessageGetMaster)message;
		if (am.IsSuccess)
		{
			if( am.mVersionsList != null )
			{
				// Set before SetupAll so MasterSetupUpdateProc can tell a mismatch setup from one
				// started by a training result.
				m_isMasterNotMatch = true;
				mState = State.MasterSetup;

				// マスターの更新
				GameTotalDataManager.mInstance.SetupAll( am.mVersionsList, true, null );
			}
			else
			{
				//ホーム画面に戻る。
				MenuCommon.Instance.OnButtonClickTraining( (int)MenuCommon.SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING );
			}
			return true;
		}
		else
		{
			return false;
		}

	}

	/** シーン開始 */
	public IEnumerator StartScene()
	{
		while( true )
		{
			// Waits for sceneLoad to finish and any fade to end, then switches to the Start step's
			// scene through GetNextSceneID.
			if( m_sceneLoadFlg && !Fader.Instance.IsFade() )
			{
				break;
			}
			yield return false;
		}

		int scene_id = GetInstance().GetNextSceneID();
		SceneChanger.Instance.SceneChange( (SceneChanger.SceneName)scene_id, true, 0f, 0.25f, true );

		yield return true;
	}

	/** 次のシーン */
	public void NextScene()
	{
		// Advances one step and plays it; after the last step the id is -1, which PlayResultScene
		// maps to ENTIRE_TRAINING.
		int scene_id = GetInstance().GetNextSceneID();
		StartCoroutine( PlayResultScene( scene_id ) );
	}

	/** 結果表示 */
	public IEnumerator PlayResultScene( int sceneID )
	{
		SceneChanger.SceneName scene_name = SceneChanger.SceneName.ENTIRE_TRAINING;

		// 敗北シーンは-1で送られてくる
		if ( sceneID == -1 )
		{
			scene_name = SceneChanger.SceneName.ENTIRE_TRAINING;
		}
		else
		{
			scene_name = (SceneChanger.SceneName)sceneID;
		}

		// The scout director scene is shown by activating it and hiding the stadium, start and
		// cutin scenes, rather than by changing scene.
		if( scene_name != SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER )
		{
			SceneChanger.Instance.SceneChange( scene_name,  true );
		}
		else
		{
			StadiumManager.SetActive( false );
			SceneChanger.Instance.SceneSetActive( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER, true );

			GameObject parent = SceneChanger.Instance.GetScene( SceneChanger.SceneName.ENTIRE_TRAINING_START );
			parent.SetActive( false );

			parent = SceneChanger.Instance.GetScene( SceneChanger.SceneName.CUTIN );
			parent.SetActive( false );
		}

		yield return true;
	}

	/** ディレクターのコールバック */
	public void DirectorCallback()
	{
		// Called by the director when its part ends; advances a step the same way as NextScene.
		int scene_id = GetInstance().GetNextSceneID();
		StartCoroutine( PlayResultScene( scene_id ) );
	}

	/** キャンペーンのチェック */
	public bool GetCampaignFlg( CAMPAIGN campaign , out CampaignSchedulesData data)
	{
		bool result = false;

		//スケジュールマスターイファックス
		//指定カテゴリのID(キャンペーンタイプ)をキーにしてスケジュールマスターからデータを引っ張ってくる
		int campaign_id = GameConstantDataManager.Get( mCampaignTypeTbl[ (int)campaign ] ).intValue;
		
		// 期間のチェック
		//指定カテゴリのスケジュールマスターからデータを引っ張ってくる
		CampaignSchedulesData campainSchePeules_data = CampaignSchedulesDataManager.GetSchduleData( campaign_id );

		data = campainSchePeules_data;

		// キャンペーンが見つからなかったならfalse
		if( campainSchePeules_data == null )
		{
			return false;
		}

		result = true;

		return result;
	}

	/** 初期化 */
	private void InitProc()
	{
		// SetPattern puts CUTIN in the AtariResult slot for FOOTBALLER_GET. In that case InitProc
		// returns early each frame until the director scene is loaded, its ScoutDirectorController
		// is found and initialized once, and IsInitEnd reports true.
		if( sceneList[(int)Step.AtariResult] == (int)SceneChanger.SceneName.CUTIN )
		{
			if( !SceneChanger.Instance.IsLoaded( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER ) )
			{
				return;
			}

			if( GetInstance().mDirector == null )
			{
				GameObject obj = SceneChanger.Instance.GetScene( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER );

				if( obj != null )
				{
					GetInstance().mDirector = obj.GetComponent<ScoutDirectorController>();

					if( GetInstance().mDirector != null )
					{
						// The director gets the footballer id, a target-type constant and
						// DirectorCallback, so the step walk resumes when it finishes.
						int player_type =  GameConstantDataManager.Get( "TARGET_TYPE_PC_FOOTBALLER").intValue;
						
						GetInstance().mDirector.Init( 
							player_type, 
							GetInstance().mSlotUserFootballerId, 
							DirectorCallback, 
							ScoutDirectorController.Part.B );
					}
				}
			}

			if( GetInstance().mDirector != null && !GetInstance().mDirector.IsInitEnd() )
			{
				return;
			}
		}

		// メニュー非表示
		MenuCommon.Instance.ChangeMenuType( MenuCommon.MENU_TYPE.HIDE );

		// ApiOk stops Update from calling InitProc again.
		mState = State.ApiOk;

		// シーン開始
		StartCoroutine( "StartScene" );
	}

	/** マスターセットアップ更新処理 */
	private void MasterSetupUpdateProc()
	{
		// マスターのセットアップ完了待ち
		if ( GameTotalDataManager.mInstance.IsSetupSuccess() )
		{
			// アプリバージョンが変わっていたらタイトルからやり直し
			if (GameTotalDataManager.mInstance.mIsDlAstMaster)
			{
				// A downloaded asset master means the app restarts from the title; Wait stops
				// further polling while the dialog is open.
				mState = State.Wait;
				// メッセージ作成
				string text = TextDataManager.Change("MSG_COMMON_D_VER_UP_02");

				DialogManager.mInstance.CallAppliDialogBase(text,
					BaseDialog.ButtonType.Ok,
					( dialog, result ) =>
				{
					if (result == 0)
					{
						GameStateManager.GotoTitle(false, false);
					}
				},
				true);


			}
			else if (!m_isMasterNotMatch)
			{
				// Setup that came from a training result resumes the normal init path.
				mState = State.InitWait;
			}
			else
			{
				// 再取得待ち状態にする
				mState = State.Wait;
				// Cleared so a later setup started by a training result goes to InitWait.
				m_isMasterNotMatch = false;

				string str_confirm = TextDataManager.Change("MSG_MASTER_CHECK_ENTIRE_TRAINING");
				DialogManager.mInstance.CallAppliDialogBase(str_confirm, BaseDialog.ButtonType.Ok, (dialog, _result) =>
				{
					mState = State.Wait;
					// 総合トレーニング画面に戻る
					MenuCommon.Instance.OnButtonClickTraining((int)MenuCommon.SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING);
				},true);
			}
			return;
		}

	}

	/** クローズ */
	public static void Close()
	{
		// Static, so callers can close without a reference; it does nothing when no instance
		// exists.
		if( s_instance != null )
		{
			GetInstance().DeleteScene();

			// 選手の表示
			TeamManager.ShowPlayers();
		}
	}

}
