/*
 * Loads and switches game scenes additively, using each SceneName value as the scene's build index
 * and as the index into the name table and the per-scene state slots, so all three must stay in
 * the same order. A change request passes through SceneChange, then sceneLoadChange (load if
 * needed, fade out, deactivate active scenes, wait for load), then sceneChangeProc (activate, wait
 * for scene init, record history, delete or keep the old scene, fade in). A load counts as
 * finished only once the scene has registered its SceneBase through SetSceneObject. Scenes left
 * behind are either deleted at once, as IsDeleteScene decides, or kept in a recently-used list of
 * at most four.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
	/// <summary>
	/// Load state for one scene slot; m_sceneObject holds one per SceneName value from APP_ROOT up
	/// to _TERM.
	/// </summary>
	private class SceneObject
	{
		public SceneObject()
		{
			Reset();
		}

		/// <summary>
		/// The pending or finished load operation; it stays null for a scene that registered itself
		/// without going through SceneLoad.
		/// </summary>
		public AsyncOperation Async { get; set; }
		public bool IsLoading { get; set; }
		/// <summary>
		/// Set only through SetSceneObject; loadLevelProcess waits for it, and a non-null value is
		/// treated as "already loaded" by SceneLoad and sceneLoadChange.
		/// </summary>
		public SceneBase SceneBase { get; set; }
		public bool IsLoaded { get; set; }

		/// <summary>
		/// Returns the slot to its unloaded state; DeleteScene calls it after destroying the scene.
		/// </summary>
		public void Reset()
		{
			Async = null;
			IsLoading = false;
			SceneBase = null;
			IsLoaded = false;
		}

		/*--------------------------------------------------------------------------------*/
		public bool IsLoadSceneEnd()
		{
			// True only while a load is running and Unity's progress has reached 0.9, the point
			// where loading pauses while scene activation is disabled.
			if ( IsLoading == false ) {
				return false;
			}
			if ( Async != null && Async.progress >= LOAD_END_PROGRESS ) {
				return true;
			}
			return false;
		}
	}

	public enum SceneName
	{
		INVALID = -1,
		APP_ROOT = 0,
		TITLE,
		TOP,
		CUP,
		FRIENDLY_MATCH,
		DAILY_TRAINING,
		COACHING,
		STUDY_ABROAD,
		FORMATION,
		STOCKYARD,
		PLAYER_SELL_LIST,
		PLAYER_LIST,
		SCOUT,
		ITEM_SHOP,
		MEDAL_TRADE,
		FRIEND,
		INVITE,
		TRADE,
		OTHERS,
		JUST_MEET,
		FREE_KICK,
		HARD_CHASER,
		LIFTING,
		INDIVIDUAL_TRAINING,
		ENTIRE_TRAINING,
		ENTIRE_TRAINING_START,
		CUTIN,
		BONUS_SHOOT,
		BONUS_DRIBBLE,
		BONUS_SLIDING,
		BONUS_SHOTSAVED,
		RESULT_COMMON,
		CAREER,
		LEAGUE_SITUATION,
		CAREER_RAID,
		LEAGUE_RESULT,
		LEAGUE_RANKING,
		ADVERTISE01,
		ADVERTISE02,
		ADVERTISE03,
		ADVERTISE04,
		ADVERTISE05,
		ADVERTISE06,
		ADVERTISE07,
		MATCH,
		CTOC_COUNTER,
		CTOC_THROUGH,
		CTOC_DRIBBLE,
		CTOC_MIDDLE,
		CTOC_POSTPLAY,
		LTOC_CROSS,
		LTOC_CROSS_BACKPASS,
		LTOC_EARLYCROSS,
		LTOL_SHORTPASS,
		CTOL_ONETWO,
		CTOL_POSTPLAY,
		LTOC_CUTINDRIBBLE,
		LTOC_CUTINSHOT,
		LTOL_SIDEBACKATTACK,
		R_CORNERKICK,
		R_SHORTCORNER,
		LTOR_FARSIDE_VOLLEY,
		LTOC_GROUNDER_CROSS,
		LTOC_VOLLEY,
		LTOL_ONETWOTHREE,
		CTOL_TWOTOP_COUNTER,
		LTOC_TIKITAKA,
		LTOC_DECOY,
		L_FREEKICK,
		SHORTRANGE_FREEKICK,
		PENALTYKICK,
		L_INDIRECT_FREEKICK,
		FOUL,
		FOULNEARPENALTYAREA,
		RESULT_DRAW,
		RESULT_LOSE,
		RESULT_WIN,
		PERFORMANCE_COLLECTBALL,
		PERFORMANCE_HEAD_SLIDING,
		PERFORMANCE_KNEE_SLIDING,
		PERFORMANCE_OVERLAP,
		PERFORMANCE_VICTORY_POSE,
		USER_BOX,
		ITEM,
		RENTAL_PLAYER,
		OPENING_DEMO_00,
		OPENING_DEMO_01,
		OPENING_DEMO_02A,
		OPENING_DEMO_02B,
		OPENING_DEMO_03,
		OPENING_DEMO_04,
		OPENING_DEMO_05,
		CHAMPIONSHIP_CONTROLLER,
		CHAMPIONSHIP_00,
		CHAMPIONSHIP_01,
		LOGIN_BONUS,
		SCOUT_DIRECTOR_CONTROLLER,
		SCOUT_DIRECTOR_A,
		SCOUT_DIRECTOR_B_01_01,
		SCOUT_DIRECTOR_B_01_02,
		SCOUT_DIRECTOR_B_01_03,
		SCOUT_DIRECTOR_B_01_04,
		SCOUT_DIRECTOR_B_02_01,
		SCOUT_DIRECTOR_C_01_01,
		SCOUT_DIRECTOR_C_02_01,
		SCOUT_DIRECTOR_2D,
		ADVERTISE_2D,
		RETURN_TO_TITLE,
		UNION,
		UNION_CUP_TOP_MENU,
		UNION_CUP_USER_MENU,
		UNION_CUP_REWARD,
		EXCHANGE_TICKETS,
		_TERM
	}

	/// <summary>
	/// Number of real scenes, used as the size of m_sceneObject and as the loop bound everywhere;
	/// INVALID and _TERM have no slot.
	/// </summary>
	private static readonly int SCENE_NAME_MAX = (int)SceneName._TERM;

	/// <summary>
	/// Entry i is the scene name for SceneName value i, so every enum value before _TERM needs an
	/// entry at the same position.
	/// </summary>
	private static readonly string[] SCENE_NAME_TBL = {
		"AppRoot",
		"Title",
		"Top",
		"Cup",
		"FriendlyMatch",
		"DailyTraining",
		"Coaching",
		"StudyAbroad",
		"Formation",
		"Stockyard",
		"PlayerSellList",
		"PlayerList",
		"Scout",
		"ItemShop",
		"MedalTrade",
		"Friend",
		"Invite",
		"Trade",
		"Others",
		"JustMeet",
		"FreeKick",
		"HardChaser",
		"Lifting",
		"IndividualTraining",
		"EntireTraining",
		"EntireTraining_Start",
		"Cutin",
		"BonusShoot",
		"BonusDribble",
		"BonusSliding",
		"BonusShotsaved",
		"Result_Common",
		"Career",
		"LeagueSituation",
		"CareerRaid",
		"LeagueResult",
		"LeagueRanking",
		"AdvertiseScene01",
		"AdvertiseScene02",
		"AdvertiseScene03",
		"AdvertiseScene04",
		"AdvertiseScene05",
		"AdvertiseScene06",
		"AdvertiseScene07",
		"Match",
		"CtoC_Counter",
		"CtoC_Through",
		"CtoC_Dribble",
		"CtoC_Middle",
		"CtoC_PostPlay",
		"LtoC_Cross",
		"LtoC_Cross_backpass",
		"LtoC_EarlyCross",
		"LtoL_ShortPass",
		"CtoL_OneTwo",
		"CtoL_PostPlay",
		"LtoC_CutInDribble",
		"LtoC_CutInShot",
		"LtoL_SideBackAttack",
		"R_CornerKick",
		"R_ShortCorner",
		"LtoR_FarSideVolley",
		"LtoC_GrounderCross",
		"LtoC_Volley",
		"LtoL_OneTwoThree",
		"CtoL_TwoTopCounter",
		"LtoC_TikiTaka",
		"LtoC_Decoy",
		"L_FreeKick",
		"ShortRange_FreeKick",
		"PenaltyKick",
		"L_IndirectFreeKick",
		"Foul",
		"FoulNearPenaltyArea",
		"Result_Draw",
		"Result_Lose",
		"Result_Win",
		"PerformanceCollectBalls",
		"PerformanceHeadSliding",
		"PerformanceKneeSliding",
		"PerformanceOverlap",
		"PerformanceVictoryPose",
		"UserBox",
		"Item",
		"FriendRental",
		"OpeningDemo00",
		"OpeningDemo01",
		"OpeningDemo02A",
		"OpeningDemo02B",
		"OpeningDemo03",
		"OpeningDemo04",
		"OpeningDemo05",
		"ChampionshipController",
		"Championship_00",
		"Championship_01",
		"LoginBonus",
		"ScoutDirectorController",
		"ScoutDirectorPartA",
		"ScoutDirectorPartB_01_01",
		"ScoutDirectorPartB_01_02",
		"ScoutDirectorPartB_01_03",
		"ScoutDirectorPartB_01_04",
		"ScoutDirectorPartB_02_01",
		"ScoutDirectorPartC_01_01",
		"ScoutDirectorPartC_02_01",
		"ScoutDirector2D",
		"Advertise2DScene",
		"ReturnToTitle",
		"Guild",
		"GuildCupTopMenu",
		"GuildCupUserMenu",
		"GuildCupReward",
		"ExchangeTickets",
	};

	private static SceneChanger s_instance = null;
	private static GameObject s_instanceObject = null;

	public void SceneReset()
	{
		// Walks every value from TOP onward, so APP_ROOT and TITLE are never deleted here; then
		// history and the keep list are cleared by Initialize.
		for ( SceneName name = REMOVE_SCENE_START; name < SceneName._TERM; ++name ) {
			if ( GetScene( name ) != null ) {
				DeleteScene( name );
			}
		}
		Initialize();
	}

	static private readonly int PREV_SCENE_LIST_NUM = 10;
	/// <summary>
	/// Unity reports 0.9 progress once data is loaded but activation is still held back by
	/// allowSceneActivation = false.
	/// </summary>
	static private readonly float LOAD_END_PROGRESS = 0.9f;

	/// <summary>
	/// The scene currently shown; IsDeleteScene compares against it and sceneChangeProc updates it
	/// after the new scene is initialized.
	/// </summary>
	private SceneName m_nowScene;
	private bool m_isSceneChanging = false;
	/// <summary>
	/// Back-navigation stack, capped at PREV_SCENE_LIST_NUM entries by dropping the oldest.
	/// </summary>
	private List<SceneName> m_prevSceneList = new List<SceneName>( PREV_SCENE_LIST_NUM );

	static private readonly int KEEP_SCENE_LIST_NUM = 4;
	private readonly SceneName REMOVE_SCENE_START = SceneName.TOP;
	/// <summary>
	/// Recently used scenes kept loaded, oldest first; at most KEEP_SCENE_LIST_NUM entries, evicted
	/// by KeepSceneCheck.
	/// </summary>
	private List<SceneName> m_keepSceneList = new List<SceneName>();

	/// <summary>
	/// Scenes that KeepSceneCheck never puts in the keep list, so eviction never deletes them.
	/// </summary>
	public readonly SceneName[] m_NotDeleteSceneNameTBL = {
		SceneName.TOP,
		SceneName.TITLE,
		SceneName.FORMATION,
		SceneName.CTOC_COUNTER,
		SceneName.CTOC_THROUGH,
		SceneName.CTOC_DRIBBLE,
		SceneName.CTOC_MIDDLE,
		SceneName.CTOC_POSTPLAY,
		SceneName.LTOC_CROSS,
		SceneName.LTOC_CROSS_BACKPASS,
		SceneName.LTOC_EARLYCROSS,
		SceneName.LTOL_SHORTPASS,
		SceneName.CTOL_ONETWO,
		SceneName.CTOL_POSTPLAY,
		SceneName.LTOC_CUTINDRIBBLE,
		SceneName.LTOC_CUTINSHOT,
		SceneName.LTOL_SIDEBACKATTACK,
		SceneName.R_CORNERKICK,
		SceneName.R_SHORTCORNER,
		SceneName.LTOR_FARSIDE_VOLLEY,
		SceneName.LTOC_GROUNDER_CROSS,
		SceneName.LTOC_VOLLEY,
		SceneName.LTOL_ONETWOTHREE,
		SceneName.CTOL_TWOTOP_COUNTER,
		SceneName.LTOC_TIKITAKA,
		SceneName.LTOC_DECOY,
		SceneName.L_FREEKICK,
		SceneName.SHORTRANGE_FREEKICK,
		SceneName.PENALTYKICK,
		SceneName.L_INDIRECT_FREEKICK,
		SceneName.FOUL,
		SceneName.FOULNEARPENALTYAREA,
		SceneName.RESULT_DRAW,
		SceneName.RESULT_LOSE,
		SceneName.RESULT_WIN,
		SceneName.PERFORMANCE_COLLECTBALL,
		SceneName.PERFORMANCE_HEAD_SLIDING,
		SceneName.PERFORMANCE_KNEE_SLIDING,
		SceneName.PERFORMANCE_OVERLAP,
		SceneName.PERFORMANCE_VICTORY_POSE,
		SceneName.ENTIRE_TRAINING_START,
		SceneName.CUTIN,
		SceneName.BONUS_SHOOT,
		SceneName.BONUS_DRIBBLE,
		SceneName.BONUS_SLIDING,
		SceneName.BONUS_SHOTSAVED,
		SceneName.RESULT_COMMON,
		SceneName.SCOUT_DIRECTOR_CONTROLLER,
		SceneName.SCOUT_DIRECTOR_A,
		SceneName.SCOUT_DIRECTOR_B_01_01,
		SceneName.SCOUT_DIRECTOR_B_01_02,
		SceneName.SCOUT_DIRECTOR_B_01_03,
		SceneName.SCOUT_DIRECTOR_B_01_04,
		SceneName.SCOUT_DIRECTOR_B_02_01,
		SceneName.SCOUT_DIRECTOR_C_01_01,
		SceneName.SCOUT_DIRECTOR_C_02_01,
		SceneName.SCOUT_DIRECTOR_2D
	};

	/// <summary>
	/// If the scene being left is in this table, IsDeleteScene returns true, so it is unloaded as
	/// soon as another scene is shown.
	/// </summary>
	public readonly SceneName[] DeletePermitScene = {
		SceneName.RETURN_TO_TITLE,
		SceneName.FRIENDLY_MATCH,
		SceneName.DAILY_TRAINING,
		SceneName.COACHING,
		SceneName.STUDY_ABROAD,
		SceneName.STOCKYARD,
		SceneName.PLAYER_SELL_LIST,
		SceneName.PLAYER_LIST,
		SceneName.ITEM_SHOP,
		SceneName.MEDAL_TRADE,
		SceneName.UNION,
		SceneName.FRIEND,
		SceneName.INVITE,
		SceneName.TRADE,
		SceneName.OTHERS,
		SceneName.EXCHANGE_TICKETS,
		SceneName.JUST_MEET,
		SceneName.FREE_KICK,
		SceneName.HARD_CHASER,
		SceneName.CAREER,
		SceneName.LEAGUE_SITUATION,
		SceneName.CAREER_RAID,
		SceneName.LEAGUE_RESULT,
		SceneName.LEAGUE_RANKING,
		SceneName.USER_BOX,
		SceneName.ITEM,
		SceneName.RENTAL_PLAYER,
		SceneName.OPENING_DEMO_00,
		SceneName.OPENING_DEMO_01,
		SceneName.OPENING_DEMO_02A,
		SceneName.OPENING_DEMO_02B,
		SceneName.OPENING_DEMO_03,
		SceneName.OPENING_DEMO_04,
		SceneName.OPENING_DEMO_05,
		SceneName.CHAMPIONSHIP_CONTROLLER,
		SceneName.CHAMPIONSHIP_00,
		SceneName.CHAMPIONSHIP_01,
		SceneName.LOGIN_BONUS
	};

	//SceneObject配列
	private SceneObject[] m_sceneObject = new SceneObject[SCENE_NAME_MAX];

	/// <summary>
	/// Scenes that are deleted on leaving only when the next scene is in DeletePermitNextScene or
	/// DeletePermitScene.
	/// </summary>
	public readonly SceneName[] DeleteForbidScene = {
		SceneName.SCOUT,
		SceneName.MATCH,
		SceneName.CUP,
		SceneName.ENTIRE_TRAINING,
		SceneName.INDIVIDUAL_TRAINING,
		SceneName.LIFTING
	};

	public readonly SceneName[] DeletePermitNextScene = {
		SceneName.SCOUT,
		SceneName.CUP,
		SceneName.ENTIRE_TRAINING,
		SceneName.INDIVIDUAL_TRAINING,
		SceneName.TOP,
		SceneName.TITLE
	};

	/// <summary>
	/// When the current scene is one of these, ResetPositionPlayerObject calls TeamManager to
	/// prepare players for a normal scene.
	/// </summary>
	public readonly SceneName[] m_ResetPositionSceneNameTBL = {
		SceneName.TOP,
		SceneName.CUP,
		SceneName.FRIENDLY_MATCH,
		SceneName.DAILY_TRAINING,
		SceneName.COACHING,
		SceneName.STUDY_ABROAD,
		SceneName.FORMATION,
		SceneName.STOCKYARD,
		SceneName.PLAYER_SELL_LIST,
		SceneName.PLAYER_LIST,
		SceneName.SCOUT,
		SceneName.ITEM_SHOP,
		SceneName.MEDAL_TRADE,
		SceneName.FRIEND,
		SceneName.INVITE,
		SceneName.TRADE,
		SceneName.OTHERS,
		SceneName.INDIVIDUAL_TRAINING,
		SceneName.ENTIRE_TRAINING,
		SceneName.CAREER,
		SceneName.LEAGUE_SITUATION,
		SceneName.CAREER_RAID,
		SceneName.LEAGUE_RESULT,
		SceneName.LEAGUE_RANKING,
		SceneName.USER_BOX,
		SceneName.ITEM,
		SceneName.RENTAL_PLAYER,
		SceneName.LOGIN_BONUS,
		SceneName.ADVERTISE_2D,
		SceneName.RETURN_TO_TITLE,
		SceneName.UNION,
		SceneName.UNION_CUP_TOP_MENU,
		SceneName.UNION_CUP_USER_MENU,
		SceneName.UNION_CUP_REWARD
	};

	public void KeepSceneInit()
	{
		m_keepSceneList.Clear();
	}

	public void KeepSceneCheck( SceneChanger.SceneName _scenename )
	{
		// 履歴しなくていいのは移動する
		if ( Array.IndexOf( m_NotDeleteSceneNameTBL, _scenename ) >= 0 ) {
			// Scenes in the not-delete table are left out of the keep list entirely.
			return;
		}

		// Removing an earlier entry for the same scene moves it to the end, so the list stays
		// ordered by last use.
		int index = 0;
		foreach ( SceneChanger.SceneName keepscene in m_keepSceneList ) {
			if ( keepscene == _scenename ) {
				m_keepSceneList.RemoveAt( index );
				break;
			}
			index++;
		}

		if ( m_keepSceneList.Count >= KEEP_SCENE_LIST_NUM ) {
			// シーン削除
			SceneName scene = m_keepSceneList[0];
			// Evicts the oldest entry once the list is full. Example with [A,B,C,D] and new E: A
			// is deleted and the list becomes [B,C,D,E]; with B instead, B is only moved, giving
			// [A,C,D,B].
			DeleteScene( scene );
			m_keepSceneList.RemoveAt( 0 );
		}

		//記録
		m_keepSceneList.Add( _scenename );
		return;
	}

	public void KeepSceneClear()
	{
		// Deletes every kept scene, oldest first, and leaves the list empty.
		while ( m_keepSceneList.Count != 0 ) {
			SceneName scene = m_keepSceneList[0];
			DeleteScene( scene );
			m_keepSceneList.RemoveAt( 0 );
		}
	}

	public void ResetPositionPlayerObject()
	{
		foreach ( SceneChanger.SceneName name in m_ResetPositionSceneNameTBL ) {
			if ( name == m_nowScene ) {
				// Runs at most once, even though the current scene can match only one entry.
				TeamManager.mInstance.ReadyForNormalScene();
				break;
			}
		}
	}

	public static SceneChanger Instance
	{
		get {
			// First access creates a persistent GameObject; AddComponent runs Awake at once, so
			// the scene slots exist before the instance is returned.
			if ( s_instance == null ) {
				s_instanceObject = new GameObject( "SceneChangerObject" );
				s_instance = s_instanceObject.AddComponent<SceneChanger>();
				CommonObject.Instance.Attach( s_instanceObject );
				UnityEngine.Object.DontDestroyOnLoad( s_instanceObject );
			}
			return s_instance;
		}
	}

	public static bool IsInstance
	{
		get {
			return s_instance != null;
		}
	}

	public void Initialize()
	{
		// Does not touch m_sceneObject, so loaded scenes and their slots remain as they were.
		m_prevSceneList.Clear();
		KeepSceneInit();
		m_nowScene = (SceneName)( SceneManager.GetActiveScene().buildIndex );
	}

	void Awake()
	{
		// Assumes the active scene's build index matches a SceneName value; a scene outside the
		// enum range would give an out-of-range value here.
		m_nowScene = (SceneName)( SceneManager.GetActiveScene().buildIndex );

		for ( int i = 0; i < SCENE_NAME_MAX; ++i ) {
			m_sceneObject[i] = new SceneObject();
		}
	}

	void Start()
	{
	}

	/*--------------------------------------------------------------------------------*/
	public SceneName SceneNameIndexOf( string name )
	{
		// Linear search of the name table; for example "Top" returns TOP (2), and an unknown name
		// returns INVALID.
		for ( int i = 0; i < SCENE_NAME_MAX; ++i ) {
			if ( SCENE_NAME_TBL[i] == name ) {
				return (SceneName)i;
			}
		}
		return ( SceneName.INVALID );
	}

	/*--------------------------------------------------------------------------------*/
	public bool SceneLoad( SceneName name )
	{
		// Rejects APP_ROOT, INVALID and anything at or past _TERM, so the root scene is never
		// loaded through this path.
		if ( name >= SceneName._TERM || name <= SceneName.APP_ROOT ) {
			return ( false );
		}

		SceneObject sceneObject = m_sceneObject[(int)name];
		if ( sceneObject == null ) {
			return ( false );
		}

		//ロード中チェック
		if ( sceneObject.IsLoading == true ) {
			// Returns false when a load is already running or finished, so the method returns true
			// only when it actually starts a new load.
			return ( false );
		}

		//ロード済みチェック
		if ( sceneObject.IsLoaded == true ) {
			return ( false );
		}

		// ロードせずともシーンが見つかった場合、ロードしたことにして処理終了
		if ( sceneObject.SceneBase ) {
			// The scene is already present without a load, so the slot is just marked loaded.
			sceneObject.IsLoading = false;
			sceneObject.IsLoaded = true;
			return ( false );
		}

		sceneObject.IsLoading = true;
		StartCoroutine( loadLevelProcess( name ) );
		return ( true );
	}

	private IEnumerator loadLevelProcess( SceneName name )
	{
		SceneObject sceneObject = m_sceneObject[(int)name];
		sceneObject.Async = SceneManager.LoadSceneAsync( (int)name, LoadSceneMode.Additive );
		// 自動読み込み無効化
		sceneObject.Async.allowSceneActivation = false;

		// Loading pauses at 0.9 while activation is disabled; activation is allowed once that
		// point is reached, and isDone then turns true after the scene is activated.
		while ( sceneObject.Async.isDone == false ) {
			if ( sceneObject.Async.progress >= LOAD_END_PROGRESS ) {
				sceneObject.Async.allowSceneActivation = true;
			}
			yield return null;
		}

		// シーン側の登録待ち
		while ( sceneObject.SceneBase == null ) {
			// The scene counts as loaded only after it has registered its SceneBase through
			// SetSceneObject, so callers that wait on IsLoaded can use SceneBase right away.
			yield return null;
		}

		sceneObject.IsLoading = false;
		sceneObject.IsLoaded = true;
		yield return sceneObject.Async;
	}

	/*--------------------------------------------------------------------------------*/
	public void SceneSetActive( SceneName name, bool active )
	{
		// Does nothing for a scene that is not yet loaded.
		SceneObject sceneObject = m_sceneObject[(int)name];
		if ( sceneObject.IsLoaded == true ) {
			sceneObject.SceneBase.ActivateScene( active );
		}
	}

	/*--------------------------------------------------------------------------------*/
	public bool SceneChange( SceneName name, bool is_prev_set, float fade_out_time, float fade_in_time, Boolean _is_fade = true )
	{
		//チェンジング中チェック
		if ( m_isSceneChanging == true ) {
			// Only one change can run at a time; a second request while m_isSceneChanging is set
			// returns false. The frame rate is applied before the database check, and after a
			// failed check only TITLE and RETURN_TO_TITLE are accepted.
			return ( false );
		}

		// フレームレート設定
		GameCommonManager.SetFrameRateScene( name );

		// データベースチェック処理 Failにしていない場合は通常処理
		// Failの場合TITLEとRETURN_TO_TITLE以外では遷移させない
		if ( DataBaseCheck.IsFailed() == true && name != SceneName.TITLE && name != SceneName.RETURN_TO_TITLE ) {
			return ( false );
		}

		// Cleared again only at the end of sceneChangeProc, along either the CUP path or the
		// fade-in path.
		m_isSceneChanging = true;
		StartCoroutine( sceneLoadChange( name, is_prev_set, fade_out_time, fade_in_time, _is_fade ) );
		return ( true );
	}

	public bool SceneChange( SceneName name, bool is_prev_set = true )
	{
		// Convenience overload with 0.25 second fades.
		return ( SceneChange( name, is_prev_set, 0.25f, 0.25f ) );
	}

	public bool IsSceneChanging
	{
		get {
			return ( m_isSceneChanging );
		}
	}

	private IEnumerator sceneLoadChange( SceneName name, bool is_prev_set, float fade_out_time, float fade_in_time, Boolean _is_fade = true )
	{
		SceneObject sceneObject = m_sceneObject[(int)name];

		//シーンが見つかった場合はロード済み扱い
		if ( sceneObject.SceneBase ) {
			// A scene whose SceneBase is already registered needs no load.
			sceneObject.IsLoading = false;
			sceneObject.IsLoaded = true;
		}

		//未ロードの場合ロードをする
		if ( sceneObject.IsLoaded == false && sceneObject.IsLoading == false ) {
			// The load is started before the fade-out, so loading and fading overlap.
			SceneLoad( name );
		}

		//シーン遷移のフェードアウト
		if ( _is_fade ) {
			// With fading off, the loop below still waits for any fade already in progress.
			Fader.Instance.FadeStart( Fader.Type.FADE_OUT, fade_out_time );
		}
		while ( Fader.Instance.IsFade() == true ) {
			yield return null;
		}

		//アクティブなシーンを非アクティブ化
		for ( int i = 0; i < SCENE_NAME_MAX; ++i ) {
			// Every active scene is deactivated, including the target if it was active;
			// sceneChangeProc activates the target again.
			if ( m_sceneObject[i].SceneBase != null && m_sceneObject[i].SceneBase.IsActiveScene() ) {
				m_sceneObject[i].SceneBase.ActivateScene( false, true );
			}
		}

		//ロード待ち
		while ( sceneObject.IsLoaded == false ) {
			// Waits for loadLevelProcess to finish, which includes waiting for the SceneBase
			// registration.
			yield return null;
		}

		//シーン遷移のコルーチン
		StartCoroutine( sceneChangeProc( name, is_prev_set, fade_in_time, _is_fade ) );
	}

	private IEnumerator sceneChangeProc( SceneName name, bool is_prev_set, float fade_in_time, Boolean _is_fade = true )
	{
		SceneObject sceneObject = m_sceneObject[(int)name];

		//シーンが見えるように活性化
		sceneObject.SceneBase.ActivateScene( true, true );

		// The target's own InitWaitProc sets how long the transition waits before history and
		// deletion are handled.
		while ( sceneObject.SceneBase.InitWaitProc() == false ) {
			yield return null;
		}

		//現在のシーンを記録
		if ( is_prev_set && m_nowScene != name ) {
			// Only pushes a scene when is_prev_set is true and the scene changed; GotoPrevScene
			// passes false so going back does not push again. With 10 entries stored, the oldest
			// is dropped first.
			if ( m_prevSceneList.Count >= PREV_SCENE_LIST_NUM ) {
				m_prevSceneList.RemoveAt( 0 );
			}
			m_prevSceneList.Add( m_nowScene );
		}

		//タブメニュー開始時処理
		bool isMatchScene = ( SceneName.MATCH == name );
		// Entering MATCH removes the footer menu and, when a TopScene exists, its body buttons.
		if ( isMatchScene ) {
			MenuCommon.Instance.RemoveFooterMenu();
			// TOPシーンの場合は、手入れする
			if ( TopScene.Instance != null ) {
				TopScene.Instance.RemoveBodyButton();
			}
		}

		bool isDeleteScene = IsDeleteScene( name, m_nowScene );

		// シーンの削除判定
		if ( isDeleteScene ) {
			// m_nowScene still holds the scene being left at this point, so the decision and the
			// delete both apply to it before it is overwritten.
			DeleteScene( m_nowScene );
			m_nowScene = name;
		}
		else {
			m_nowScene = name;
			// When the old scene stays loaded, the new scene goes into the keep list, which may
			// delete the oldest kept scene.
			KeepSceneCheck( m_nowScene );
		}

		//選手のボーンを丸め込む
		ResetPositionPlayerObject();

		// The CUP transition skips the fade-in and ends the change right after cleanup.
		bool isFadeIn = ( true );
		if ( name == SceneName.CUP ) {
			//カップ戦のシーン移動では特殊処理のため、画面が白くなるまで放置
			isFadeIn = false;
		}

		//不要なアセットはアンロード
		Resources.UnloadUnusedAssets();

		//ガベージコレクション
		System.GC.Collect();

		// Asset unload and garbage collection run on both paths, before the fade-in.
		if ( isFadeIn == false ) {
			m_isSceneChanging = false;
			yield break;
		}

		//シーン遷移のフェードイン
		if ( _is_fade ) {
			// With fading off, the loop below still waits for any running fade before the change
			// is marked done.
			Fader.Instance.FadeStart( Fader.Type.FADE_IN, fade_in_time );
		}
		while ( Fader.Instance.IsFade() == true ) {
			yield return null;
		}

		m_isSceneChanging = false;
	}

	public void GotoPrevScene()
	{
		// Empty history means nothing happens.
		if ( m_prevSceneList.Count == 0 ) {
			return;
		}

		SceneName prevSceneName = m_prevSceneList[m_prevSceneList.Count - 1];

		//前のシーンへ遷移
		bool is_success = SceneChange( prevSceneName, false );
		if ( is_success == true ) {
			m_prevSceneList.RemoveAt( m_prevSceneList.Count - 1 );
		}
	}

	/*--------------------------------------------------------------------------------*/
	public string GetSceneString( SceneName name )
	{
		// Indexes the table directly, so INVALID (-1) or _TERM throw instead of returning a value.
		return ( SCENE_NAME_TBL[(int)name] );
	}

	/*--------------------------------------------------------------------------------*/
	public bool IsLoading( SceneName name )
	{
		// All these lookups index m_sceneObject directly and need a value from APP_ROOT up to but
		// not including _TERM.
		return ( m_sceneObject[(int)name].IsLoading );
	}

	public float LoadingProgress( SceneName name )
	{
		SceneObject sceneObject = m_sceneObject[(int)name];
		if ( sceneObject.Async == null ) {
			return ( 0.0f );
		}
		// Returned as a percentage; for example, progress 0.9 while activation is held back gives
		// 90.
		return ( sceneObject.Async.progress * 100.0f );
	}

	public bool IsLoaded( SceneName name )
	{
		return ( m_sceneObject[(int)name].IsLoaded );
	}

	public bool IsActive( SceneName name )
	{
		SceneObject sceneObject = m_sceneObject[(int)name];
		if ( sceneObject.SceneBase == null ) {
			return ( false );
		}
		return ( sceneObject.SceneBase.IsActiveScene() );
	}

	/*--------------------------------------------------------------------------------*/
	public void SetSceneObject( SceneName name, SceneBase scene )
	{
		// If a different SceneBase is already registered for the slot, the first one is kept and
		// the incoming one is destroyed; registering the same object again, or an empty slot, just
		// stores it.
		if ( m_sceneObject[(int)name].SceneBase && m_sceneObject[(int)name].SceneBase != scene ) {
			Debug.BreakOrThrow( "SetSceneObject different SceneBase" );
			scene.DestroyScene();
			return;
		}
		m_sceneObject[(int)name].SceneBase = scene;
	}

	public bool DeleteScene( SceneName name )
	{
		int nameIdx = (int)name;

		// Returns false when no SceneBase is registered, so unloaded scenes and repeated calls are
		// no-ops.
		if ( m_sceneObject[nameIdx].SceneBase ) {
			//拡張シーンは呼び出し側で削除しない
			if ( name == SceneName.ADVERTISE_2D ) {
				// ADVERTISE_2D is only destroyed through its own DestroyScene and its slot reset;
				// no scene unload is issued. If the cast fails, nothing is done and false is
				// returned.
				Advertise2DScene advertise2DScene = m_sceneObject[nameIdx].SceneBase as Advertise2DScene;
				if ( advertise2DScene != null ) {
					advertise2DScene.DestroyScene();
					m_sceneObject[nameIdx].Reset();
					return true;
				}
			}
			else {
				//ActiveならNon-Activeに
				if ( m_sceneObject[nameIdx].SceneBase.IsActiveScene() ) {
					// Deactivated before being destroyed.
					m_sceneObject[nameIdx].SceneBase.SetActive( false );
				}

				//データ破棄
				if ( m_sceneObject[nameIdx].SceneBase ) {
					m_sceneObject[nameIdx].SceneBase.DestroyScene();
				}

				//オブジェクト破棄
				m_sceneObject[nameIdx].Reset();

				//アンロード
				SceneManager.UnloadScene( nameIdx );
				// The slot is reset before the scene is unloaded by build index, so the SceneBase
				// lookups above no longer find it.
				return true;
			}
		}
		return ( false );
	}

	public GameObject GetScene( SceneName name )
	{
		if ( m_sceneObject[(int)name].SceneBase ) {
			// Gives the GameObject of the registered SceneBase, or null when nothing is
			// registered; SceneReset uses this to skip empty slots.
			return ( m_sceneObject[(int)name].SceneBase.gameObject );
		}
		return ( null );
	}

	//現在のシーンの取得
	public SceneName GetNowScene()
	{
		// Updated only at the end of sceneChangeProc, so during a transition it still returns the
		// scene being left.
		return ( m_nowScene );
	}

	public bool IsDeleteScene( SceneName _nextScene, SceneName _nowScene )
	{
		// INVALID on either side, or leaving a scene for itself, never deletes.
		if ( _nextScene == SceneName.INVALID || _nowScene == SceneName.INVALID ) {
			return ( false );
		}

		if ( _nextScene == _nowScene ) {
			return ( false );
		}

		//クラブ情報遷移中(現状練習場、調査、移籍、フォーメーションのみ)
		if ( GameStateManager.mIsClubInformation ) {
			//移籍画面は消す
			if ( _nowScene == SceneName.STOCKYARD ) {
				// In club-information mode, leaving STOCKYARD always deletes it, and moving to
				// FORMATION keeps the current scene even if it is in DeletePermitScene.
				return ( true );
			}
			//ここからフォーメーションにはデータを残す(ヘッダーは消す)
			if ( _nextScene == SceneName.FORMATION ) {
				return ( false );
			}
		}

		//消してよい画面一覧に含まれていたら
		foreach ( SceneName scene in DeletePermitScene ) {
			// Example: leaving ITEM_SHOP for any other scene returns true here.
			if ( _nowScene == scene ) {
				return ( true );
			}
		}

		// Example: leaving MATCH for TOP returns true through DeletePermitNextScene, leaving SCOUT
		// for ITEM_SHOP returns true through DeletePermitScene, and leaving MATCH for FORMATION
		// falls through.
		foreach ( SceneName scene in DeleteForbidScene ) {
			if ( _nowScene == scene ) {
				foreach ( SceneName nextScene in DeletePermitNextScene ) {
					if ( _nextScene == nextScene ) {
						return ( true );
					}
				}
				foreach ( SceneName next2Scene in DeletePermitScene ) {
					if ( _nextScene == next2Scene ) {
						return ( true );
					}
				}
			}
		}

		//タイトル画面挙動のための例外
		if ( m_nowScene == SceneName.TITLE ) {
			// Checks the field m_nowScene, not the _nowScene parameter; from sceneChangeProc both
			// are the same. Going from TITLE to LOGIN_BONUS or TOP deletes TITLE.
			if ( _nextScene == SceneName.LOGIN_BONUS || _nextScene == SceneName.TOP ) {
				return ( true );
			}
		}

		return ( false );
	}
}
