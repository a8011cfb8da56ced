/*
 * Runs the scout reveal presentation by loading up to three part scenes plus a shared 2D scene,
 * preparing each one, and then playing them in order. Init turns a target type and value, or the
 * first of a list of gacha results, into rows and columns of the scene tables, and starts the
 * loads. OnEnable puts the controller in INIT, and Update then steps the state machine: INIT
 * starts one preparation coroutine per part, IN waits until all of them finish, the A, B and C
 * states hand over from scene to scene, and OUT and TERM fade out and call endScene. endScene
 * deactivates every part and calls the stored callback once. End and the skip input cut this
 * sequence short, and an SNS post trigger can pause it, which freezes time and stops skipping and
 * fade-out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

/**
	@class			ScoutDirectorController
	@brief			スカウト演出コントローラ
 */
public class ScoutDirectorController : SceneBaseInMenuCommon
{
	/// <summary>
	/// Invoked from endScene, which m_term guards so that it runs only once until OnEnable calls
	/// initialize again.
	/// </summary>
	public delegate void Callback();

	/// <summary>
	/// Part chooses where playback starts: B goes straight to the B scene, and any other value
	/// plays the A scene first. It also selects the jingle row.
	/// </summary>
	public enum Part : int
	{
		A = 0,
		B,
		C,
	}

	/// <summary>
	/// Row index into PART_A_TABLE; NUM is the row count.
	/// </summary>
	private enum PartA : int
	{ 
		COMMON = 0,
		NUM
	}

	/// <summary>
	/// Row index into PART_B_TABLE, chosen from the target's rarity or its effect background; NUM
	/// is the row count.
	/// </summary>
	private enum PartB : int
	{
		NORMAL = 0,
		RARE,
		NUM
	}

	/// <summary>
	/// Index into PART_C_TABLE; Init sets it to RARE exactly when the B row is RARE.
	/// </summary>
	private enum PartC : int
	{
		NORMAL = 0,
		RARE,
		NUM
	}

	/// <summary>
	/// End compares states with &lt;, so the declaration order must stay the lifecycle order.
	/// </summary>
	private enum State : int
	{
		IDLE = 0,
		INIT,
		IN,
		A_PART,
		B_PART,
		C_PART,
		OUT,
		TERM,
	}

	/// <summary>
	/// Column index into the scene tables and the jingle delay table; NUM is the column count.
	/// </summary>
	private enum Target : int
	{
		FOOTBALLER = 0,
		ITEM,
		COACH,
		TRAINER,
		NUM
	}

	// AssetBundle.
	public GameObject eTestData;
	/// <summary>
	/// Root of the skip UI. procIn shows it, and setPause hides it while paused.
	/// </summary>
	public GameObject eSkip;
	public Button eSkipButton;
	public Text eTextSkip;

	/// <summary>
	/// Passed unchanged to the part scenes' Init calls together with m_targetType.
	/// </summary>
	private int m_targetValue = 1;

	// メンバ変数.
	private int m_targetType;
	/// <summary>
	/// Only the list overload of Init sets this. The first entry decides the A and B scenes, and
	/// every later entry is prepared in the C part.
	/// </summary>
	private List<GachaResult> m_results;

	private Target m_target;

	private Callback m_callback;

	/// <summary>
	/// Set once the team has been moved off screen, so that a second initialize does not overwrite
	/// the saved position.
	/// </summary>
	private bool m_teamMove;
	private Vector3 m_teamMovePosion = Vector3.zero;
	/// <summary>
	/// Offset far outside the view where the team is parked while the presentation plays.
	/// </summary>
	private readonly Vector3 m_teamMovedPosion = new Vector3(10000.0f, 10000.0f, 10000.0f);

	private ScoutDirectorPartAScene m_scoutPartA;
	private ScoutDirectorPartBScene m_scoutPartB;
	private ScoutDirectorPartCScene m_scoutPartC;

	/// <summary>
	/// Has a single row, and every target maps to the same A scene.
	/// </summary>
	private readonly SceneChanger.SceneName[][] PART_A_TABLE = new SceneChanger.SceneName[(int)PartA.NUM][]
	{
		new SceneChanger.SceneName[(int)Target.NUM]
		{
			SceneChanger.SceneName.SCOUT_DIRECTOR_A,
			SceneChanger.SceneName.SCOUT_DIRECTOR_A,
			SceneChanger.SceneName.SCOUT_DIRECTOR_A,
			SceneChanger.SceneName.SCOUT_DIRECTOR_A,
		},
	};

	/// <summary>
	/// Indexed [PartB][Target]. For example, a rare footballer reads [1][0] =
	/// SCOUT_DIRECTOR_B_02_01, and a normal item reads [0][1] = SCOUT_DIRECTOR_B_01_02.
	/// </summary>
	private readonly SceneChanger.SceneName[][] PART_B_TABLE = new SceneChanger.SceneName[(int)PartB.NUM][]
	{
		new SceneChanger.SceneName[(int)Target.NUM]
		{
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_01,
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_02,
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_03,
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_04,
		},
		new SceneChanger.SceneName[(int)Target.NUM]
		{
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_02_01,
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_02,
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_03,
			SceneChanger.SceneName.SCOUT_DIRECTOR_B_01_04,
		}
	};

	/// <summary>
	/// Indexed by PartC only; the target does not change the C scene.
	/// </summary>
	private readonly SceneChanger.SceneName[] PART_C_TABLE = new SceneChanger.SceneName[(int)PartC.NUM]
	{
		SceneChanger.SceneName.SCOUT_DIRECTOR_C_01_01,
		SceneChanger.SceneName.SCOUT_DIRECTOR_C_02_01
	};

	/// <summary>
	/// Resolved in Init and used afterwards for every load, activation and lookup of the parts.
	/// </summary>
	private SceneChanger.SceneName m_partAScene;
	private SceneChanger.SceneName m_partBScene;
	private SceneChanger.SceneName m_partCScene;

	/// <summary>
	/// The init coroutines set these flags, and procInit sets them for parts that are not needed.
	/// procIn stays put until all three are true.
	/// </summary>
	private bool m_initEndPartA;
	private bool m_initEndPartB;
	private bool m_initEndPartC;

	/// <summary>
	/// Set by End. It makes ClickSkipButton and the layout callback do nothing, and OnEnable clears
	/// it.
	/// </summary>
	private bool m_skip;
	/// <summary>
	/// Seconds of m_time that must pass after initialize before a skip is accepted.
	/// </summary>
	private readonly float SKIP_WAIT_TIME = 1.0f;

	/// <summary>
	/// Update sets this to zero while paused, so m_time and the jingle countdown stop advancing.
	/// </summary>
	private float m_deltaTime;	// Time
	private float m_time;
	private float m_soundDelayTime;

	/// <summary>
	/// Indexed by (int)m_part when the pending jingle fires.
	/// </summary>
	private readonly Sound.JINGLE[] JINGLE_TBL = new Sound.JINGLE[] 
	{	
		Sound.JINGLE.ID_000,
		Sound.JINGLE.ID_001,
	};

	/// <summary>
	/// Played in place of the jingle when SetActive(false) tears the controller down.
	/// </summary>
	private readonly Sound.BGM BGM_DEFAULT = GameStateManager.DEFAULT_BGM_PLAY;

	/// <summary>
	/// Indexed [part][target]. Gives the seconds that Update counts down before playing the jingle.
	/// </summary>
	private readonly float[][] JINGLE_DELAY_TBL = new float[][]
	{
		new float[(int)Target.NUM],
		new float[(int)Target.NUM],
	};

	/// <summary>
	/// Raised by procIn and cleared when the delay runs out and the jingle plays.
	/// </summary>
	private bool m_jingleRequest;

	private State m_state;

	/// <summary>
	/// Set on every Update. SetActive(false) tears the controller down only if an Update has run
	/// since the last teardown.
	/// </summary>
	private bool m_destroy;
	/// <summary>
	/// True once endScene has run. It is returned by IsEnd, keeps endScene from repeating, and is
	/// reset by initialize.
	/// </summary>
	private bool m_term;
	/// <summary>
	/// Set by the list Init and cleared by IsInitEnd on any call where some scene is still loading.
	/// </summary>
	private bool m_loadWait;

	private Part m_part;
	
	/// <summary>
	/// Found among the children in Awake and kept inactive until the 2D player reports that its
	/// layout is done.
	/// </summary>
	private SNSPostTrigger mPostTrigger;
	/// <summary>
	/// Freezes time, blocks skipping and holds procOut while an SNS post is in progress.
	/// </summary>
	private bool mIsPause;

	private static readonly float WAIT_TIME_AFTER_SNS_POST = 2.0f; //!< サイトに戻ってきてから演出スタートまでのポーズの長さ
	private static readonly float EXTENDED_TIME_AT_POST_TRIGGER = 2.0f; //!< サイトに行く前に設定する見逃し許可時間

	/// <summary>
	/// One candidate per footballer result for the A part effect. The constructor leaves effect at
	/// NON, and selectScoutEffect later draws the real effect.
	/// </summary>
	private class ScoutEffectDataSet {
		public ScoutDirectorPartAScene.Effect effect;
		public int pc_footballer_id;
		public ScoutEffectData eff_data;
		public ScoutEffectDataSet(int _pc_footballer_id, ScoutEffectData _eff_data, ScoutDirectorPartAScene.Effect _effect = ScoutDirectorPartAScene.Effect.NON) {
			this.pc_footballer_id = _pc_footballer_id;
			this.eff_data = _eff_data;
			this.effect = _effect;
		}
	};

	/// <summary>
	/// Background types missing from this map leave the B selector at NORMAL.
	/// </summary>
	private static readonly Dictionary<ScoutEffectData.BgType, PartB> sScoutEffectBgTypeToPartB = new Dictionary<ScoutEffectData.BgType, PartB> {
		{ ScoutEffectData.BgType.NORMAL, PartB.NORMAL },
		{ ScoutEffectData.BgType.RARE, PartB.RARE },
	};

	/// <summary>
	/// Background types missing from this map leave the C selector at NORMAL.
	/// </summary>
	private static readonly Dictionary<ScoutEffectData.BgType, ScoutDirectorPartCScene.PartC> sScoutEffectBgTypeToPartC = new Dictionary<ScoutEffectData.BgType, ScoutDirectorPartCScene.PartC> {
		{ ScoutEffectData.BgType.NORMAL, ScoutDirectorPartCScene.PartC.NORMAL },
		{ ScoutEffectData.BgType.RARE, ScoutDirectorPartCScene.PartC.RARE },
	};

	/// <summary>
	/// An effect type drawn but not listed here leaves testScoutEffect's result at NON.
	/// </summary>
	private static readonly Dictionary<ScoutEffectData.EffectType, ScoutDirectorPartAScene.Effect> sScoutEffectTypeToPartAEffect = new Dictionary<ScoutEffectData.EffectType, ScoutDirectorPartAScene.Effect> {
		{ ScoutEffectData.EffectType.NORMAL,	ScoutDirectorPartAScene.Effect.NON },
		{ ScoutEffectData.EffectType.SILVER,	ScoutDirectorPartAScene.Effect.NORMAL },
		{ ScoutEffectData.EffectType.GOLD,		ScoutDirectorPartAScene.Effect.SPECIAL },
	};

	/// <summary>
	/// Lookup for SelectScoutEffectShoesTex; a missing key falls back to the NORMAL texture.
	/// </summary>
	private static readonly Dictionary<ScoutDirectorPartAScene.Effect, Scout.Footballer.SHOES_TEX> sPartAEffectToShoesTex = new Dictionary<ScoutDirectorPartAScene.Effect, Scout.Footballer.SHOES_TEX> {
		{ ScoutDirectorPartAScene.Effect.NON,		Scout.Footballer.SHOES_TEX.NORMAL },
		{ ScoutDirectorPartAScene.Effect.NORMAL,	Scout.Footballer.SHOES_TEX.RARE },
		{ ScoutDirectorPartAScene.Effect.SPECIAL,	Scout.Footballer.SHOES_TEX.SPECIAL },
	};

	/**
	 * 初期化.
	 * @param target_type		ターゲットタイプ
	 * @param target_value		ターゲットデータ
	 * @param callback			終了時のコールバック
	 **/
	public void Init(int target_type, int target_value, Callback callback, Part part = Part.A)
	{
		// Defaults used when the target type matches neither branch. In that case m_target also
		// keeps its previous value.
		PartA partA = PartA.COMMON;
		PartB partB = PartB.NORMAL;
		PartC partC = PartC.NORMAL;

		m_targetType = target_type;
		m_targetValue = target_value;
		m_callback = callback;

		m_part = part;

		// For footballers, builds a temporary level-1 or max-data footballer only to read its
		// rarity and specialty for the B background. Other footballer category types keep the B
		// row at NORMAL.
		if(ScoutScene.IsCategoryFootballer(m_targetType))
		{
			m_target = Target.FOOTBALLER;
			OwnedFootballerData tmp_data = null;
			if (m_targetType == ScoutScene.TargetTypePcFootballer)
			{
				tmp_data = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, m_targetValue);
				tmp_data.SetupMyTeam(OwnedFootballerData.LEVEL_1);
			}
			else if (m_targetType == ScoutScene.TargetTypeMaxFootballer)
			{
				var footballer_data = MaxFootballerDataManager.Get(m_targetValue);
				tmp_data = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, footballer_data.pc_footballer_id);
				tmp_data.SetupMaxFootballer(footballer_data);
			}
			if (tmp_data != null) {
				partA = PartA.COMMON;
				partB = selectScoutEffectBgForPartB(tmp_data);

				// The temporary object is used only to pick the background, so its data references
				// are released straight away.
				tmp_data.pcData = null;
				tmp_data.commonData = null;
				tmp_data.dynamicData = null;
				tmp_data.levelData = null;
				tmp_data = null;
			}
		}
		else if(m_targetType == ScoutScene.TargetTypeItem)
		{
			m_target = Target.ITEM;
			// Coaches and trainers come through the item type but get their own table columns.
			ItemData item_data = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(m_targetValue);
			if(item_data != null)
			{
				if(ScoutScene.IsCategoryCoach(ref item_data))
				{
					m_target = Target.COACH;
				}
				else if(ScoutScene.IsCategoryTrainer(ref item_data))
				{
					m_target = Target.TRAINER;
				}
				else
				{
					m_target = Target.ITEM;
				}
				partA = PartA.COMMON;
				// Item rarity decides the B row. A rarity equal to or above the threshold gives
				// RARE, and anything below it gives NORMAL.
				partB = (item_data.rarity_id < ScoutScene.DemoItemRarityThreshold) ? PartB.NORMAL : PartB.RARE;
			}
		}

		// The C row follows the B row, so a rare B scene pairs with the rare C scene.
		partC = (partB == PartB.RARE) ? PartC.RARE : PartC.NORMAL;

		// シーン番号検索.
		m_partAScene = PART_A_TABLE[(int)partA][(int)m_target];
		m_partBScene = PART_B_TABLE[(int)partB][(int)m_target];
		m_partCScene = PART_C_TABLE[(int)partC];

		SceneChanger sceneChanger = SceneChanger.Instance;
		// Starts loading the B scene now. IsInitEnd and initBpart wait for this load to finish.
		sceneChanger.SceneLoad(m_partBScene);
	}

	/// <summary>
	/// Only the first result chooses the scenes. If the list is null or empty, or its first entry
	/// is null, the other overload is skipped, so the callback and scene names stay as they were.
	/// </summary>
	public void Init(List<GachaResult> results, Callback callback, Part part = Part.A)
	{
		int result_index = 0;

		m_results = results;
		if (m_results != null && m_results.Count > result_index && m_results[result_index] != null)
		{
			Init(m_results[result_index].target_type, m_results[result_index].target_value, callback, part);
		}

		// The C scene is needed only when there is more than one result. Its load starts here,
		// after the overload above has set m_partCScene.
		if (isNeedCPart())
		{
			SceneChanger.Instance.SceneLoad(m_partCScene);
		}

		m_loadWait = true;
	}	

	/**
	 *	初期化の終了判定取得
	 */
	public bool IsInitEnd()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;
		bool endA = !isNeedAPart() || sceneChanger.IsLoaded(m_partAScene);
		bool endB = sceneChanger.IsLoaded(m_partBScene);
		bool endC = !isNeedCPart() || sceneChanger.IsLoaded(m_partCScene);
		bool end2D = sceneChanger.IsLoaded(SceneChanger.SceneName.SCOUT_DIRECTOR_2D);

		if (!endA || !endB || !endC || !end2D)
		{
			if (m_loadWait)
			{
				m_loadWait = false;
			}
		}

		return (endA && endB && endC && end2D);
	}

	/**
	 *	終了
	 */
	public void End()
	{
		// Before IN, nothing has been shown yet, so the scenes are closed at once. While a part is
		// playing, the state jumps to OUT so the fade-out still runs. During OUT it jumps to TERM
		// and skips the fade. TERM and IDLE are left as they are.
		if(m_state < State.IN)
		{
			endScene();
			m_state = State.IDLE;
		}
		else if(m_state < State.OUT)
		{
			m_state = State.OUT;
		}
		else if(m_state < State.TERM)
		{
			m_state = State.TERM;
		}

		// Set in every case, so any later skip input is ignored.
		m_skip = true;
	}

	public bool IsEnd()
	{
		// Becomes true when endScene runs and stays true until OnEnable calls initialize.
		return m_term;
	}

	/**
	 * Initialize.
	 */
	private void Awake()
	{
		// Registers this controller with the scene manager and hides it. Loading of the 2D scene
		// starts here, before any Init call.
		SceneChanger sceneChanger = SceneChanger.Instance;
		sceneChanger.SetSceneObject(SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER,this);

		ActivateScene(false,false);

		m_results = null;

		sceneChanger.SceneLoad(SceneChanger.SceneName.SCOUT_DIRECTOR_2D);

		if(eTestData != null) { eTestData.SetActive(false); }
		if(eSkip != null) { eSkip.SetActive(false); }
		// The skip caption comes from the text table, and clear() empties it again on
		// deactivation.
		if(eTextSkip != null) { eTextSkip.text = TextDataManager.Change("MSG_GACHADETAIL_T_SKIP"); }

		mPostTrigger = GetComponentInChildren<SNSPostTrigger>(true);
		// Kept off until the layout callback in enterSNSPostTrigger turns it on.
		if (mPostTrigger != null) mPostTrigger.IsActive = false;

		// Outside the scout scene, the effect table may not be loaded yet, so it is set up locally
		// here. OnDestroy resets it under the same SCOUT-inactive condition.
		if (sceneChanger != null &&
		    ! sceneChanger.IsActive(SceneChanger.SceneName.SCOUT) &&
		    ! DataBase.ManagerBase<ScoutEffectDataManager, ScoutEffectData>.IsSetup()
		   )
		{
			DataBase.ManagerBase<ScoutEffectDataManager, ScoutEffectData>.Instance.LocalSetup();
		}
	}

	/**
	 * 破棄時の呼び出し.
	 *
	 * **/
	private void OnDestroy()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;
		// Mirrors Awake: the effect data is reset only when the scout scene is not active.
		if (sceneChanger != null &&
		    ! sceneChanger.IsActive(SceneChanger.SceneName.SCOUT) &&
		    DataBase.ManagerBase<ScoutEffectDataManager, ScoutEffectData>.IsExistInstance
		   )
		{
			DataBase.ManagerBase<ScoutEffectDataManager, ScoutEffectData>.Instance.Reset();
		}
	}

	private void Start()
	{
		// Runs as a coroutine because it has to wait for the 2D scene to become active.
		StartCoroutine(enterSNSPostTrigger());
	}

	/// <summary>
	/// Hooks the 2D player's layout callback and the post trigger's callback. This happens only
	/// when the presentation comes from the scout scene or from the career award dialog, and only
	/// if the player object is active.
	/// </summary>
	private IEnumerator enterSNSPostTrigger()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;
		if (sceneChanger != null && isSNSPostTriggerValid)
		{
			GameObject scoutDirector2D = null;
			while (!sceneChanger.IsActive(SceneChanger.SceneName.SCOUT_DIRECTOR_2D))
			{
				// 2Dシーンがアクティブになるまで待機
				yield return 0;
			}
			// Waits one more frame after activation before reading the 2D scene.
			yield return 0;

			scoutDirector2D = sceneChanger.GetScene(SceneChanger.SceneName.SCOUT_DIRECTOR_2D);
			if (scoutDirector2D != null)
			{
				var scoutScene = scoutDirector2D.GetComponent<ScoutDirector2DScene>();
				if (scoutScene.ePlayer.gameObject.activeSelf)
				{
					// After a skip the callback does nothing. Otherwise it turns the trigger on
					// when layout is done and extends the B and C loops by
					// EXTENDED_TIME_AT_POST_TRIGGER; when layout is not done it sets the extension
					// to 0.
					scoutScene.ePlayer.SetLayoutedCallback((is_layouted) => {
						if(m_skip) {	//	スキップボタンが押された後だったら何もしない
							return;
						}
						mPostTrigger.IsActive = is_layouted;

						float extend_seconds;
						{
							if (is_layouted) {
								extend_seconds = EXTENDED_TIME_AT_POST_TRIGGER;
							}
							else {
								extend_seconds = 0.0f;
							}
						}

						// Bパートの見逃し禁止時間を延長
						if(sceneChanger.GetScene(m_partBScene) != null && m_scoutPartB != null)
						{
							m_scoutPartB.SetLoopExtendedTime(extend_seconds, false);
						}
						// Cパートの見逃し禁止時間を延長
						if(sceneChanger.GetScene(m_partCScene) != null && m_scoutPartC != null)
						{
							m_scoutPartC.SetLoopExtendedTime(extend_seconds, false);
						}
					});

					// When posting starts, playback pauses at once. When it ends, the release is
					// deferred through releasePause.
					mPostTrigger.SetPostCallback((is_start) => {
						if (is_start) {
							setPause(is_start);
						}
						else {
							StartCoroutine(releasePause());
						}
					});
				}
			}
		}
	}

	/// <summary>
	/// True only in two cases: when the match scene is active in career mode and an AwardDialog
	/// exists under the dialog manager, or when the scout scene is active.
	/// </summary>
	private bool isSNSPostTriggerValid{
		get {
			var sceneChanger = SceneChanger.Instance;
			if (sceneChanger.IsActive(SceneChanger.SceneName.MATCH) &&
			    GameStateManager.mGameMode == GameStateManager.GameMode.Career) {
				// 試合終了からキャリアに戻ってきてシーン遷移せずスカウト演出に入る場合のみ有効
				AwardDialog awardDialog = DialogManager.mInstance.gameObject.GetComponentInChildren<AwardDialog>();
				if (awardDialog != null) return true;
			}
			else if (sceneChanger.IsActive(SceneChanger.SceneName.SCOUT)) {
				// スカウトからの場合も有効
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Applies the pause to the B and C controllers only if their scene exists and the reference is
	/// still held. An extension is sent only when extend_time is positive, and here the second
	/// argument is true, unlike the layout callback.
	/// </summary>
	private void setPause(bool is_pause, float extend_time = 0)
	{
		mIsPause = is_pause;

		eSkip.SetActive(!is_pause);

		var sceneChanger = SceneChanger.Instance;
		if (sceneChanger.GetScene(m_partBScene) != null && m_scoutPartB != null)
		{
			m_scoutPartB.IsPause = is_pause;
			if (extend_time > 0.0f) {
				m_scoutPartB.SetLoopExtendedTime(extend_time, true);
			}
		}
		if (sceneChanger.GetScene( m_partCScene) != null && m_scoutPartC != null)
		{
			m_scoutPartC.IsPause = is_pause;
			if (extend_time > 0.0f) {	
				m_scoutPartC.SetLoopExtendedTime(extend_time, true);
			}
		}
	}

	private IEnumerator releasePause()
	{	// すぐにポーズを解除するとセリフ割り込みなどの元になるのでちょっと間を空けて解除
		yield return 0;
		// Unpauses and gives the loops WAIT_TIME_AFTER_SNS_POST extra seconds.
		setPause(false, WAIT_TIME_AFTER_SNS_POST);
	}

	private void OnEnable()
	{
		// A new run starts with skip allowed again and the background music stopped, before the
		// jingle request.
		m_skip = false;
		Sound.StopBgm();
		initialize();
	}

	/// <summary>
	/// On deactivation, clears the skip text and brings the team back. Coroutines are stopped, the
	/// jingle is replaced by the default BGM and the controller scene is deleted only if Update has
	/// run since the last teardown.
	/// </summary>
	public override void SetActive(bool active)
	{
		this.gameObject.SetActive(active);
		if(!active)
		{
			clear();
			term();

			if(m_destroy)
			{
				StopAllCoroutines();

				Sound.StopJingle();
				Sound.Play(BGM_DEFAULT, true);

				m_destroy = false;
				SceneChanger.Instance.DeleteScene(SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER);
			}
		}
	}

	/**
	 * Main Process.
	 */
	private void Update()
	{
		// Time Proc.
		m_deltaTime = Time.deltaTime;
		// A pause stops the clock used for the skip wait and the jingle delay.
		if (mIsPause) {
			m_deltaTime = 0;
		}
		m_time += m_deltaTime;

		m_destroy = true;

		// Fader実行中は実行できない
		if(Fader.Instance.IsFade())
		{
			return;
		}

		// ジングル再生.
		if(m_jingleRequest)
		{
			// Counts down with the pause-aware delta and plays the jingle once.
			m_soundDelayTime -= m_deltaTime;
			if(m_soundDelayTime <= 0.0f)
			{
				Sound.Play(JINGLE_TBL[(int)m_part]);
				m_jingleRequest = false;
			}
		}

		// State Proc.
		switch(m_state)
		{
			case State.IDLE: break;
			case State.INIT: procInit(); break;
			case State.IN: procIn(); break;
			case State.A_PART: procAPart(); break;
			case State.B_PART: procBPart(); break;
			case State.C_PART: procCPart(); break;
			case State.OUT: procOut(); break;
			case State.TERM: procTerm(); break;
		}

		// スキップボタン処理
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				ClickSkipButton();
			}
		}
	}

	/**
	 * スキップボタン処理.
	 */
	public void ClickSkipButton()
	{
		// A skip is ignored if one has already happened, if less than SKIP_WAIT_TIME has passed,
		// or while paused. For example, a tap at m_time 0.6 is ignored, and a tap at 1.0 goes
		// through because 1.0 is not less than 1.0.
		if(m_skip)
		{
			return;
		}

		if(m_time < SKIP_WAIT_TIME)
		{
			return;
		}

		if(mIsPause) {
			return;
		}
		End();
	}

	//::::::::::::::::::::::::::::::::::::::::::::
	//:: ここからステートマシン                 ::
	//::::::::::::::::::::::::::::::::::::::::::::

	/**
	 * 初期化.
	 */
	private void initialize()
	{
		// Hides the menu, moves the team off screen, and restarts the clock and state machine. It
		// runs from OnEnable.
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.HIDE);

		// 選手を画面外に追い出す
		TeamManager teamManager = TeamManager.mInstance;
		// The position is saved only on the first move, so term can restore the real position.
		if(teamManager != null && !m_teamMove)
		{
			m_teamMovePosion = teamManager.transform.localPosition;
			teamManager.transform.localPosition = m_teamMovedPosion;
			m_teamMove = true;
		}

		// 内部データ初期化.
		m_time = 0.0f;

		m_state = State.INIT;

		m_term = false;
	}

	/**
	 * 終了.
	 */
	private void term()
	{
		// 次のシーンを呼び出している関係で温度差があるかもしれないので念のためここで。
		TeamManager teamManager = TeamManager.mInstance;
		// Restores the team only if initialize moved it, then clears the saved position.
		if(teamManager != null && m_teamMove)
		{
			// 選手を復帰.
			teamManager.transform.localPosition = m_teamMovePosion;
			m_teamMovePosion = Vector3.zero;
			m_teamMove = false;
		}
	}

	/**
	 * 初期化処理.
	 */
	private void procInit()
	{
		// Starts every needed preparation coroutine in the same frame and marks parts that are not
		// needed as done. It moves to IN without waiting; procIn does the waiting.
		if(isNeedAPart())
		{
			StartCoroutine(initApart());
		}
		else
		{
			m_initEndPartA = true;
		}
		StartCoroutine(initBpart());
		if(isNeedCPart())
		{
			StartCoroutine(initCpart());
		}
		else
		{
			m_initEndPartC = true;
		}

		m_state = State.IN;
	}

	/**
	 * イン処理.
	 */
	private void procIn()
	{
		// 演出生成が終了していなかったら待機.
		bool endA = m_initEndPartA;
		bool endB = m_initEndPartB;
		bool endC = m_initEndPartC;
		if(!endA || !endB || !endC)
		{	
			return;
		}

		// ジングル再生リクエスト.
		m_soundDelayTime = JINGLE_DELAY_TBL[(int)m_part][(int)m_target];
		m_jingleRequest = true;

		// フェードイン開始.
		Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f, false);

		// Bパートに遷移.
		switch(m_part)
		{
			case Part.A:
			default:
				SceneChanger.Instance.SceneSetActive(m_partAScene, true);

				m_state = State.A_PART; 
				break;

			case Part.B:
				SceneChanger.Instance.SceneSetActive(m_partBScene, true);

				m_state = State.B_PART; 
				break;
		}

		// スキップボタンを有効にする.
		if(eSkip != null) { eSkip.SetActive(true); }
	}

	/**
	 * Aパート.
	 */
	private void procAPart()
	{
		// The A state waits for the B scene to load so that the handover to B can happen the
		// moment A finishes.
		SceneChanger sceneChanger = SceneChanger.Instance;

		if(sceneChanger.IsLoaded(m_partBScene) == false)
		{	
			return;
		}

		// Looks up and initializes the B controller here if the reference is still unset.
		if(m_scoutPartB == null)
		{
			GameObject partB = sceneChanger.GetScene(m_partBScene);
			if(partB != null)
			{
				m_scoutPartB = partB.GetComponent<ScoutDirectorPartBScene>();
			}
			if(m_scoutPartB != null)
			{
				m_scoutPartB.Init(m_targetType, m_targetValue);
			}
		}

		// 終了判定.
		if(m_scoutPartA != null && m_scoutPartA.IsEnd())
		{
			// Bシーンをアクティブ化
			if(sceneChanger.IsActive(m_partBScene) == false)
			{
				sceneChanger.SceneSetActive(m_partBScene, true);
			}

			m_state = State.B_PART;
		}
		else
		{
			BackButtonManager.Instance.BackButtonProc(gameObject, ClickSkipButton);
		}
	}

	/**
	 * Bパート.
	 */
	private void procBPart()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;
		// Aシーンを非アクティブ化
		if(sceneChanger.IsActive(m_partAScene))
		{
			sceneChanger.SceneSetActive(m_partAScene, false);
			m_scoutPartA = null;
		}

		// 終了判定.
		if(m_scoutPartB != null && m_scoutPartB.IsChangeTiming() && isNeedCPart())
		{
			// Cシーンをアクティブ化
			if(sceneChanger.IsActive(m_partCScene) == false)
			{
				sceneChanger.SceneSetActive(m_partCScene, true);
			}
			m_state = State.C_PART;
		}
		else if(m_scoutPartB != null && m_scoutPartB.IsEnd())
		{
			m_state = State.OUT;
		}
		else
		{
			BackButtonManager.Instance.BackButtonProc(gameObject, ClickSkipButton);
		}
	}

	/**
	 * Cパート.
	 */
	private void procCPart()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;
		// Bシーンを非アクティブ化
		if(sceneChanger.IsActive(m_partBScene))
		{
			sceneChanger.SceneSetActive(m_partBScene, false);
			m_scoutPartB = null;
		}

		// 終了判定.
		if(m_scoutPartC != null && m_scoutPartC.IsEnd())
		{
			m_state = State.OUT;
		}
		else
		{
			BackButtonManager.Instance.BackButtonProc(gameObject, ClickSkipButton);
		}
	}

	/**
	 * アウト.
	 */
	private void procOut()
	{
		// While a post is in progress the fade-out is held back; it resumes on unpause.
		if (mIsPause) {
			return;
		}

		// Turns the post trigger off before the 0.25 s fade-out starts.
		if (mPostTrigger != null) mPostTrigger.IsActive = false;

		Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f, false);
		m_state = State.TERM;
	}

	/**
	 * 終了.
	 */
	private void procTerm()
	{
		// シーンのアクティブ終了
		endScene();

		m_state = State.IDLE;
	}	

	/**
	 * Aパート初期化処理
	 */
	private IEnumerator initApart()
	{
		// Waits for the A scene to load, picks the A effect from all results, prepares the A
		// controller, and then hides the scene until procIn shows it.
		m_initEndPartA = false;

		SceneChanger sceneChanger = SceneChanger.Instance;
		while(sceneChanger.IsLoaded(m_partAScene) == false)
		{	//	Aパートロードは数フレームかかるので終わるまで待つ
			yield return false;
		}

		// 制御スクリプトを取得.
		GameObject scene = sceneChanger.GetScene(m_partAScene);
		if(scene != null)
		{
			m_scoutPartA = scene.GetComponent<ScoutDirectorPartAScene>();
		}

		if(m_scoutPartA != null)
		{
			//	Aパートで演出するエフェクトの決定
			var scout_effect = ScoutDirectorPartAScene.Effect.NON;
			{
				var scout_effect_data = new List<ScoutDirectorController.ScoutEffectDataSet>();
				// Builds one candidate for each PC or max footballer result that has effect data.
				// If m_results is null or has no such results, the list stays empty and the effect
				// is NON.
				if (m_results != null) {
					for (var i = 0; i < m_results.Count; i++) {
						// データ作成
						OwnedFootballerData tmp_data = null;
						if (m_results[i].target_type == ScoutScene.TargetTypePcFootballer)
						{
							tmp_data = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, m_results[i].target_value);
							tmp_data.SetupMyTeam(OwnedFootballerData.LEVEL_1);
						}
						else if (m_results[i].target_type == ScoutScene.TargetTypeMaxFootballer)
						{
							var max_data = MaxFootballerDataManager.Get(m_results[i].target_value);
							if (max_data != null) {
								tmp_data = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, max_data.pc_footballer_id);
								tmp_data.SetupMaxFootballer(max_data);
							}
							max_data = null;
						}

						// エフェクトを取得
						if (tmp_data != null) {
							if (tmp_data.commonData != null) {
								ScoutEffectData scout_effect_data_value;
								// Effect data is keyed by rarity and specialty. Results without a
								// matching entry add no candidate.
								if (ScoutEffectDataManager.TryGetScoutEffectData(tmp_data.commonData.rarity_id, tmp_data.commonData.other_pc_footballers_specialty_id, out scout_effect_data_value)) {
									scout_effect_data.Add(new ScoutDirectorController.ScoutEffectDataSet(tmp_data.footballer_id, scout_effect_data_value));
								}
							}

							tmp_data.pcData = null;
							tmp_data.commonData = null;
							tmp_data.dynamicData = null;
							tmp_data.levelData = null;
							tmp_data = null;
						}
					}
				}

				//	選出データからエフェクト種別を選出する
				scout_effect = selectScoutEffect(scout_effect_data);
			}

			// Waits for the A controller's own initialization with the chosen effect.
			yield return StartCoroutine(m_scoutPartA.Init(m_targetType, m_targetValue, scout_effect));
		}

		// The scene stays inactive after preparation; procIn activates it.
		if(sceneChanger.IsActive(m_partAScene))
		{
			sceneChanger.SceneSetActive(m_partAScene, false);
		}

		m_initEndPartA = true;
	}

	/**
	 * Bパート初期化処理
	 */
	private IEnumerator initBpart()
	{
		// Same pattern as initApart, without choosing an effect: wait for the load, initialize the
		// controller, hide the scene, then set the flag.
		m_initEndPartB = false;

		SceneChanger sceneChanger = SceneChanger.Instance;
		while(sceneChanger.IsLoaded(m_partBScene) == false)
		{
			yield return false;
		}

		// 制御スクリプトを取得.
		GameObject scene = sceneChanger.GetScene(m_partBScene);
		if(scene != null)
		{
			m_scoutPartB = scene.GetComponent<ScoutDirectorPartBScene>();
		}

		if(m_scoutPartB != null)
		{
			// インスタンスの初期化処理.
			yield return StartCoroutine(m_scoutPartB.Init(m_targetType, m_targetValue));
		}

		if(sceneChanger.IsActive(m_partBScene))
		{
			sceneChanger.SceneSetActive(m_partBScene, false);
		}

		m_initEndPartB = true;
	}

	/**
	 * Cパート初期化処理
	 */
	private IEnumerator initCpart()
	{
		// Started only when isNeedCPart holds, so m_results has at least two entries here.
		m_initEndPartC = false;

		SceneChanger sceneChanger = SceneChanger.Instance;
		while(sceneChanger.IsLoaded(m_partCScene) == false)
		{
			yield return false;
		}

		// 制御スクリプトを取得.
		GameObject scene = sceneChanger.GetScene(m_partCScene);

		if(scene != null)
		{
			m_scoutPartC = scene.GetComponent<ScoutDirectorPartCScene>();
		}

		if(m_scoutPartC != null)
		{
			// A base Init, then one frame, then each result from index 1 on is added. The first
			// result has already been shown by the A and B parts.
			m_scoutPartC.Init();
			yield return false;

			// インスタンスの初期化処理.
			for (int i = 1; i < m_results.Count; i++) // ガチャの２枚目以降を初期化
			{
				yield return StartCoroutine (m_scoutPartC.Init (m_results[i].target_type, m_results[i].target_value));
			}
		}

		if(sceneChanger.IsActive(m_partCScene))
		{
			sceneChanger.SceneSetActive(m_partCScene, false);
		}

		m_initEndPartC = true;
	}
	
	private void endScene()
	{
		SceneChanger sceneChanger = SceneChanger.Instance;
		// Runs only once per run. For each scene: if it is active, it is deactivated. If it is
		// loaded but inactive, for example because the controller ended during preparation, it
		// first gets SuicidePermit and is then deactivated. The callback comes last.
		if(!m_term)
		{
			m_term = true;

			// Aパート終了処理.
			if(sceneChanger != null)
			{
				GameObject scene = null;
				if(sceneChanger.IsActive(m_partAScene))
				{
					sceneChanger.SceneSetActive(m_partAScene, false);
				}
				else if((scene = sceneChanger.GetScene(m_partAScene)) != null)
				{	// 初期化中にコントローラが消された場合の対応コード
					ScoutDirectorPartAScene scp = scene.GetComponent<ScoutDirectorPartAScene>();
					if(scp != null) { scp.SuicidePermit(); }

					sceneChanger.SceneSetActive(m_partAScene, false);
				}
				m_scoutPartA = null;
			}

			// Bパート終了処理.
			if(sceneChanger != null)
			{
				GameObject scene = null;
				if(sceneChanger.IsActive(m_partBScene))
				{
					sceneChanger.SceneSetActive(m_partBScene, false);
				}
				else if((scene = sceneChanger.GetScene(m_partBScene)) != null)
				{	// 初期化中にコントローラが消された場合の対応コード
					ScoutDirectorPartBScene spb = scene.GetComponent<ScoutDirectorPartBScene>();
					if(spb != null) { spb.SuicidePermit(); }

					sceneChanger.SceneSetActive(m_partBScene, false);
				}
				m_scoutPartB = null;
			}

			// Cパート終了処理.
			if(sceneChanger != null)
			{
				GameObject scene = null;
				if(sceneChanger.IsActive(m_partCScene))
				{
					sceneChanger.SceneSetActive(m_partCScene, false);
				}
				else if((scene = sceneChanger.GetScene(m_partCScene)) != null)
				{	// 初期化中にコントローラが消された場合の対応コード
					ScoutDirectorPartCScene spc = scene.GetComponent<ScoutDirectorPartCScene>();
					if(spc != null) { spc.SuicidePermit(); }

					sceneChanger.SceneSetActive(m_partCScene, false);
				}
				m_scoutPartC = null;
			}

			// 2Dシーン終了.
			if(sceneChanger != null)
			{
				// シーンのアクティブ終了
				GameObject scene = null;
				if(sceneChanger.IsActive(SceneChanger.SceneName.SCOUT_DIRECTOR_2D))
				{
					sceneChanger.SceneSetActive(SceneChanger.SceneName.SCOUT_DIRECTOR_2D, false);
				}
				else if((scene = sceneChanger.GetScene(SceneChanger.SceneName.SCOUT_DIRECTOR_2D)) != null)
				{	// 初期化中にコントローラが消された場合の対応コード
					ScoutDirector2DScene sd = scene.GetComponent<ScoutDirector2DScene>();
					if(sd != null) { sd.SuicidePermit(); }

					scene.GetComponent<ScoutDirector2DScene>().SuicidePermit();
					sceneChanger.SceneSetActive(SceneChanger.SceneName.SCOUT_DIRECTOR_2D, false);
				}
			}

			// コールバック処理.
			if(m_callback != null)
			{
				// Fires after every scene has been shut down.
				m_callback();
			}
		}
	}

	/**
	 * 表示クリア処理
	 */
	private void clear()
	{
		if(eTextSkip != null) { eTextSkip.text = string.Empty; }
	}

	//::::::::::::::::::::::::::::::::::::::::::::
	//:: ここまでステートマシン                 ::
	//::::::::::::::::::::::::::::::::::::::::::::

	/**
	 * Aパートが必要かのフラグ取得
	 */
	private bool isNeedAPart()
	{
		// Only a start at Part.A needs the A scene.
		return (m_part == Part.A);
	}

	/**
	 * Cパートが必要かのフラグ取得
	 */
	private bool isNeedCPart()
	{
		// m_results is set only by the list overload of Init, so the single-target overload by
		// itself never adds a C part.
		return (m_results != null && m_results.Count > 1);
	}

	/**
	 * Bパートのエフェクト背景を選出する
	 */
	private static PartB selectScoutEffectBgForPartB(OwnedFootballerData player_data)
	{
		// Returns NORMAL unless the footballer has common data, matching effect data and a mapped
		// background type.
		var part_b_bg = PartB.NORMAL;
		ScoutEffectData scout_effect_data;
		PartB part_b;
		if (
			player_data != null &&
			player_data.commonData != null &&
			ScoutEffectDataManager.TryGetScoutEffectData(player_data.commonData.rarity_id, player_data.commonData.other_pc_footballers_specialty_id, out scout_effect_data) &&
			sScoutEffectBgTypeToPartB.TryGetValue(scout_effect_data.bg_type, out part_b)
		) {
			part_b_bg = part_b;
		}
		return part_b_bg;
	}

	/**
	 * Cパートのエフェクト背景を選出する
	 */
	public static ScoutDirectorPartCScene.PartC SelectScoutEffectBgForPartC(OwnedFootballerData player_data)
	{
		// The same lookup as the B selector, mapped to the C scene's background enum. It is public
		// so that other code can pick a background per footballer.
		var part_c_bg = ScoutDirectorPartCScene.PartC.NORMAL;
		ScoutEffectData scout_effect_data;
		ScoutDirectorPartCScene.PartC part_c;
		if (
			player_data != null &&
			player_data.commonData != null &&
			ScoutEffectDataManager.TryGetScoutEffectData(player_data.commonData.rarity_id, player_data.commonData.other_pc_footballers_specialty_id, out scout_effect_data) &&
			sScoutEffectBgTypeToPartC.TryGetValue(scout_effect_data.bg_type, out part_c)
		) {
			part_c_bg = part_c;
		}
		return part_c_bg;
	}


	/**
	 * エフェクトを選出する
	 */
	private static ScoutDirectorPartAScene.Effect selectScoutEffect(List<ScoutDirectorController.ScoutEffectDataSet> eff_data_sets)
	{
		// Draws an effect for each candidate, then ranks the candidates in descending order of
		// effect enum value, rarity, specialty priority and footballer id. The top candidate's
		// effect wins, and an empty list gives NON.
		var effect = ScoutDirectorPartAScene.Effect.NON;
		
		// スカウトデータセットごとにスカウトエフェクト種別を選出する
		foreach (var scout_effect_data_set in eff_data_sets) {
			scout_effect_data_set.effect = testScoutEffect(scout_effect_data_set.eff_data);
		}
		var sorted_eff_data_sets = eff_data_sets
				.OrderByDescending((dto) => dto.effect)
				.ThenByDescending((dto) => dto.eff_data.rarity_id)
				.ThenByDescending((dto) => {
					var specialty_data = PcFootballerSpecialtiesDataManager.Get(dto.eff_data.pc_footballers_specialty_id);
					if (specialty_data == null) {
						// Missing specialty data counts as int.MaxValue, so among ties on effect
						// and rarity that candidate ranks first.
						return int.MaxValue;
					}
					return specialty_data.priority;
				})
				.ThenByDescending((dto) => dto.pc_footballer_id);
		var sorted_list = sorted_eff_data_sets.ToList();
		if (sorted_list != null && sorted_list.Count > 0) {
			effect = sorted_list[0].effect;
		}

		return effect;
	}

	/**
	 * 各種エフェクトの抽選を行う
	 */
	private static ScoutDirectorPartAScene.Effect testScoutEffect(ScoutEffectData eff_data)
	{
		// A weighted draw: with weights 70, 25 and 5 the total is 100, and a lot of 80 becomes 10
		// and then -15 at the second entry, which is then mapped. The chance for each entry
		// follows its weight, whatever the enumeration order.
		var effect = ScoutDirectorPartAScene.Effect.NON;
		
		// 確率の分母を計算する
		var prob_den = 0;
		foreach (var prob in eff_data.EffectWeights.Values) {
			prob_den += prob;
		}
		// The integer Range excludes the maximum, so lot is between 0 and prob_den-1. When every
		// weight is zero, or there are none, nothing ever goes below zero and the result stays
		// NON.
		var lot = UnityEngine.Random.Range(0, prob_den);
		foreach (var set in eff_data.EffectWeights) {
			lot -= set.Value;
			if (lot < 0) {
				ScoutDirectorPartAScene.Effect part_a_eff;
				if (sScoutEffectTypeToPartAEffect.TryGetValue(set.Key, out part_a_eff)) {
					effect = part_a_eff;
				}

				break;
			}
		}
		return effect;
	}

	/**
	 * Aパートのエフェクト別シューズテクスチャIDを取得する
	 */
	public static Scout.Footballer.SHOES_TEX SelectScoutEffectShoesTex(ScoutDirectorPartAScene.Effect effect)
	{
		// Maps the A effect to a shoe texture, with NORMAL as the fallback.
		var shoes_tex = Scout.Footballer.SHOES_TEX.NORMAL;
		
		Scout.Footballer.SHOES_TEX part_a_shoes_tex;
		if (sPartAEffectToShoesTex.TryGetValue(effect, out part_a_shoes_tex)) {
			shoes_tex = part_a_shoes_tex;
		}

		return shoes_tex;
	}
}
