/*
 * Runs a free-kick minigame as a per-frame state machine. The player flicks from the ball, the
 * flick becomes an impulse on the ball's Rigidbody, and swipes during flight add curve. The public
 * grade methods (Goal, Good, Great, Exellent, Miss, TouchObstacle) set the outcome, which
 * goto_result scores through the MiniGameManager. OnEnable loads tuning tables from master data in
 * SetupMasterTable, then initialize builds the flick trail, stadium, kicker, keeper and target
 * before reset starts the first shot. m_level rises with each target hit and picks rows of
 * weighted lottery tables that place the ball and set the target's size, speed and height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using MiniGame;
using DataBase;
using PlayerAvatar;

/// <summary>
/// Sits on the scene root; transform.Find expects children named MiniGameManager and Game, and
/// under Game the Ball, its effect emitter and FreeKickMainCamera.
/// </summary>
public class FreeKickScene : SceneBaseInMenuCommon
{
	public FreeKick.Ball e_Ball;
	public FreeKick.Keeper e_Keeper;
	public FreeKick.Kicker e_Kicker;
	public FreeKick.Target e_Target;
	public FreeKick.HitMark e_HitMark;
	/// <summary>
	/// Passed by ref to StadiumManager.InstantiateStadium in initialize, so that call may change it
	/// before OnEnable uses it for fog and ambient light.
	/// </summary>
	public int e_StadiumId = 12;
	/// <summary>
	/// The three keeper ids are defaults; initialize copies them into a local array, replaces them
	/// with sponsor keepers or randomly chosen owned goalkeepers, and passes the result to
	/// e_Keeper.Init.
	/// </summary>
	public int e_KeeperS_FootballerId;
	public int e_KeeperM_FootballerId;
	public int e_KeeperL_FootballerId;

	[Range(0.2f, 1.0f)]
	[SerializeField]
	public float e_FlickTimeLimit = 0.2f;

	[Range(45.0f, 90.0f)]
	[SerializeField]
	public float e_FlickAngleLimit = 75.0f;

	/// <summary>
	/// Screen-space size used for the touch ring and for the pickup circle test around the ball's
	/// projected position in flick_judgment.
	/// </summary>
	public float e_BallRange = 256;

	[Range(45.0f, 180.0f)]
	[SerializeField]
	public float e_FlickPerspective = 72.0f;

	[Range(0.0f, 1.5f)]
	[SerializeField]
	public float e_ApproachSmoothTime = 1.05f;

	[Range(5.0f, 10.0f)]
	[SerializeField]
	public float e_KeeperResponseNear = 7.5f;

	[Range(1.0f, 3.5f)]
	[SerializeField]
	public float e_PerformanceTime = 1.5f;

	[Range(1.0f, 3.5f)]
	[SerializeField]
	public float e_ResultTime = 1.5f;

	/// <summary>
	/// Aim point for the ball's facing, the camera placement and the flick direction, in the same
	/// space as the ball's local position.
	/// </summary>
	public Vector3 e_GoalPosition = new Vector3(52.45f, 0.0f, 0.0f);

	/// <summary>
	/// Length of the kick impulse; flick_judgment normalises the direction first, so flick speed
	/// does not change the shot's strength.
	/// </summary>
	public float e_BallSpeed = 15.5f;

	/// <summary>
	/// Divisor for swipe distance in the non-fixed curve mode; a swipe delta of 98 gives a force of
	/// length 5.
	/// </summary>
	public float e_BallCurveFactor = 19.6f;

	/// <summary>
	/// When true, each completed swipe in flight adds a curve force of length e_CurvePower; when
	/// false, swipe deltas add force in proportion to their distance.
	/// </summary>
	public bool e_CurvePowerFixed = true;

	public float e_CurvePower = 30.0f;

	/// <summary>
	/// Indexed by VARIATION, so the order must stay CENTER, HALF_LEFT, HALF_RIGHT, LEFT, RIGHT; the
	/// wider spots in z also sit further back in x.
	/// </summary>
	public readonly Vector3[] e_BallPosition = { new Vector3(15.0f, 0.1f, 0.0f),    new Vector3(16.25f, 0.1f, -7.5f),new Vector3(16.25f, 0.1f, 7.5f),
                                        new Vector3(17.5f, 0.1f, -15.0f),  new Vector3(17.5f, 0.1f, 15.0f), };

	/// <summary>
	/// Indexed by the chance-ball lottery result; a null entry or an index past the end leaves the
	/// current material.
	/// </summary>
	public Material[] e_BallMaterial = new Material[2];

	/// <summary>
	/// After apply_difficulty the camera sits this far behind the ball on the ball-to-goal line, at
	/// height e_CameraHeight.
	/// </summary>
	public float e_CameraOffset = 15.0f;

	public float e_CameraHeight = 2.0f;

	/// <summary>
	/// Enables turning the camera toward the ball in KICK and the FollowCamera component once the
	/// ball is struck.
	/// </summary>
	public bool e_FollowCamera = true;

	[Range(0.0f, 1.0f)]
	[SerializeField]
	public float e_FadeBlankTime = 0.5f;

	public readonly Vector3 e_TargetPosition = new Vector3(52.4f, 1.175f, 0.0f);

	/// <summary>
	/// Per-level base speed pushed to the target on every Update; levels beyond the array are
	/// skipped.
	/// </summary>
	public readonly float[] e_TargetBaseSpeed = { 0.0f, 0.0f, 0.001f, 0.002f, 0.005f, };

	/// <summary>
	/// Indexed by the size lottery column; column 3 is a small target that also moves, through
	/// e_TargetMove.
	/// </summary>
	public readonly FreeKick.Target.Size[] e_TargetSize = { FreeKick.Target.Size.LARGE,   FreeKick.Target.Size.MIDDLE,
                                                    FreeKick.Target.Size.SMALL,   FreeKick.Target.Size.SMALL, };

	public readonly bool[] e_TargetMove = { false, false, false, true, };

	/// <summary>
	/// Height given to a flick that spans the whole space above its start point; shorter flicks get
	/// a proportional share as the upward part of the aim.
	/// </summary>
	public float e_KickerGoalBarHeight = 12.25f;

	public enum CUSTOM_MODE
	{
		OFF,
		ON,
	};

	/// <summary>
	/// ON bypasses the lotteries and re-applies e_Variation on every set_level call.
	/// </summary>
	public CUSTOM_MODE e_Custom = CUSTOM_MODE.OFF;

	public enum VARIATION
	{
		CENTER,
		HALF_LEFT,
		HALF_RIGHT,
		LEFT,
		RIGHT,
		NUM,
	};

	/// <summary>
	/// Ball spot used in custom mode; OnValidate restores the current m_variation if the inspector
	/// sets an out-of-range value.
	/// </summary>
	public VARIATION e_Variation = VARIATION.CENTER;

	/// <summary>
	/// Each shot runs FLICK, KICK, PERFORMANCE and RESULT, then either FADE_OUT and FADE_IN back to
	/// FLICK or END once the manager reports game over; IDLE only opens the first shot.
	/// </summary>
	enum STATE
	{
		IDLE,
		FLICK,
		KICK,
		PERFORMANCE,
		RESULT,
		FADE_OUT,
		FADE_IN,
		END,
		NUM,
	};

	[NonSerialized]
	private STATE m_state = STATE.IDLE;

	public static Sound.SE SE_WHISTLE_START = Sound.SE.ID_012;
	public static Sound.SE SE_WHISTLE_END = Sound.SE.ID_013;
	public static Sound.SE SE_SHOOT = Sound.SE.ID_014;
	public static Sound.SE SE_BOUND_POST = Sound.SE.ID_019;
	public static Sound.SE SE_HIT_TARGET = Sound.SE.ID_029;
	public static Sound.SE SE_SAVING = Sound.SE.ID_032;
	public static Sound.SE SE_BOUND = Sound.SE.ID_032;
	public static Sound.SE SE_MARVELLOUS = Sound.SE.ID_033;

	/// <summary>
	/// Sponsor setting data loaded in SetupMasterTable; null when no campaign schedule or matching
	/// data is found.
	/// </summary>
	[NonSerialized]
	public DailyTrainingAdvertisesData ADVERTISE_DATA = null;
	/// <summary>
	/// When filled, initialize uses these sponsor footballers' ids and uniform items instead of
	/// owned players or the default ids.
	/// </summary>
	public List<Footballers> ADVERTISE_KEEPER = null;
	public List<Footballers> ADVERTISE_KICKER = null;
	private int MINIGAME_TYPE_FREE_KICK = 4;
    /// <summary>
    /// Percent weights for the chance-ball roll; the defaults give index 0 for rolls 0 to 89 and
    /// index 1 for rolls 90 to 99.
    /// </summary>
    public int[] CHANCE_BALL_LOTTERY = { 90, 10, };
    /// <summary>
    /// Each row is one level, chosen by m_level, and each column a weight. A roll from 0 to 99 is
    /// reduced by the weights in turn and the column where it drops below zero wins.
    /// SetupMasterTable rebuilds these tables from master data.
    /// </summary>
    public int[][] TARGET_SIZE_LOTTERY =
    {
        new[]{100,0,0},
        new[]{60, 40,0},
        new[]{0, 100,0},
        new[]{0, 80,20 },
        new[]{0, 0,100 },
    };
	/// <summary>
	/// Columns map directly to FreeKick.Target.Speed values by their integer order.
	/// </summary>
	public readonly int[][] TARGET_SPEED_LOTTERY =
	{
		new[]{100,0,0},
		new[]{70, 30,0},
		new[]{0, 100,0},
		new[]{0, 75, 25 },
		new[]{0, 0,100 },
	};
    public int[][] TARGET_POS_LOTTERY =
    {
        new[]{100,0,0},
        new[]{70, 30,0},
        new[]{0, 100,0},
        new[]{0, 65, 35 },
        new[]{0, 0,100 },
    };
    /// <summary>
    /// Columns follow VARIATION order; at level 1 a roll of 60 gives 60-50=10, then 10-25=-15, so
    /// HALF_LEFT is chosen.
    /// </summary>
    public int[][] BALL_POS_LOTTERY =
    {
        new[]{100,0,0,0,0},
        new[]{50, 25,25,0,0 },
        new[]{0, 50,50,0,0 },
        new[]{0, 20,20,30,30 },
        new[]{0, 0,0,50,50 },
    };
    public int[][] KEEPER_LEVEL_LOTTERY =
    {
        new[]{100,0,0,0,0},
        new[]{0,100,0,0,0},
        new[]{0,0,100,0,0},
        new[]{0,0,0,100,0},
        new[]{0,0,0,0,100},
	};
	/// <summary>
	/// Score multiplier indexed by the chance-ball result.
	/// </summary>
	public int[] CHANCE_MAGNIFICATION_TBL = { 1, 2 };
	/// <summary>
	/// Indexed in goto_result: 0 for a miss, 1 for a goal without a target grade, otherwise the
	/// grade's integer value plus one.
	/// </summary>
	public int[] FREE_KICK_POINT_TBL = { 0, 1, 5, 10, 20 };
	/// <summary>
	/// Indexed by combo count minus one in goto_result.
	/// </summary>
	public int[] FREE_KICK_COMBO_POINT_TBL = { 0, 0, 0, 0, 0 };

	//---------------------------------------------------------------
	//	Config Arrangement
	//---------------------------------------------------------------
	[Serializable]
	public class ColliderInfo
	{
		public String name;
		public bool sphere;
		public Vector3 center;
		public float radius;
	}
	[SerializeField]
	public ColliderInfo[] COLLIDER_INFO;

	/// <summary>
	/// Setting ids requested from the daily training master data; each entry after
	/// KEERPER_S_LEVEL_LOW takes the next consecutive value.
	/// </summary>
	private enum SETTING_TYPE
	{
		CHANCE_LOTTERY = 1,
		CHANCE_MAGNIFICATION = 2,
		POINT = 4,
		COMBO_POINT = 5,

		KEERPER_S_LEVEL_LOW = 0 + 114,
		KEERPER_S_LEVEL_MIDDLE,
		KEERPER_S_LEVEL_HIGH,
		KEERPER_L_LEVEL_LOW,
		KEERPER_L_LEVEL_HIGH,

		TARGET_SIZE_LARGE_RATE,
		TARGET_SIZE_MIDDLE_RATE,
		TARGET_SIZE_SMALL_RATE,
		TARGET_SIZE_SMALL_MOVE_RATE,

		TARGET_HEIGHT_LOW_RATE,
		TARGET_HEIGHT_MIDDLE_RATE,
		TARGET_HEIGHT_HIGH_RATE,

		KICK_POINT_CENTER,
		KICK_POINT_CENTER_LEFT,
		KICK_POINT_CENTER_RIGHT,
		KICK_POINT_LEFT,
		KICK_POINT_RIGHT,
	}

	//---------------------------------------------------------------
	//	BuckUp Parametor
	//---------------------------------------------------------------
	private readonly string FLICK_LOCUS_PREFAB = "Scene/Minigame/FreeKick/Prefab/FlickLocus";

	private readonly string MINIGAME_MANAGER_PREFAB = "Scene/Minigame/MiniGameManager";
	private readonly string MINIGAME_MANAGER_NAME = "MiniGameManager";
	private readonly string GAME_NAME = "Game";
	private readonly string BALL_EFFECT_NAME = "Ball/Effect Emitter BallEffect";
	private readonly string BALL_NAME = "Ball";
	private readonly string MAIN_CAMERA_NAME = "FreeKickMainCamera";
	private readonly string FIELD_NAME = "Field 1";
	//---------------------------------------------------------------
	//	BuckUp Parametor
	//---------------------------------------------------------------
	private Vector3 m_ball_distnation = Vector3.zero;
	/// <summary>
	/// Velocity state that SmoothDamp carries between KICK frames; cleared before each shot.
	/// </summary>
	private Vector3 m_camera_velocity = Vector3.zero;
	private MiniGameManager m_minigame_manager = null;
	private GameObject m_ball = null;
	private GameObject m_ball_effect = null;
	private Renderer m_ball_renderer = null;
	private Camera m_main_camera = null;
	/// <summary>
	/// (ca.ce)(-1) is the cleared value at the start of each shot; m_grade_old lets goto_result
	/// score only when the grade differs from the last scored one.
	/// </summary>
	private ca.ce m_grade = (ca.ce)(-1);
	private ca.ce m_grade_old = (ca.ce)(-1);
	private VARIATION m_variation = VARIATION.CENTER;
	private int m_level = 0;
	private int m_preferred_foot = 0;
	private Flick m_flick = null;
	private FreeKick.FlickLocus m_flick_locus = null;
	/// <summary>
	/// Chance-ball lottery index, used for the ball material, the chance flag and the score
	/// multiplier.
	/// </summary>
	private int m_chance_ball = 0;
	private bool m_target_move = false;
	/// <summary>
	/// Cleared by TouchObstacle so later swipes stop adding curve; set again at each kick.
	/// </summary>
	private bool m_curve = true;
	private bool m_goal = false;
	/// <summary>
	/// Makes FADE_IN set up the next shot only on its first frame.
	/// </summary>
	private bool m_request_set = false;
	private float m_delta_time = 0f;
	private float m_proc_time = 0f;
	private float m_flick_time = 0f;
	public bool e_Reset = false;
	/// <summary>
	/// Set on every Update and cleared at the end of initialize, so exitScene destroys this
	/// component only after at least one Update has run since enabling.
	/// </summary>
	private bool m_destroy = false;

	//---------------------------------------------------------------
	//	Member Method.
	//---------------------------------------------------------------


	void Awake()
	{
		// Creating or finding the MiniGameManager child here lets initialize, which runs from
		// OnEnable after Awake, parent the flick trail under it.
		InitMiniGameManager();

		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.FREE_KICK, this);

		ActivateScene(false, false);
	}

	void Update()
	{
		m_destroy = true;
		m_delta_time = Time.deltaTime;

		// While a fade runs or the game is paused, timing stops and an unfinished flick trail is
		// cleared from the screen.
		if (Fader.Instance.IsFade() || Time.timeScale == 0.0f)
		{
            if (m_flick_locus != null)
            {
                if (m_state == STATE.IDLE || m_state == STATE.FLICK)
                {
                    m_flick_locus.Reset();
                }
            }

			return;
		}

		m_proc_time += m_delta_time;

		if (e_Target != null && e_TargetBaseSpeed.Length > m_level)
		{
			e_Target.SetBaseSpeed(e_TargetBaseSpeed[m_level]);
		}

		switch (m_state)
		{
			case STATE.IDLE: proc_idle(); break;
			case STATE.FLICK: proc_flick(); break;
			case STATE.KICK: proc_kick(); break;
			case STATE.PERFORMANCE: proc_performance(); break;
			case STATE.RESULT: proc_result(); break;
			case STATE.FADE_OUT: proc_fade_out(); break;
			case STATE.FADE_IN: proc_fade_in(); break;
			case STATE.END: proc_end(); break;
		}
	}

	void OnApplicationQuit()
	{
		Destroy(this);
	}

	void OnEnable()
	{
		// Master tables load before initialize because initialize reads ADVERTISE_KICKER and
		// ADVERTISE_KEEPER.
		SetupMasterTable();
		initialize();
		FogManager.mInstance.SetFogFromStadiumID(e_StadiumId);
		AmbientLightManager.mInstance.SetAmbientLightFromStadiumID(e_StadiumId);
	}

	public override void SetActive(bool active)
	{
		// Deactivation restores default fog and ambient light, tears down scene objects and
		// removes this object's back-button registration.
		gameObject.SetActive(active);

		if (!active)
		{
			FogManager.mInstance.SetDefault();
			AmbientLightManager.mInstance.SetDefault();
			exitScene();
			if (m_minigame_manager != null)
			{
				m_minigame_manager.BackBtnManDeleteRegObj(active);
			}
		}
	}

	void OnValidate()
	{
		if (e_Variation < 0 || e_Variation >= VARIATION.NUM)
		{
			e_Variation = m_variation;
		}
	}

	void initialize()
	{
		AvatarGenerator.Instance.GenerateEnable = false;
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.HIDE);

		m_proc_time = 0f;
		m_state = STATE.IDLE;
		m_grade = (ca.ce)(-1);
		m_grade_old = (ca.ce)(-1);
		m_variation = VARIATION.CENTER;
		m_level = 0;
		m_preferred_foot = 0;
		m_ball_distnation = Vector3.zero;
		m_camera_velocity = Vector3.zero;

		GameObject item = Instantiate(Resources.Load(FLICK_LOCUS_PREFAB)) as GameObject;
		if (item != null)
		{
			m_flick_locus = item.GetComponent<FreeKick.FlickLocus>();
			if (m_flick_locus != null)
			{
				m_flick = m_flick_locus.eFlick;
				if (m_flick != null)
				{
					m_flick.Init();
				}
				m_flick_locus.Reset();
				// Parented under the MiniGameManager child, which Awake's InitMiniGameManager
				// makes sure exists.
				m_flick_locus.transform.SetParent(this.transform.Find(MINIGAME_MANAGER_NAME).gameObject.transform, false);
				m_flick_locus.gameObject.SetActive(true);
			}
		}

		GameObject g = transform.Find(GAME_NAME).gameObject;
		if (g != null)
		{
			StadiumManager.InstantiateStadium(ref e_StadiumId);

			m_ball_effect = g.transform.Find(BALL_EFFECT_NAME).gameObject;
			if (m_ball_effect != null)
			{
				m_ball_effect.SetActive(false);
			}

			m_ball = g.transform.Find(BALL_NAME).gameObject;
			m_main_camera = g.transform.Find(MAIN_CAMERA_NAME).GetComponent<Camera>();
			m_ball_renderer = m_ball.transform.GetComponent<Renderer>();
		}

		//スポンサーの情報があれば装備品リストを設定する
		if (e_Kicker != null)
		{
			// Only the first sponsor kicker is used; without one the kicker gets -1 and no
			// uniform.
			if (ADVERTISE_KICKER != null && ADVERTISE_KICKER.Count > 0)
			{
				UniformItemSet uniform_set = new UniformItemSet();
				uniform_set.shirt_item_id = ADVERTISE_KICKER[0].shirt_item_id;
				uniform_set.pants_item_id = ADVERTISE_KICKER[0].pants_item_id;
				uniform_set.socks_item_id = ADVERTISE_KICKER[0].socks_item_id;
				uniform_set.shoes_item_id = ADVERTISE_KICKER[0].shoes_item_id;
				uniform_set.gloves_item_id = ADVERTISE_KICKER[0].gloves_item_id;

				e_Kicker.Init((FreeKick.Kicker.PreferredFoot)m_preferred_foot, ADVERTISE_KICKER[0].pc_footballer_id, uniform_set);
			}
            else
            {
                e_Kicker.Init((FreeKick.Kicker.PreferredFoot)m_preferred_foot, -1, null);
            }
            e_Kicker.gameObject.SetActive(true);
		}
		if (e_Keeper != null)
		{
			int[] keeper_footearr = { e_KeeperS_FootballerId, e_KeeperM_FootballerId, e_KeeperL_FootballerId };
			//スポンサーの情報があれば装備品リストを設定する
			if (ADVERTISE_KEEPER != null && ADVERTISE_KEEPER.Count > 0)
			{
				List<UniformItemSet> set_list = new List<UniformItemSet>();

				// j walks the sponsor list and stays on its last entry, so with two sponsor
				// keepers the three slots use entries 0, 1 and 1. Entries with id 0 keep the
				// default id and add no uniform, so set_list can be shorter than the id array.
				for (int i = 0, j = 0; i < keeper_footearr.Length; i++)
				{
					if (ADVERTISE_KEEPER[j].pc_footballer_id != 0)
					{
						UniformItemSet uniform_set = new UniformItemSet();
						uniform_set.shirt_item_id = ADVERTISE_KEEPER[j].shirt_item_id;
						uniform_set.pants_item_id = ADVERTISE_KEEPER[j].pants_item_id;
						uniform_set.socks_item_id = ADVERTISE_KEEPER[j].socks_item_id;
						uniform_set.shoes_item_id = ADVERTISE_KEEPER[j].shoes_item_id;
						uniform_set.gloves_item_id = ADVERTISE_KEEPER[j].gloves_item_id;

						set_list.Add(uniform_set);

						keeper_footearr[i] = ADVERTISE_KEEPER[j].pc_footballer_id;
					}
					if (j < (ADVERTISE_KEEPER.Count - 1))
					{
						j++;
					}
				}
							
				e_Keeper.Init(keeper_footearr, set_list.ToArray());
			}
			else
			{
				//所持しているキーパーからランダムに選定
				if (GameStateManager.mOwnedFootballerData != null)
				{
					List<int> myKeeperId = new List<int>();
					if (myKeeperId != null)
					{
						foreach (OwnedFootballerData p in GameStateManager.mOwnedFootballerData.mValue.Values)
						{
							if (p != null && p.commonData != null && p.commonData.position_id == Player.category.GK)
							{
								myKeeperId.Add(p.footballer_id);
							}
						}
						if (myKeeperId.Count > 0)
						{
							// Each slot takes a random owned keeper; with at least three, the pick
							// is removed so none repeats, otherwise repeats are allowed. With no
							// owned keepers the default ids stay.
							for (int i = 0; i < keeper_footearr.Length; i++)
							{
								//所持キーパー数より使用キーパー数が多い場合重複して表示する
								int id = UnityEngine.Random.Range(0, myKeeperId.Count);
								keeper_footearr[i] = myKeeperId[id];
								if (myKeeperId.Count >= keeper_footearr.Length)
								{
									myKeeperId.Remove(keeper_footearr[i]);
								}
							}
						}
						myKeeperId = null;
					}
				}

				e_Keeper.Init(keeper_footearr);
			}

			e_Keeper.gameObject.SetActive(true);
		}

		// Shadow setup follows the creation of the field, ball, kicker and keeper it registers.
		PlaneShadow.changeLight();
		PlaneShadow.setReceiver(FIELD_NAME);

		if (m_ball_effect != null) PlaneShadow.setBallCaster(m_ball_effect.transform.parent.name);
		if (e_Kicker != null) PlaneShadow.setCaster(e_Kicker.gameObject);
		if (e_Keeper != null) PlaneShadow.setCaster(e_Keeper.gameObject);

		if (e_Target != null)
		{
			e_Target.SetBasePosition(e_TargetPosition);
			e_Target.Reset();
		}

		// Fetches the manager again and registers reset as its reset callback before the first
		// reset runs.
		InitMiniGameManager();
		if (m_minigame_manager != null)
		{
			m_minigame_manager.SetResetCallback(reset);
			m_minigame_manager.SetMenuType(MiniGame.MenuType.MINIGAME, true);
		}

		// reset starts level 0 and the touch ring on the ball; the manager then resets its own
		// state.
		reset();
		if (m_minigame_manager != null)
		{
			m_minigame_manager.Reset();
		}

		m_destroy = false;
	}

	private void InitMiniGameManager()
	{
		Transform trans = gameObject.transform.Find(MINIGAME_MANAGER_NAME);
		if (trans == null)
		{
			// A missing child is created from the prefab, parented here and renamed so later
			// transform.Find calls by name locate it.
			GameObject item = Instantiate(Resources.Load(MINIGAME_MANAGER_PREFAB)) as GameObject;
			if (item != null)
			{
				MiniGameManager mm = item.GetComponent<MiniGameManager>();
				m_minigame_manager = mm;
			}
			if (m_minigame_manager != null)
			{
				m_minigame_manager.gameObject.transform.SetParent(gameObject.transform, false);
				m_minigame_manager.gameObject.name = MINIGAME_MANAGER_NAME;
			}
		}
		else
		{
			m_minigame_manager = trans.gameObject.GetComponent<MiniGameManager>();
		}
	}

	/// <summary>
	/// Starts a fresh run with level 0, cleared grades, a forced lottery for ball spot and target,
	/// and a restarted touch ring and combo; it is also the manager's reset callback.
	/// </summary>
	private void reset()
	{
		m_proc_time = 0f;
		m_state = STATE.IDLE;
		m_minigame_manager.ResetFlick();
		m_grade = (ca.ce)(-1);
		m_grade_old = (ca.ce)(-1);
		m_level = 0;

		set_level(true);

		if (m_minigame_manager != null)
		{
			m_minigame_manager.ResetGradeEffect();
			m_minigame_manager.ResetGoalEffect();
			m_minigame_manager.SetVisibleTouchRing(false);
			m_minigame_manager.SetSizeTouchRing(new Vector2(e_BallRange, e_BallRange));
		}

		if (m_minigame_manager != null)
		{
			GameObject obj = m_ball;
			Camera main = m_main_camera;
			if (obj != null && main != null)
			{
				m_minigame_manager.StartTouchRing(obj.gameObject, main);
			}
			m_minigame_manager.InitCombo();
		}
		if (e_HitMark != null)
		{
			e_HitMark.Reset();
		}
	}

	/// <summary>
	/// Destroys the flick trail and every PlaneShadow child, inactive ones included, and re-enables
	/// avatar generation. Removal of this component and its scene registration happens only when
	/// m_destroy shows an Update has run.
	/// </summary>
	private void exitScene()
	{
		StadiumManager.SetActive(false);

		if (m_flick_locus != null)
		{
			Destroy(m_flick_locus.gameObject);
			m_flick_locus = null;
		}

		PlaneShadow.terminate();
		PlaneShadow[] shadows = transform.GetComponentsInChildren<PlaneShadow>(true);
		if (shadows != null)
		{
			for (int i = 0; i < shadows.Length; ++i)
			{
				Destroy(shadows[i].gameObject);
			}
		}
		AvatarGenerator.Instance.GenerateEnable = true;

		if (m_destroy)
		{
			m_destroy = false;
			BackButtonManager.Instance.DeleteList(this.gameObject);
			MenuCommon.Instance.ExitMenu();

			SceneChanger.Instance.DeleteScene(SceneChanger.SceneName.FREE_KICK);
			Destroy(this);
		}
	}

	private void proc_idle()
	{
		// The first shot waits at least one second in IDLE, with no fade running and the manager's
		// IsCommonStart returning false.
		if (m_minigame_manager != null && !Fader.Instance.IsFade() && !m_minigame_manager.IsCommonStart() && m_proc_time >= 1f)
		{
			m_minigame_manager.SetVisibleTouchRing(true);
			if (m_flick != null)
			{
				m_flick.Init();
			}
			m_state = STATE.FLICK;
			m_minigame_manager.FlickBarIn();
			m_flick_time = 0f;
			Sound.Play(SE_WHISTLE_START);
		}
	}

	/// <summary>
	/// Runs each frame while the player aims: a moving target advances, set_level may re-roll when
	/// e_Reset or custom mode asks, and an accepted flick starts the kick animation and switches to
	/// KICK.
	/// </summary>
	private void proc_flick()
	{
		if (m_flick != null && m_minigame_manager != null)
		{
			m_flick.LocusLockFree();
			m_minigame_manager.ResetGradePoint();

			if (m_target_move && e_Target != null)
			{
				e_Target.Move();
			}

			set_level();

			if (flick_judgment())
			{
				if (m_minigame_manager != null)
				{
					m_minigame_manager.SetVisibleTouchRing(false);
				}
				if (e_Kicker != null)
				{
					e_Kicker.Kick();
				}

				m_proc_time = 0f;
				m_state = STATE.KICK;
				m_minigame_manager.FlickBarOut();
				m_flick.LocusLock();
			}
		}
	}

	private void proc_kick()
	{
		// Until contact, a temporary clone of the camera transform looks at the ball, its angles
		// become the SmoothDamp goal, and the clone is destroyed in the same frame.
		Transform ball = m_ball.GetComponent<Transform>();

		if (e_FollowCamera)
		{
			Transform main_camera = m_main_camera.gameObject.GetComponent<Transform>();
			Transform follow = Instantiate(main_camera);
			follow.LookAt(ball);
			main_camera.localEulerAngles = Vector3.SmoothDamp(main_camera.localEulerAngles, follow.localEulerAngles, ref m_camera_velocity, e_ApproachSmoothTime);
			Destroy(follow.gameObject);
		}

		// The impulse waits for the kicker animation to report contact.
		if (e_Kicker != null && e_Kicker.IsKick())
		{
			if (m_ball_effect != null)
			{
				m_ball_effect.SetActive(true);
			}

			m_proc_time = 0f;
			m_state = STATE.PERFORMANCE;

			m_minigame_manager.FlickHandIn();

			m_grade = (ca.ce)(-1);
			m_grade_old = (ca.ce)(-1);
			m_curve = true;
			m_goal = false;

			Rigidbody body = m_ball.GetComponent<Rigidbody>();
			ForceMode mode = ForceMode.Impulse;
			body.AddForce(m_ball_distnation, mode);
			// The torque axis is the impulse with x and y swapped and one sign flipped,
			// normalised, so spin strength does not depend on e_BallSpeed.
			Vector3 right = new Vector3(m_ball_distnation.y, -m_ball_distnation.x, m_ball_distnation.z);
			body.AddTorque(Vector3.Normalize(right), mode);

			Sound.Play(SE_SHOOT);

			if (e_FollowCamera)
			{
				GameObject main_camera = m_main_camera.gameObject;
				if (main_camera != null)
				{
					main_camera.gameObject.GetComponent<FreeKick.FollowCamera>().Enable();
				}
			}

			if (m_flick != null)
			{
				m_flick.Init(false);
			}
			if (e_Keeper != null)
			{
				// The keeper receives the same impulse vector to choose its move.
				e_Keeper.Move(m_ball_distnation);
			}
		}
	}

	/// <summary>
	/// Ends the shot at Miss or goal; otherwise adds swipe curve and makes the keeper jump when the
	/// ball is near. Because Miss overwrites the grade, a target grade counts only if Goal also
	/// comes before e_PerformanceTime.
	/// </summary>
	private void proc_performance()
	{
		if (m_proc_time > e_PerformanceTime)
		{
			Miss();
		}

		if (m_grade == ca.ce.MISS || m_goal)
		{
			goto_result();
			m_minigame_manager.FlickHandOut();
		}
		else
		{
			swipe_curve();

			Transform ball = m_ball.GetComponent<Transform>();

			if (e_Keeper != null)
			{
				Transform keeper = e_Keeper.GetComponent<Transform>();
				float distance = Vector3.Distance(keeper.localPosition, ball.localPosition);
				if (distance < e_KeeperResponseNear)
				{
					e_Keeper.Jump();
				}
			}
		}
	}

	private void proc_result()
	{
		// After e_ResultTime, game over leads to the finish cut and END; otherwise the next shot
		// begins with a fade.
		if (m_minigame_manager != null && m_proc_time > e_ResultTime)
		{
			if (m_minigame_manager.IsGameOver())
			{
				m_minigame_manager.FinishCut();

				m_proc_time = 0f;
				m_state = STATE.END;
				Sound.Play(SE_WHISTLE_END);
			}
			else
			{
				m_proc_time = 0f;
				m_state = STATE.FADE_OUT;
			}
		}
	}

	/// <summary>
	/// Runs for one frame: starts a quarter-second fade-out and hands over to FADE_IN, which then
	/// runs only on frames where Fader no longer reports a fade.
	/// </summary>
	private void proc_fade_out()
	{
		Fader.Instance.FadeStart(Fader.Type.FADE_OUT, 0.25f);
		m_proc_time = 0f;
		m_state = STATE.FADE_IN;
		m_request_set = true;
	}

	/// <summary>
	/// On its first frame, sets up the next shot under the faded screen with a forced lottery at
	/// the current level; after e_FadeBlankTime it clears flick and ball data, fades in and returns
	/// to FLICK.
	/// </summary>
	private void proc_fade_in()
	{
		if (m_minigame_manager != null)
		{
			if (m_request_set)
			{
				set_level(true);
				m_grade = (ca.ce)(-1);
				m_grade_old = (ca.ce)(-1);

				m_minigame_manager.ResetGradeEffect();
				m_minigame_manager.ResetGoalEffect();
				if (e_HitMark != null)
				{
					e_HitMark.Reset();
				}
				m_request_set = false;
			}

			if (m_proc_time < e_FadeBlankTime)
			{
				return;
			}

			if (m_ball_effect != null)
			{
				m_ball_effect.SetActive(false);
			}

			m_ball_distnation = Vector3.zero;
			m_camera_velocity = Vector3.zero;

			if (m_flick != null)
			{
				m_flick.Init();
				m_flick_locus.Reset();
			}
			Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0.25f);
			m_minigame_manager.SetVisibleTouchRing(true);

			m_proc_time = 0f;
			m_state = STATE.FLICK;
			m_minigame_manager.FlickBarIn();

			m_grade = (ca.ce)(-1);
			m_grade_old = (ca.ce)(-1);
			Sound.Play(SE_WHISTLE_START);
		}
	}

	private void proc_end()
	{
		if (m_ball_effect != null)
		{
			m_ball_effect.SetActive(false);
		}
	}

	//
	// 内部的な状態に合わせてパラメータを変化する
	//
	private void set_level(bool forced = false)
	{
		// Custom mode returns here after re-applying e_Variation, so while proc_flick runs, the
		// ball and target are re-placed on every frame.
		if (e_Custom == CUSTOM_MODE.ON)
		{
			apply_difficulty(e_Variation);
			return;
		}

		// Without forced, a new roll happens only when e_Reset was set, and the flag is cleared
		// here.
		if (!forced && !e_Reset)
		{
			return;
		}

		e_Reset = false;

		// Walks the level's ball-spot row as in the lottery example; if the row sums to less than
		// 100 and the roll is never used up, m_variation keeps its previous spot.
		int random = UnityEngine.Random.Range(0, 100);
		if (BALL_POS_LOTTERY.Length > m_level)
		{
			for (int i = 0; i < BALL_POS_LOTTERY[m_level].Length; i++)
			{
				random -= BALL_POS_LOTTERY[m_level][i];
				if (random < 0)
				{
					VARIATION v = (VARIATION)i;
					switch (v)
					{
						case VARIATION.CENTER:
						case VARIATION.HALF_LEFT:
						case VARIATION.HALF_RIGHT:
						case VARIATION.LEFT:
						case VARIATION.RIGHT:
							m_variation = v;
							break;
						default:
							break;
					}
					break;
				}
			}
		}

		apply_difficulty(m_variation);
	}

	/// <summary>
	/// Places the ball at the chosen spot facing the goal with motion cleared, puts the camera
	/// behind it, and resets kicker, target, keeper and hit mark for the current level.
	/// </summary>
	private void apply_difficulty(VARIATION variation)
	{
		m_variation = variation;

		// The target lottery runs first so size, speed and height are set before e_Target.Reset
		// below.
		target_lottery();

		Vector3 camera_position;
		{
			Transform ball2 = m_ball.GetComponent<Transform>();
			ball2.localPosition = e_BallPosition[(int)variation];
			ball2.LookAt(e_GoalPosition);
			e_Ball.Reset();
			Rigidbody body = m_ball.GetComponent<Rigidbody>();
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;

			// Example: a center ball at (15, 0.1, 0) aimed at (52.45, 0, 0) faces about +x, so
			// backing 15 along its forward from zero gives about (-15, 0, 0); adding the ball
			// position and forcing height 2 puts the camera near (0, 2, 0).
			Transform look_camera = Instantiate(ball2);
			look_camera.LookAt(e_GoalPosition);
			look_camera.localPosition = Vector3.zero;
			look_camera.Translate(Vector3.forward * -e_CameraOffset);
			camera_position = ball2.localPosition + look_camera.localPosition;
			camera_position = new Vector3(camera_position.x, e_CameraHeight, camera_position.z);
			Destroy(look_camera.gameObject);

			Transform main_camera = m_main_camera.gameObject.GetComponent<Transform>();
			main_camera.localPosition = camera_position;
			main_camera.LookAt(e_GoalPosition);
			GameObject camera_obj = m_main_camera.gameObject;
			if (camera_obj != null)
			{
				// The follow camera stays off until the next kick enables it.
				camera_obj.gameObject.GetComponent<FreeKick.FollowCamera>().Disable();
			}
		}

		if (e_Kicker != null)
		{
			e_Kicker.SetPreferredFoot((FreeKick.Kicker.PreferredFoot)m_preferred_foot);
			e_Kicker.Reset();
		}

		if (e_Target != null)
		{
			e_Target.SetInternalState(m_level);
			e_Target.Reset();
		}

		if (e_Keeper != null)
		{
			e_Keeper.SetInternalState(m_level);
			e_Keeper.Reset();
		}

		if (e_HitMark != null)
		{
			e_HitMark.Reset();
		}
	}

	/// <summary>
	/// Rolls four lotteries in turn: chance ball, target size with its moving flag, target speed
	/// and target height. Each takes a fresh roll from 0 to 99 and leaves the previous value when
	/// no column is reached.
	/// </summary>
	private void target_lottery()
	{
		int random = UnityEngine.Random.Range(0, 100);
		for (int i = 0; i < CHANCE_BALL_LOTTERY.Length; i++)
		{
			random -= CHANCE_BALL_LOTTERY[i];
			if (random < 0)
			{
				m_chance_ball = i;
				if (m_ball_renderer != null && m_chance_ball < e_BallMaterial.Length && e_BallMaterial[m_chance_ball] != null)
				{
					m_ball_renderer.material = e_BallMaterial[m_chance_ball];
				}
				break;
			}
		}

		random = UnityEngine.Random.Range(0, 100);
		if (TARGET_SIZE_LOTTERY.Length > m_level)
		{
			for (int i = 0; i < TARGET_SIZE_LOTTERY[m_level].Length; i++)
			{
				random -= TARGET_SIZE_LOTTERY[m_level][i];
				if (random < 0)
				{
					// Columns past e_TargetSize keep the current size; column 3 yields SMALL with
					// e_TargetMove true, so proc_flick moves the target.
					if (i < e_TargetSize.Length)
					{
						FreeKick.Target.Size s = e_TargetSize[i];
						switch (s)
						{
							case FreeKick.Target.Size.LARGE:
							case FreeKick.Target.Size.MIDDLE:
							case FreeKick.Target.Size.SMALL:
								if (e_Target != null)
								{
									e_Target.SetSize(s);
								}
								break;
							default:
								break;
						}
					}
					if (i < e_TargetMove.Length)
					{
						m_target_move = e_TargetMove[i];
					}
					break;
				}
			}
		}

		random = UnityEngine.Random.Range(0, 100);
		if (TARGET_SPEED_LOTTERY.Length > m_level)
		{
			for (int i = 0; i < TARGET_SPEED_LOTTERY[m_level].Length; i++)
			{
				random -= TARGET_SPEED_LOTTERY[m_level][i];
				if (random < 0)
				{
					FreeKick.Target.Speed s = (FreeKick.Target.Speed)i;
					switch (s)
					{
						case FreeKick.Target.Speed.NONE:
						case FreeKick.Target.Speed.LOW:
						case FreeKick.Target.Speed.MIDDLE:
							if (e_Target != null)
							{
								e_Target.SetSpeed(s);
							}
							break;
						default:
							break;
					}
					break;
				}
			}
		}

		random = UnityEngine.Random.Range(0, 100);
		if (TARGET_POS_LOTTERY.Length > m_level)
		{
			for (int i = 0; i < TARGET_POS_LOTTERY[m_level].Length; i++)
			{
				random -= TARGET_POS_LOTTERY[m_level][i];
				if (random < 0)
				{
					FreeKick.Target.Area a = (FreeKick.Target.Area)i;
					switch (a)
					{
						case FreeKick.Target.Area.LOW:
						case FreeKick.Target.Area.MIDDLE:
						case FreeKick.Target.Area.HIGH:
							if (e_Target != null)
							{
								e_Target.SetArea(a);
							}
							break;
						default:
							break;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns true once, when an accepted flick has set m_ball_distnation. A release or timeout is
	/// accepted only if the flick ends upward, stays under e_FlickAngleLimit and passes
	/// IsPickupCircle for the ball's screen point; a rejected release clears the flick and its
	/// trail.
	/// </summary>
	private bool flick_judgment()
	{
		if (m_flick != null)
		{
			m_flick_locus.SetProgress(m_flick_time < e_FlickTimeLimit ? m_flick_time / e_FlickTimeLimit : 1f);

			if (m_flick.IsFlicked() || m_flick_time >= e_FlickTimeLimit)
			{
				Camera main_camera = m_main_camera;
				Vector2 flick_position = m_flick.GetFlickPosition();
				float flick_angle = m_flick.GetFlickAngle();
				Transform ball_transform = m_ball.GetComponent<Transform>();
				Vector3 ball_work = main_camera.WorldToScreenPoint(ball_transform.localPosition);

				if (flick_position.y > 0.0f && flick_angle < e_FlickAngleLimit && m_flick.IsPickupCircle(ball_work, e_BallRange))
				{
					// Two temporary ball clones give a frame facing the goal; the flick's screen
					// direction is turned into it with screen x as sideways and screen y as
					// forward, and the clones are destroyed below.
					Transform look_ball = Instantiate(ball_transform);
					Transform look_goal = Instantiate(ball_transform);
					look_goal.localPosition = e_GoalPosition;
					float magnification = e_FlickPerspective / main_camera.fieldOfView;
					look_ball.LookAt(look_goal);
					Vector3 normalize = Vector3.Normalize(m_flick.GetFlickPosition());
					normalize = new Vector3(normalize.x / magnification, 0.0f, normalize.y);
					normalize = look_ball.TransformDirection(normalize);
					// With a center ball at 15 and the goal at 52.45 on x, this distance is 37.45.
					float distnation_dis = Vector3.Distance(ball_transform.localPosition, look_goal.localPosition);

					// The upward part scales the flick's vertical travel by the room above its
					// start: a canvas 1334 tall, a start at 334 and a flick y of 400 give 12.25 *
					// 400 / 1000 = 4.9. Without a kicker the raw screen distance is used.
					float height = m_flick.GetCanvasSize().y - m_flick.GetFlickStartPosition().y;
					float goalDist = flick_position.y;
					if (e_Kicker != null)
					{
						goalDist = e_KickerGoalBarHeight * (goalDist / height);
					}
					// Stretching the flat direction by the goal distance before adding the height
					// makes height relative to the whole shot; normalising and scaling by
					// e_BallSpeed sets the impulse length.
					normalize *= distnation_dis;
					normalize = new Vector3(normalize.x, goalDist, normalize.z);
					normalize = Vector3.Normalize(normalize);
					m_ball_distnation = normalize * e_BallSpeed;

					Destroy(look_goal.gameObject);
					Destroy(look_ball.gameObject);

					m_flick.Init(false);
					m_flick_time = 0f;

					return true;
				}
				else if (m_flick.IsFlicked())
				{
					m_flick.Init();
					m_flick_time = 0f;
					m_flick_locus.Reset();
					return false;
				}
			}
			else if (m_flick.IsFlicking())
			{
				m_flick_time += m_delta_time;
				return false;
			}
			else if (!m_flick.IsTouching())
			{
				m_flick.Init();
			}
		}

		// A finished touch that did not become a flick clears the flick and its trail.
		if (m_flick.IsTouched())
		{
			m_flick.Init();
			m_flick_time = 0f;
			m_flick_locus.Reset();
		}

		return false;
	}

	/// <summary>
	/// During flight, turns swipes into sideways or downward forces while m_curve is set; screen x
	/// maps to negative world z and screen y to world y, and any upward part is dropped.
	/// Init(false) consumes each handled swipe.
	/// </summary>
	private void swipe_curve()
	{

		if (m_flick != null)
		{
			if (e_CurvePowerFixed)
			{
				if (m_flick.IsFlicked())
				{
					if (m_curve)
					{
						Vector2 delta_position = m_flick.GetDeltaPosition();
						Vector3 curve_velocity = Vector3.Normalize(delta_position);
						curve_velocity = new Vector3(0.0f, curve_velocity.y, -curve_velocity.x);
						// The direction is unit length here, so the force has length e_CurvePower
						// before the upward part is dropped, e.g. 30 sideways for a horizontal
						// swipe.
						curve_velocity *= e_CurvePower;
						if (curve_velocity.y > 0.0f)
						{
							curve_velocity.y = 0.0f;
						}

						Rigidbody body = m_ball.GetComponent<Rigidbody>();
						ForceMode mode = ForceMode.Force;
						body.AddForce(curve_velocity, mode);
						Vector3 right = new Vector3(curve_velocity.y, -curve_velocity.x, curve_velocity.z);
						body.AddTorque(Vector3.Normalize(right), mode);
					}
					m_flick.Init(false);
				}
			}
			else if (m_flick.IsDelta())
			{
				if (m_curve)
				{
					Vector2 delta_position = m_flick.GetDeltaPosition();
					Vector3 curve_velocity = Vector3.Normalize(delta_position);
					curve_velocity = new Vector3(0.0f, curve_velocity.y, -curve_velocity.x);
					float dis = m_flick.GetDeltaDistance();

					// Example: a delta distance of 98 with a factor of 19.6 gives a force of
					// length 5 before clamping.
					curve_velocity = curve_velocity * dis / e_BallCurveFactor;
					if (curve_velocity.y > 0.0f)
					{
						curve_velocity.y = 0.0f;
					}

					Rigidbody body = m_ball.GetComponent<Rigidbody>();

					ForceMode mode = ForceMode.Force;
					body.AddForce(curve_velocity, mode);
					Vector3 right = new Vector3(curve_velocity.y, -curve_velocity.x, curve_velocity.z);
					body.AddTorque(Vector3.Normalize(right), mode);
				}
				m_flick.Init(false);
			}
		}
	}

	/// <summary>
	/// Sets MISS whatever grade was recorded; proc_performance calls it on timeout.
	/// </summary>
	public void Miss()
	{
		m_grade = ca.ce.MISS;

		if (e_Target != null)
		{
			e_Target.Stop();
		}
	}

	/// <summary>
	/// Records a goal. If the grade is below MISS, or is MISS without a goal, the grade becomes
	/// MISS with m_goal set, which goto_result scores as a plain goal; a grade above MISS is kept
	/// and only m_goal is set.
	/// </summary>
	public void Goal()
	{
		if (m_grade < ca.ce.MISS || (m_grade == ca.ce.MISS && !m_goal))
		{
			m_goal = true;
			m_grade = ca.ce.MISS;

			if (e_Target != null)
			{
				e_Target.Stop();
			}
		}
		else if (m_grade > ca.ce.MISS && !m_goal)
		{
			m_goal = true;

			if (e_Target != null)
			{
				e_Target.Stop();
			}
		}
	}

	/// <summary>
	/// Good, Great and Exellent only raise the grade, so a later lower grade never replaces a
	/// higher one; each stops the target when it applies.
	/// </summary>
	public void Good()
	{
		if (m_grade < ca.ce.GOOD)
		{
			m_grade = ca.ce.GOOD;

			if (e_Target != null)
			{
				e_Target.Stop();
			}
		}
	}

	public void Great()
	{
		if (m_grade < ca.ce.GREAT)
		{
			m_grade = ca.ce.GREAT;

			if (e_Target != null)
			{
				e_Target.Stop();
			}
		}
	}

	public void Exellent()
	{
		if (m_grade < ca.ce.EXCELLENT)
		{
			m_grade = ca.ce.EXCELLENT;

			if (e_Target != null)
			{
				e_Target.Stop();
			}
		}
	}

	/// <summary>
	/// After the ball touches an obstacle, the effect is hidden, curve from swipes is disabled for
	/// this shot and FlickHandOut is called.
	/// </summary>
	public void TouchObstacle()
	{
		if (m_ball_effect != null)
		{
			m_ball_effect.SetActive(false);
		}
		m_curve = false;
		m_minigame_manager.FlickHandOut();
		if (e_Target != null)
		{
			e_Target.Stop();
		}
	}

	/// <summary>
	/// Scores the shot and moves to RESULT. Without a goal the grade becomes MISS and the hit mark
	/// shows the ball's positions.
	/// </summary>
	private void goto_result()
	{
		if (!m_goal)
		{
			m_grade = ca.ce.MISS;
			if (e_HitMark != null)
			{
				e_HitMark.Failure();
				e_HitMark.SetPosition(e_Ball.GetPositions());
			}
		}

		// With the default table, a miss gives 0 points and a goal without a target grade gives 1;
		// other grades use their integer value plus one.
		int index = (m_grade == ca.ce.MISS) ? (m_goal ? 1 : 0) : ((int)m_grade + 1);

		int score = FREE_KICK_POINT_TBL[index];

		// MISS, GOOD, GREAT and EXCELLENT each cost one life; misses and plain goals reset the
		// combo, while target grades add one combo and raise the level.
		if (m_minigame_manager != null && m_grade != m_grade_old)
		{
			m_grade_old = m_grade;

			switch (m_grade)
			{
				case ca.ce.MISS:
					if (m_goal)
					{
						m_minigame_manager.CalcDailyTrainingMasterHash();
						m_minigame_manager.ResetCombo();
						m_minigame_manager.StartGoalEffect();
						m_minigame_manager.AddLife(-1);
					}
					else
					{
						m_minigame_manager.CalcDailyTrainingMasterHash();
						m_minigame_manager.ResetCombo();
						m_minigame_manager.StartGradeEffect(m_grade, false);
						m_minigame_manager.AddLife(-1);
					}
					break;
				case ca.ce.GOOD:
					m_level++;
					m_minigame_manager.CalcDailyTrainingMasterHash();
					m_minigame_manager.AddComboCount(1);
					m_minigame_manager.StartGradeEffect(m_grade, false);
					m_minigame_manager.AddLife(-1);
					Sound.Play(SE_HIT_TARGET);
					break;
				case ca.ce.GREAT:
					m_level++;
					m_minigame_manager.CalcDailyTrainingMasterHash();
					m_minigame_manager.AddComboCount(1);
					m_minigame_manager.StartGradeEffect(m_grade, false);
					m_minigame_manager.AddLife(-1);
					Sound.Play(SE_HIT_TARGET);
					break;
				case ca.ce.EXCELLENT:
					m_level++;
					m_minigame_manager.CalcDailyTrainingMasterHash();
					m_minigame_manager.AddComboCount(1);
					m_minigame_manager.StartGradeEffect(m_grade, false);
					m_minigame_manager.AddLife(-1);
					Sound.Play(SE_MARVELLOUS);
					break;
				default:
					break;
			}

			int combo_num = m_minigame_manager.GetComboCount();
			int combo_point = 0;
			if (combo_num > 0)
			{
				// A combo of 3 reads FREE_KICK_COMBO_POINT_TBL[2].
				combo_point = FREE_KICK_COMBO_POINT_TBL[combo_num - 1];
			}

			score = m_minigame_manager.CalcDailyTrainingScore(score, combo_point, combo_num, m_grade, m_chance_ball != 0, CHANCE_MAGNIFICATION_TBL[m_chance_ball], m_goal);

			m_minigame_manager.StartGradePoint(score);
			m_minigame_manager.AddScorePoint(score);
		}

		// The level stays at the last row every table has; with five-row tables it stops at 4.
		if (m_level >= e_TargetBaseSpeed.Length || m_level >= BALL_POS_LOTTERY.Length || m_level >= TARGET_SIZE_LOTTERY.Length || m_level >= TARGET_SPEED_LOTTERY.Length || m_level >= TARGET_POS_LOTTERY.Length)
		{
			m_level--;
		}

		if (e_HitMark != null)
		{
			e_HitMark.Enable();
		}

		GameObject main_camera = m_main_camera.gameObject;
		if (main_camera != null)
		{
			main_camera.gameObject.GetComponent<FreeKick.FollowCamera>().Disable();
		}

		m_proc_time = 0f;
		m_state = STATE.RESULT;
	}

	public float GetElapsedTimeFlick()
	{
		return m_flick_time;
	}

	/// <summary>
	/// Loads sponsor footballers for the current campaign and replaces lottery and point tables
	/// with master data, then resets both data managers.
	/// </summary>
	public void SetupMasterTable()
	{
		//広告ミニゲームのユーザー設定データの配信期間中のデータ取得
		if (DailyTrainingAdvertisesDataManager.Count == 0)
		{
			DailyTrainingAdvertisesDataManager.Instance.Load();
		}
		ADVERTISE_DATA = null;
		int campaign_type = GameConstantDataManager.Get("CAMPAIGN_TYPE_DAILY_TIE_UP_HURDLE").intValue;
		CampaignSchedulesData schedual = CampaignSchedulesDataManager.GetSchduleData(campaign_type);
		if (schedual != null)
		{
			ADVERTISE_DATA = DailyTrainingAdvertisesDataManager.GetGameSettingData(schedual.target_value);
			
			if (ADVERTISE_DATA != null)
			{
				List<Footballers> kickerData = new List<Footballers>();
				List<Footballers> keeperData = new List<Footballers>();
				//ポジション毎にPCサッカーマスターデータを取得
				if (keeperData != null && kickerData != null && ADVERTISE_DATA.pc_footballers != null)
				{
						for (int i = 0; i < ADVERTISE_DATA.pc_footballers.Count; i++)
						{
							//OwnedFootballerDataを利用することでposition_idを取得
							OwnedFootballerData data = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, ADVERTISE_DATA.pc_footballers[i].pc_footballer_id);
							if (data != null)
							{
								data.SetupMyTeam(1);
								if (data.commonData.position_id == Player.category.GK)
								{
									keeperData.Add(ADVERTISE_DATA.pc_footballers[i]);
								}
								else if (data.commonData.position_id != 0)
								{
									kickerData.Add(ADVERTISE_DATA.pc_footballers[i]);
								}
							}
						}
				}
				//設定したポジションデータからPCサッカーマスターのIDデータを取得し変数に保持
				if (kickerData != null && kickerData.Count > 0)
				{
					ADVERTISE_KICKER = new List<Footballers>();
					if (ADVERTISE_KICKER != null)
					{
						int index = ADVERTISE_DATA.GetFootBallerDataIndex();
						if (index != -1)
						{
							ADVERTISE_KICKER.Add(ADVERTISE_DATA.pc_footballers[index]);
						}
					}
				}
				if (keeperData != null && keeperData.Count > 0)
				{
					ADVERTISE_KEEPER = keeperData;
				}
			}
		}
		if (DailyTrainingAdvertisesDataManager.IsExistInstance)
		{
			DailyTrainingAdvertisesDataManager.Instance.Reset();
		}

        //ミニゲームの設定値をデータベースから取得
        if (DailyTrainingGameDataManager.Count == 0)
		{
			DailyTrainingGameDataManager.Instance.Load();
		}
		DailyTrainingGameData[] tempdata = null;

		tempdata = new DailyTrainingGameData[1];
		if (tempdata != null)
		{
			// Single-row tables are replaced only when the setting exists; otherwise the defaults
			// stay.
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.CHANCE_LOTTERY);
			if (tempdata[0] != null) CHANCE_BALL_LOTTERY = tempdata[0].status;
		}

		tempdata = new DailyTrainingGameData[1];
		if (tempdata != null)
		{
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.CHANCE_MAGNIFICATION);
			if (tempdata[0] != null) CHANCE_MAGNIFICATION_TBL = tempdata[0].status;
		}

		tempdata = new DailyTrainingGameData[1];
		if (tempdata != null)
		{
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.POINT);
			if (tempdata[0] != null) FREE_KICK_POINT_TBL = tempdata[0].status;
		}

		tempdata = new DailyTrainingGameData[1];
		if (tempdata != null)
		{
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.COMBO_POINT);
			if (tempdata[0] != null) FREE_KICK_COMBO_POINT_TBL = tempdata[0].status;
		}

		tempdata = new DailyTrainingGameData[5];
		if (tempdata != null)
		{
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KEERPER_S_LEVEL_LOW);
			tempdata[1] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KEERPER_S_LEVEL_MIDDLE);
			tempdata[2] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KEERPER_S_LEVEL_HIGH);
			tempdata[3] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KEERPER_L_LEVEL_LOW);
			tempdata[4] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KEERPER_L_LEVEL_HIGH);

			// Multi-setting tables are transposed: setting j becomes column j and its status[i]
			// becomes row i, one row per level. Each status needs at least five entries, and a
			// missing setting leaves zeros in its column.
			KEEPER_LEVEL_LOTTERY = new int[5][];
			if (KEEPER_LEVEL_LOTTERY != null)
			{
				for (int i = 0; i < KEEPER_LEVEL_LOTTERY.Length; ++i)
				{
					KEEPER_LEVEL_LOTTERY[i] = new int[tempdata.Length];
					for (int j = 0; j < tempdata.Length; ++j)
					{
						if (tempdata[j] != null) KEEPER_LEVEL_LOTTERY[i][j] = tempdata[j].status[i];
					}
				}
			}
		}

		tempdata = new DailyTrainingGameData[3];
		if (tempdata != null)
		{
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.TARGET_HEIGHT_LOW_RATE);
			tempdata[1] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.TARGET_HEIGHT_MIDDLE_RATE);
			tempdata[2] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.TARGET_HEIGHT_HIGH_RATE);

			TARGET_POS_LOTTERY = new int[5][];
			if (TARGET_POS_LOTTERY != null)
			{
				for (int i = 0; i < TARGET_POS_LOTTERY.Length; ++i)
				{
					TARGET_POS_LOTTERY[i] = new int[tempdata.Length];
					if (TARGET_POS_LOTTERY[i] != null)
					{
						for (int j = 0; j < tempdata.Length; ++j)
						{
							if (tempdata[j] != null) TARGET_POS_LOTTERY[i][j] = tempdata[j].status[i];
						}
					}
				}
			}
		}

		tempdata = new DailyTrainingGameData[4];
		if (tempdata != null)
		{
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.TARGET_SIZE_LARGE_RATE);
			tempdata[1] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.TARGET_SIZE_MIDDLE_RATE);
			tempdata[2] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.TARGET_SIZE_SMALL_RATE);
			tempdata[3] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.TARGET_SIZE_SMALL_MOVE_RATE);

			// This rebuild has four columns, one per size setting, so column 3 can pick the moving
			// small target.
			TARGET_SIZE_LOTTERY = new int[5][];
			if (TARGET_SIZE_LOTTERY != null)
			{
				for (int i = 0; i < TARGET_SIZE_LOTTERY.Length; ++i)
				{
					TARGET_SIZE_LOTTERY[i] = new int[tempdata.Length];
					if (TARGET_SIZE_LOTTERY[i] != null)
					{
						for (int j = 0; j < tempdata.Length; ++j)
						{
							if (tempdata[j] != null) TARGET_SIZE_LOTTERY[i][j] = tempdata[j].status[i];
						}
					}
				}
			}
		}

		tempdata = new DailyTrainingGameData[5];
		if (tempdata != null)
		{
			tempdata[0] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KICK_POINT_CENTER);
			tempdata[1] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KICK_POINT_CENTER_LEFT);
			tempdata[2] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KICK_POINT_CENTER_RIGHT);
			tempdata[3] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KICK_POINT_LEFT);
			tempdata[4] = getGameSettingData(MINIGAME_TYPE_FREE_KICK, SETTING_TYPE.KICK_POINT_RIGHT);

			// Columns follow VARIATION order for the ball spot.
			BALL_POS_LOTTERY = new int[5][];
			if (BALL_POS_LOTTERY != null)
			{
				for (int i = 0; i < BALL_POS_LOTTERY.Length; ++i)
				{
					BALL_POS_LOTTERY[i] = new int[tempdata.Length];
					if (BALL_POS_LOTTERY[i] != null)
					{
						for (int j = 0; j < tempdata.Length; ++j)
						{
							if (tempdata[j] != null) BALL_POS_LOTTERY[i][j] = tempdata[j].status[i];
						}
					}
				}
			}
		}

		if (DailyTrainingGameDataManager.IsExistInstance)
		{
			DailyTrainingGameDataManager.Instance.Reset();
		}
	}
	/// <summary>
	/// Passes the setting to the master lookup as its int id.
	/// </summary>
	private DailyTrainingGameData getGameSettingData(int minigame_type, SETTING_TYPE setting_type)
	{
		return DailyTrainingGameDataManager.GetGameSettingData(minigame_type, (int)setting_type);

	}
}
