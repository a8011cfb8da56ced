/*
 * Fills a post-match statistics window with score, formation, possession, skill, shot and set-play
 * panels, a rating list for each side and a coach evaluation line. The data comes either from the
 * match just played or from a tournament record. OnEnable builds the match view from MatchData,
 * StatsData, MatchSceneData and TeamManager, but only while no tournament record is held.
 * SetCupStats writes the tournament figures into the shared StatsData result and builds the same
 * panels from CupStats; ClearCupStats drops that record so the next enable uses the match path
 * again. Update keeps the scroll arrows and heading in step with the current page, and the
 * secretary button turns the StatsData result into one advice message.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.Data;
using UI.UIList;
using UnityEngine.UI;

/// <summary>
/// Members such as eOpponentTeamName, ePlayerTeamName, ePlayerFlag, eOpponentFlag and Init are not
/// declared here, so they come from TeamInfoWindowBase. The match path reads the match state
/// managers directly when the object is enabled.
/// </summary>
public class StatsWindowManager : TeamInfoWindowBase {
	//DEFINE==================================================
	private static int MAIN_PANEL_SCORE_PLAYER;
	private static int MAIN_PANEL_SCORE_OPPONENT;
	private static int MAIN_PANEL_FORMATION;
	private static int MAIN_PANEL_FORMATION_PLAYER;
	private static int MAIN_PANEL_FORMATION_OPPONENT;
	private static int MAIN_PANEL_POSSESSION;
	private static int MAIN_PANEL_POSSESSION_PLAYER;
	private static int MAIN_PANEL_POSSESSION_OPPONENT;
	private static int MAIN_PANEL_SKILL_ACTIVATE;
	private static int MAIN_PANEL_SKILL_ACTIVATE_PLAYER;
	private static int MAIN_PANEL_SKILL_ACTIVATE_OPPONENT;
	private static int MAIN_PANEL_SHOOT_NUM;
	private static int MAIN_PANEL_SHOOT_NUM_PLAYER;
	private static int MAIN_PANEL_SHOOT_NUM_OPPONENT;
	private static int MAIN_PANEL_SET_PLAY;
	private static int MAIN_PANEL_SET_PLAY_PLAYER;
	private static int MAIN_PANEL_SET_PLAY_OPPONENT;
	private static int MAIN_PANEL_MAX;
	private static int MAX_MEMBER;

	//EXTERN==================================================
	public MatchScene		eMatch;
    public GameObject		eStatsWindow;
	public GameObject		ePlayerEvaluation;
    public GameObject		eOpponentEvaluation;
	public GameObject		eScrollArrowL;
	public GameObject		eScrollArrowR;
	public Text				eTitleText;
	public Text							eTitleOver;
	public Text							eSecretaryBtnText;
	/// <summary>
	/// Both stats builders write indices 0 to 16. Slots 0 and 1 hold the two score texts. Then
	/// formation, possession, skill activations, shots and set plays each take a heading slot
	/// followed by a player slot and an opponent slot (2-4, 5-7, 8-10, 11-13, 14-16).
	/// </summary>
	public Text[]						eMainPanelDataText = new Text[17];
	public PageScrollRect				ePageScrollRect;
	public Text				ePlayerPoint;
	public Text				eOpponentPoint;
	public Text				ePointHyphen;
	public Texture2D eDummyPlayerTexture;
	
	//tournament
	private CupStats						m_cupStats				 = null;
	//=============
	//Evaluation
	private readonly Dictionary<string, string> coachEvaluationGradingThresholdDictionary = new Dictionary<string, string>()
		{
			{"EVALUATING_DIRECTION_1", "MSG_MATCH_T_STATS_31"},
			{"EVALUATING_DIRECTION_2", "MSG_MATCH_T_STATS_47"},
			{"EVALUATING_DIRECTION_3", "MSG_MATCH_T_STATS_48"},
			{"EVALUATING_DIRECTION_4", "MSG_MATCH_T_STATS_49"},
			{"EVALUATING_DIRECTION_5", "MSG_MATCH_T_STATS_50"},
		};
	//==================================================
	public Text							e_PlayerGreatText;
	/// <summary>
	/// Receives the formatted coach evaluation from SetCoachEvaluation, which both the match path
	/// and the tournament rating list can call.
	/// </summary>
	public Text							e_PlayerSupervisorEvaluationText;
	public GameObject					eStats;
	public GameObject					e_SecretaryAdviceButton;
	public GameObject					e_TutorialTapIcon;
	//==================================================

	private enum TitleNameObj
	{
		/// <summary>
		/// Selects one of three heading texts in headLineSetting; Num has no case there and leaves
		/// the heading unchanged.
		/// </summary>
		Stats			= 0,
		ReviewUser		= 1,
		ReviewOpponent	= 2,
		Num				= 3,
	}

	//ENUM=====================================================

	private void OnEnable() {
		//==================================================
		this.e_SecretaryAdviceButton.SetActive( true );
		// On every enable the secretary button is shown, the tap icon hidden and the great-play
		// text cleared, before either data path runs.
		this.e_TutorialTapIcon.SetActive( false );
		this.e_PlayerGreatText.text = string.Empty;
		//==================================================
		
		GameStateManager.GetInstance().SetLoadingCircle(true, true);

		// The loading circle switched on just above is switched off at both exits of this method:
		// the early return and the end.
		ePageScrollRect.InitLockWindow();

		MenuCommon.Instance.ChangeMenuType( MenuCommon.MENU_TYPE.OTHER_NOFOOTER );

		eSecretaryBtnText.text = TextDataManager.Change("MSG_MATCH_B_STATS_27");
		ePointHyphen.text = TextDataManager.Change("MSG_MATCH_T_STATS_26_HYPHEN");

		//tournament data
		if( m_cupStats == null )
		{
			// The return callback is registered only on the match path. PushBackButton calls into
			// eMatch, so this path is where a match scene is available.
			MenuCommon.Instance.SetOnButtonClickReturnCallback( new MenuCommon.CallbackFunc( PushBackButton ) );

			//score
			ePlayerPoint.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_26"), new object[]{ MatchData.PlayerScore.ToString() });
			eOpponentPoint.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_26_ENEMY"), new object[]{ MatchData.OpponentScore.ToString() });
			//opponent team name
			eOpponentTeamName.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_20"), new object[]{ MatchData.OpponentTeamName });
			//OPPONENT IMAGE
			Init( MatchData.OpponentEmblemId, MatchData.OpponentDivisionId );

			// Order matters here. createStatsWindow copies ePlayerPoint and eOpponentPoint into
			// slots 0 and 1, so the scores above must be set first. CreateEvaluationList copies
			// eOpponentTeamName, set just above, into the opponent list header.
			createStatsWindow();
			CreateEvaluationList();

			if( this.eMatch != null )
			{
				// With a match scene the title follows that match's type in result mode; without
				// one it uses the official career type in before-match mode.
				eTitleText.text = MatchScene.SettingTitleText(eMatch.GetMatchType(), MatchScene.MenuType.Result);

			}
			else
			{
				eTitleText.text = MatchScene.SettingTitleText(MatchScene.Type.CAREER_OFFICIAL, MatchScene.MenuType.Before);
			}

			// Without a TheGame object the loading circle is turned off and the method returns.
			// The chat lock and the coach evaluation below are then skipped, so
			// e_PlayerSupervisorEvaluationText keeps its previous text.
			if ( TheGame.FindObjectOfType<TheGame>() == null )
			{
				GameStateManager.GetInstance().SetLoadingCircle(false, true);
				return ;
			}

			// ジュニアチュートリアル２,３バトル中は
			if( this.eMatch != null &&
			    ( this.eMatch.IsTutorialJunior1LeagueNumber( 2 ) == true ||
			    this.eMatch.IsTutorialJunior1LeagueNumber( 3 ) == true ) )
			{
				// ヘッダーのチャットボタンを押させないようにする。
				MenuCommon.Instance.SetHeaderCoinChatButtonEnable( false, true );
			}

			// 監督評価計算
			float rating_point = MatchData.SummaryRate;

			// 評価格付けテーブルを上から調べる
			// ヒットすればそれが評価格付け
			this.SetCoachEvaluation(rating_point);
		}
		else
		{
		}

		// Also reached when a tournament record is held; in that case only the shared texts set at
		// the top change here, and SetCupStats fills the rest.
		GameStateManager.GetInstance().SetLoadingCircle(false, true);
	}

	/// <summary>
	/// Walks the grading keys in the dictionary's enumeration order and reads each key's threshold
	/// from MatchConstantDataManager. It picks the first key whose threshold the rating reaches.
	/// For example, a rating of 6.5 tried against 8.0 and then 6.0 skips the first key and takes
	/// the second, whose mapped text key is then shown. When no threshold is reached, the
	/// evaluation is an empty string, but the MSG_MATCH_T_STATS_30 format is still applied and
	/// written.
	/// </summary>
	private void SetCoachEvaluation(float ratingPoint)
	{
		var gradingKey = string.Empty;
		// Each key names a constant whose floatValue is the threshold; the value mapped to that
		// key is the text key shown for that grade.
		foreach ( var key in this.coachEvaluationGradingThresholdDictionary.Keys )
		{
			var threshold = MatchConstantDataManager.Get(key).floatValue;
			// A rating equal to the threshold counts as reached, because only a strictly lower
			// rating moves on to the next key.
			if (ratingPoint < threshold)
			{
				continue;
			}

			gradingKey = key;
			break;
		}

		var coachEvaluation = string.Empty;
		if ( !string.IsNullOrEmpty(gradingKey) && this.coachEvaluationGradingThresholdDictionary.ContainsKey(gradingKey) )
		{
			coachEvaluation = TextDataManager.Change(this.coachEvaluationGradingThresholdDictionary[gradingKey]);
		}

		this.e_PlayerSupervisorEvaluationText.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_30"), new object[]{ coachEvaluation });
	}

	/// <summary>
	/// Shows both arrows and the Stats heading once at start. Update then overwrites both from the
	/// current page on every frame.
	/// </summary>
	void Start() {
        eScrollArrowL.SetActive(true);
        eScrollArrowR.SetActive(true);
		headLineSetting(TitleNameObj.Stats);
	}

	void headLineSetting(TitleNameObj label) {
		switch (label) {
		case TitleNameObj.Stats:
			eTitleOver.text = TextDataManager.Change("MSG_MATCH_T_STATS_07");
			break;
		case TitleNameObj.ReviewUser:
			eTitleOver.text = TextDataManager.Change("MSG_MATCH_T_STATS_08");
			break;
		case TitleNameObj.ReviewOpponent:
			eTitleOver.text = TextDataManager.Change("MSG_MATCH_T_STATS_09");
			break;
		}
	}

	/// <summary>
	/// Page 0 or below shows only the right arrow with the user review heading. The last page
	/// (ePageNum - 1) shows only the left arrow with the opponent review heading, and any page
	/// between shows both arrows with the Stats heading. With three pages, page 1 is the stats
	/// page; with ePageNum of 1, page 0 takes the first branch and the left arrow stays hidden.
	/// </summary>
	void Update() {
		// 矢印ボタン表示処理
		if (ePageScrollRect.GetCurrentPage () <= 0) {
			eScrollArrowL.SetActive(false);
            eScrollArrowR.SetActive(true);
			headLineSetting(TitleNameObj.ReviewUser);
		} else if (ePageScrollRect.GetCurrentPage () >= ePageScrollRect.ePageNum-1) {
            eScrollArrowL.SetActive(true);
            eScrollArrowR.SetActive(false);
			headLineSetting(TitleNameObj.ReviewOpponent);
		}else {
            eScrollArrowL.SetActive(true);
            eScrollArrowR.SetActive(true);
			headLineSetting(TitleNameObj.Stats);
		}

		// Passes this window's object to the back-button handler on every frame while the window
		// is active.
		BackButtonManager.Instance.BackButtonProc( gameObject );
	}
	/// <summary>
	/// Registered as the header return callback in OnEnable's match path; it depends on eMatch
	/// being assigned.
	/// </summary>
	public void PushBackButton(){
		eMatch.GoToResultScene();
	}

	/// <summary>
	/// Hides all four position icons first, then looks for a child of the team object with the
	/// given name. If that child has a FieldPlayer, its category shows the FW, MF or DF icon, and
	/// any other category leaves all four hidden. A child without FieldPlayer shows the NO icon. If
	/// no child has that name, every icon stays hidden.
	/// </summary>
	void SetPositionIcon(Team playerTeam, string name, Transform panel)
	{
		GameObject FW = panel.FindChild("Position00").gameObject;
		GameObject MF = panel.FindChild("Position01").gameObject;
		GameObject DF = panel.FindChild("Position02").gameObject;
		GameObject NO = panel.FindChild("Position03").gameObject;

		//非表示にしておく
		FW.SetActive(false);
		MF.SetActive(false);
		DF.SetActive(false);
		NO.SetActive(false);

		//名前からプレイヤを検索
		Transform playerTransform = playerTeam.gameObject.transform.FindChild(name);
		if(playerTransform != null)
		{
			FieldPlayer fp = playerTransform.gameObject.GetComponent<FieldPlayer>();
			if(fp != null)
			{
				switch((Player.category)fp.mPositionCategory) {
					case Player.category.FW:		//ＦＷ
						FW.SetActive( true );
						break;
					case Player.category.MF:		//ＭＦ
						MF.SetActive( true );
						break;
					case Player.category.DF:		//ＤＦ
						DF.SetActive( true );
						break;
				}
			}
			else	//例外的にＧＫは該当アイコンが表示されない
			{
				NO.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fills the 17 slots from StatsData's result, where index 0 of each pair is the player side
	/// and index 1 the opponent. A formation id with no FormationData gives an empty name.
	/// Possession values are passed to the format as they are, while the counts go through
	/// ToString.
	/// </summary>
	private void createStatsWindow() {
		//フォーメーション
		FormationData formationData0 = FormationDataManager.Get(StatsData.GetInstance().m_Result.m_Formation[0]);
		FormationData formationData1 = FormationDataManager.Get(StatsData.GetInstance().m_Result.m_Formation[1]);
		string formation0 = string.Empty;
		string formation1 = string.Empty;
		if (formationData0 != null) {
			formation0 = formationData0.name;
		}
		if (formationData1 != null) {
			formation1 = formationData1.name;
		}
		
		// Slots 0 and 1 reuse the score texts that OnEnable has already formatted.
		eMainPanelDataText[0].text = ePlayerPoint.text;
		eMainPanelDataText[1].text = eOpponentPoint.text;
		eMainPanelDataText[2].text = TextDataManager.Change("MSG_MATCH_T_STATS_01");
		eMainPanelDataText[3].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_15"), new object[]{ formation0 });
		eMainPanelDataText[4].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_21"), new object[]{ formation1 });
		eMainPanelDataText[5].text = TextDataManager.Change("MSG_MATCH_T_STATS_02");
		eMainPanelDataText[6].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_16"), new object[]{ StatsData.GetInstance().m_Result.m_Possession[0] });
		eMainPanelDataText[7].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_22"), new object[]{ StatsData.GetInstance().m_Result.m_Possession[1] });
		eMainPanelDataText[8].text = TextDataManager.Change("MSG_MATCH_T_STATS_03");
		eMainPanelDataText[9].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_17"), new object[]{ StatsData.GetInstance().m_Result.m_SkillActivation[0].ToString() });
		eMainPanelDataText[10].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_23"), new object[]{ StatsData.GetInstance().m_Result.m_SkillActivation[1].ToString() });
		eMainPanelDataText[11].text = TextDataManager.Change("MSG_MATCH_T_STATS_04");
		eMainPanelDataText[12].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_18"), new object[]{ StatsData.GetInstance().m_Result.m_ShootNum[0].ToString() });
		eMainPanelDataText[13].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_24"), new object[]{ StatsData.GetInstance().m_Result.m_ShootNum[1].ToString() });
		eMainPanelDataText[14].text = TextDataManager.Change("MSG_MATCH_T_STATS_05");
		eMainPanelDataText[15].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_19"), new object[]{ StatsData.GetInstance().m_Result.m_SetPlay[0].ToString() });
		eMainPanelDataText[16].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_25"), new object[]{ StatsData.GetInstance().m_Result.m_SetPlay[1].ToString() });
	}

	// 選手選手評価リストの作成
	private void CreateEvaluationList()
	{
		// プレイヤー側の決定
		GameObject objNaFlagImg = ePlayerEvaluation.transform.Find("NameWindow00/Flag").gameObject;
		// Both player flags, the one in the list header and ePlayerFlag, take the nationality id
		// from MatchSceneData's player match data.
		MatchSceneData.MatchData playerData =  MatchSceneData.GetInstance().m_PlayerMatchData;
		GameCommonManager.SetNationalityImage(objNaFlagImg, playerData.m_UserData.m_NationalityId);
		GameCommonManager.SetNationalityImage( ePlayerFlag.gameObject, playerData.m_UserData.m_NationalityId );

		Text playerNameText = ePlayerEvaluation.transform.Find("NameWindow00/NameText").GetComponent<Text>();
		// A missing Text component only leaves the name unset; the other child lookups in this
		// method are dereferenced directly.
		if( playerNameText )
			playerNameText.text = ePlayerTeamName.text;
		
		ePlayerEvaluation.transform.Find("StartingText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_10");
		ePlayerEvaluation.transform.Find("ReserveText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_11");
		
		// 対戦相手側の決定
		GameObject objNaFlagImg2 = eOpponentEvaluation.transform.Find("NameWindow00/Flag").gameObject;
		MatchSceneData.MatchData opponentData =  MatchSceneData.GetInstance().m_OpponentMatchData;
		GameCommonManager.SetNationalityImage(objNaFlagImg2, opponentData.m_UserData.m_NationalityId);
		GameCommonManager.SetNationalityImage( eOpponentFlag.gameObject, opponentData.m_UserData.m_NationalityId );

		// 対戦相手側
		Text opponentNameText = eOpponentEvaluation.transform.Find("NameWindow00/NameText").GetComponent<Text>();
		if( opponentNameText )
			opponentNameText.text = eOpponentTeamName.text;
		
		eOpponentEvaluation.transform.Find("StartingText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_10");
		eOpponentEvaluation.transform.Find("ReserveText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_11");

		Team team;
		
		//プレイヤー
		team = TeamManager.GetInstance().mPlayerTeam;
		if(team != null) {
			// Row i maps to a team member. Row 0 is the goalkeeper, rows 1 to 10 are
			// mFieldPlayers[i - 1] and rows from 11 on are mSubPlayers[i - 11]. So row 12 reads
			// mSubPlayers[1] and fills PlayerReview12. The row count comes from
			// MatchData.PlayerNames, and PlayerRatingValues is indexed the same way.
			for(int i = 0; i < MatchData.PlayerNames.Length; ++i)
			{
				GameObject playerObj = null;
				if( i == 0 )
				{
					playerObj = team.mGoalKeeper;
				}else if( 1 <= i && i <= 10 )
				{
					playerObj = team.mFieldPlayers[i - 1];
				}else if( i > 10 )
				{
					playerObj = team.mSubPlayers[i - 11];
				}
				
				// A missing member skips the row without touching its panel, so that panel keeps
				// its earlier active state and texts.
				if( playerObj == null )
					continue;
				
				// Panel names are padded to two digits, so row 3 looks up PlayerReview03.
				Transform evaluationTransformParent = ePlayerEvaluation.transform.Find("PlayerReview" + ( i ).ToString().PadLeft( 2, '0' ) );
				
				string playerName = MatchData.PlayerNames[i];
				if( playerName == null ) {
					evaluationTransformParent.gameObject.SetActive(false);
				}
				else
				{
					evaluationTransformParent.gameObject.SetActive(true);
					
					Text playerNameEvaText = evaluationTransformParent.Find("Name").gameObject.GetComponent<Text>();
					// mPlayingYear is the second argument of the name format, placed next to the
					// player's name.
					string initial = playerObj.GetComponent<Player>().mPlayingYear;
					string nameEvaTexText = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), new object[]{ playerName, initial });
					playerNameEvaText.text = nameEvaTexText;
					
					float playerPoint = MatchData.PlayerRatingValues[i];
					string playerPointString;
					// Ratings below 1.0 show the MSG_MATCH_T_STATS_12 text instead of a number.
					// Other ratings use one decimal, so 7.3 shows as 7.3 and 6 shows as 6.0.
					if(playerPoint < 1.0f) {
						playerPointString = TextDataManager.Change("MSG_MATCH_T_STATS_12");
					}
					else {
						playerPointString = playerPoint.ToString("F1");
					}

					Text playerPointEvaText = evaluationTransformParent.Find("Point").gameObject.GetComponent<Text>();
					playerPointEvaText.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_35"), new object[]{ playerPointString });
					Player dbPlayer = playerObj.GetComponent<Player>();
					// The position and rarity icons use the same helpers as the tournament list,
					// fed from the Player component's category and rarity values.
					if( dbPlayer )
					{
						SetPositionIconCup( dbPlayer.mPositionCategory, evaluationTransformParent );
						SetRarityIconCup( dbPlayer.mRarityType, evaluationTransformParent );
					}
				}
			}
		}
		
		team = TeamManager.GetInstance().mOpposingTeam;
		if( team != null )
		{
			// The opponent list covers only rows 0 to 10, the goalkeeper and field players. Any
			// later row hides its panel, so opponent substitutes are never listed. Unlike the
			// player loop, the panel is looked up before the member checks.
			for( int i = 0; i < MatchData.OpponentNames.Length; ++i )
			{
				Transform 	evaluationTransformParent = eOpponentEvaluation.transform.Find("PlayerReview" + ( i ).ToString().PadLeft(2, '0'));
				
				GameObject	playerObj = null;
				
				if(i == 0) {
					playerObj = team.mGoalKeeper;
				}
				else if(1 <= i && i <= 10) {
					playerObj = team.mFieldPlayers[i - 1];
				}
				else {
					evaluationTransformParent.gameObject.SetActive(false);
					continue;
				}

				if( playerObj == null )
					continue;
				
				string	playerName = MatchData.OpponentNames[i];
				if(playerName == null)
					evaluationTransformParent.gameObject.SetActive(false);
				else
				{
					evaluationTransformParent.gameObject.SetActive(true);
					Text playerNameEvaText = evaluationTransformParent.Find("Name").gameObject.GetComponent<Text>();
					string initial = playerObj.GetComponent<Player>().mPlayingYear;
					string nameEvaTexText = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), new object[]{ playerName, initial });
					playerNameEvaText.text = nameEvaTexText;
					
					float playerPoint = MatchData.OpponentRatingValues[i];
					string playerPointString;
					if(playerPoint < 1.0f)
						playerPointString = TextDataManager.Change("MSG_MATCH_T_STATS_12");
					else
						playerPointString = playerPoint.ToString("F1");
					
					Text playerPointEvaText = evaluationTransformParent.Find("Point").gameObject.GetComponent<Text>();
					playerPointEvaText.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_35"), new object[]{ playerPointString });
					Player dbPlayer = playerObj.GetComponent<Player>();
					if( dbPlayer )
					{
						SetPositionIconCup( dbPlayer.mPositionCategory, evaluationTransformParent );
						SetRarityIconCup( dbPlayer.mRarityType, evaluationTransformParent );
					}
				}
			}
		}
	}

	public void OnClickSecretaryButton(){
		// The decide sound plays only once sounds are loaded; the dialog opens either way.
		if( Sound.mIsSoundLoad ){
			Sound.PlayDecideSE ();
		}
		
		callSecretaryDialog();
	}
	
	/// <summary>
	/// Picks one assistant message by testing the result in a fixed priority. The tests are:
	/// possession at or below m_PossessionBorder, then fewer skill activations, fewer shots and
	/// fewer set plays than the opponent, and otherwise the last group. Within each group a win, a
	/// draw or a loss selects one of three keys. For example, possession 55 with a border of 40
	/// skips the first test. Skills of 3 against 5 then hit the second, so a won match gives
	/// MESS_MATCH_RESULT_S_STATS_04. Once one test matches, the later ones are not checked.
	/// </summary>
	private void callSecretaryDialog()
	{
		string text = string.Empty;
		// キープ率が、キープ率ボーダーの下回っている
		if(StatsData.GetInstance().m_Result.m_Possession[0] <= StatsData.GetInstance().m_Result.m_PossessionBorder)
		{
			if( StatsData.GetInstance().m_Result.m_IsWin )			text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_01" );
			else if( StatsData.GetInstance().m_Result.m_IsDraw )	text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_02" );
			else													text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_03" );
		}
		// 個人スキルの発生回数で負けている
		else if(StatsData.GetInstance().m_Result.m_SkillActivation[0] < StatsData.GetInstance().m_Result.m_SkillActivation[1])
		{
			if( StatsData.GetInstance().m_Result.m_IsWin )			text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_04" );
			else if( StatsData.GetInstance().m_Result.m_IsDraw )	text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_05" );
			else													text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_06" );
		}
		// シュート数で負けている
		else if(StatsData.GetInstance().m_Result.m_ShootNum[0] < StatsData.GetInstance().m_Result.m_ShootNum[1])
		{
			if( StatsData.GetInstance().m_Result.m_IsWin )			text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_07" );
			else if( StatsData.GetInstance().m_Result.m_IsDraw )	text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_08" );
			else													text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_09" );
		}
		// セットプレー数で負けている
		else if(StatsData.GetInstance().m_Result.m_SetPlay[0] < StatsData.GetInstance().m_Result.m_SetPlay[1])
		{
			if( StatsData.GetInstance().m_Result.m_IsWin )			text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_10" );
			else if( StatsData.GetInstance().m_Result.m_IsDraw )	text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_11" );
			else													text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_12" );
		}
		else
		{
			if( StatsData.GetInstance().m_Result.m_IsWin )			text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_13" );
			else if( StatsData.GetInstance().m_Result.m_IsDraw )	text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_14" );
			else													text = GameStateManager.GetAssistantMessage( "MESS_MATCH_RESULT_S_STATS_15" );
		}

		// The dialog's result callback is empty, so the button result is ignored.
		DialogManager.mInstance.CallSecretaryDialog(TextDataManager.Change("MSG_TOP_S_ADVICE"),
		                                            text,
		                                            delegate(Dialog dialog, int result) {
		},
		                                            false, false);
	}

	//tournament
	
	public void SetCupStats( CupStats _cup_stats )
	{
		// Stores the tournament record and rebuilds the whole view from it. It overwrites the
		// shared StatsData result, so any later secretary advice reflects the tournament figures.
		// A network access is added here and removed at the end only if IsNetworkAccess is set.
		DialogManager.GetInstance().AddNetworkAccess();

		// With m_cupStats set, a later OnEnable skips the match-path build, so the view keeps the
		// tournament data until ClearCupStats is called.
		m_cupStats = _cup_stats;

		StatsData.Result result = StatsData.GetInstance().m_Result;
		
		// A loss is the case where neither flag is set, which is why callSecretaryDialog picks its
		// third key when both are false.
		result.m_IsWin = m_cupStats.GetUserScore() > m_cupStats.GetOpponentScore();
		result.m_IsDraw = m_cupStats.GetUserScore() == m_cupStats.GetOpponentScore();
		
		var POSSESSION_THRESHOLD			= 10;
		// Possession at or below 10 is multiplied by 10, and larger values are kept as they are:
		// 10 becomes 100, 0 stays 0 and 11 stays 11.
		result.m_Possession[0]				= (m_cupStats.GetUserPossession()		<= POSSESSION_THRESHOLD) ? m_cupStats.GetUserPossession() * POSSESSION_THRESHOLD : m_cupStats.GetUserPossession();
		result.m_Possession[1]				= (m_cupStats.GetOpponentPossession()	<= POSSESSION_THRESHOLD) ? m_cupStats.GetOpponentPossession() * POSSESSION_THRESHOLD : m_cupStats.GetOpponentPossession();
		
		result.m_SkillActivation[0] = m_cupStats.GetUserSkills();
		result.m_SkillActivation[1] = m_cupStats.GetOpponentSkills();
		result.m_ShootNum[0] = m_cupStats.GetUserShoots();
		result.m_ShootNum[1] = m_cupStats.GetOpponentShoots();
		result.m_SetPlay[0] = m_cupStats.GetUserSetPlay();
		result.m_SetPlay[1] = m_cupStats.GetOpponentSetPlay();
		
		//user team
		ePlayerTeamName.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_14"), new object[]{ GameStateManager.mUserData.mValue.club_name });
		//opponent team
		eOpponentTeamName.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_20"), new object[]{ m_cupStats.other_user.club_name });
		//score
		ePlayerPoint.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_26"), new object[]{ m_cupStats.GetUserScore().ToString() });
		eOpponentPoint.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_26_ENEMY"), new object[]{ m_cupStats.GetOpponentScore().ToString() });
		//OPPONENT IMAGE
		Init( m_cupStats.other_user.emblem_item_id, m_cupStats.other_user.division_id );
		
		// Both builders run after the names and scores above are set, because slots 0 and 1 copy
		// the score texts and the list headers copy the team name texts.
		createStatsWindowCup();
		CreateEvaluationListCup();
		
		//1行目はカップ名
		string tournament_name = string.Empty;
		// Cup type 3 uses the cup name alone; every other type appends a separator text and the
		// phase name.
		if(m_cupStats.cup_type == 3)
		{
			//WORLD CUP
			tournament_name = m_cupStats.GetCupName();
		}
		else
		{
			//other
			tournament_name = m_cupStats.GetCupName() + TextDataManager.Change("MSG_COMMON_T_PARTITION4FRACTION") + m_cupStats.GetCupPhaseName();
		}
		eTitleText.text = tournament_name;			
		
		if( DialogManager.GetInstance().IsNetworkAccess )
			DialogManager.GetInstance().SubNetworkAccess();
	}
	
	
	//パラメータセット」
	void SetRarityIconCup( int id, Transform panel )
	{
		// Hides the Rare child when SetRarityShortImage returns false. When it returns true, this
		// method does not change the active state itself.
		GameObject rare = panel.FindChild("Rare").gameObject;
		bool enabled = GameCommonManager.SetRarityShortImage( rare, id );
		if( !enabled )
			rare.SetActive( enabled );
	}
	
	//パラメータセット」
	void SetPositionIconCup( int position, Transform panel )
	{
		// The int position is cast directly to Player.category for the image lookup.
		GameObject posi = panel.FindChild("Position").gameObject;
		GameCommonManager.SetPositionImage( posi, (Player.category)position );

	}

	
	/// <summary>
	/// Uses the same slot layout as createStatsWindow and relies on m_cupStats being set.
	/// Formations, skills, shots and set plays come straight from CupStats fields, while possession
	/// is read from the StatsData result as normalized in SetCupStats.
	/// </summary>
	private void createStatsWindowCup() {
		//フォーメーション
		FormationData formationData0 = FormationDataManager.Get( m_cupStats.user_formation );
		FormationData formationData1 = FormationDataManager.Get( m_cupStats.opponent_formation );
		string formation0 = string.Empty;
		string formation1 = string.Empty;
		if (formationData0 != null) {
			formation0 = formationData0.name;
		}
		if (formationData1 != null) {
			formation1 = formationData1.name;
		}
		
		eMainPanelDataText[0].text = ePlayerPoint.text;
		eMainPanelDataText[1].text = eOpponentPoint.text;
		eMainPanelDataText[2].text = TextDataManager.Change("MSG_MATCH_T_STATS_01");
		eMainPanelDataText[3].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_15"), new object[]{ formation0 });
		eMainPanelDataText[4].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_21"), new object[]{ formation1 });
		eMainPanelDataText[5].text = TextDataManager.Change("MSG_MATCH_T_STATS_02");
		// The panel shows the possession normalized in SetCupStats, so 6 is shown as 60 and 55 as 55.
		eMainPanelDataText[6].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_16"), new object[]{ StatsData.GetInstance().m_Result.m_Possession[0] });
		eMainPanelDataText[7].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_22"), new object[]{ StatsData.GetInstance().m_Result.m_Possession[1] });
		eMainPanelDataText[8].text = TextDataManager.Change("MSG_MATCH_T_STATS_03");
		eMainPanelDataText[9].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_17"), new object[]{ m_cupStats.user_skill.ToString() });
		eMainPanelDataText[10].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_23"), new object[]{ m_cupStats.opponent_skill.ToString() });
		eMainPanelDataText[11].text = TextDataManager.Change("MSG_MATCH_T_STATS_04");
		eMainPanelDataText[12].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_18"), new object[]{ m_cupStats.user_shoot.ToString() });
		eMainPanelDataText[13].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_24"), new object[]{ m_cupStats.opponent_shoot.ToString() });
		eMainPanelDataText[14].text = TextDataManager.Change("MSG_MATCH_T_STATS_05");
		eMainPanelDataText[15].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_19"), new object[]{ m_cupStats.user_set_play.ToString() });
		eMainPanelDataText[16].text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_25"), new object[]{ m_cupStats.opponent_set_play.ToString() });
	}
	
	// 選手選手評価リストの作成
	private void CreateEvaluationListCup()
	{
		// プレイヤー側の決定
		GameObject objNaFlagImg = ePlayerEvaluation.transform.Find("NameWindow00/Flag").gameObject;
		// The player side still takes its nationality from MatchSceneData, while the opponent side
		// below uses the tournament record.
		MatchSceneData.MatchData playerData =  MatchSceneData.GetInstance().m_PlayerMatchData;
		GameCommonManager.SetNationalityImage(objNaFlagImg, playerData.m_UserData.m_NationalityId );
		GameCommonManager.SetNationalityImage( ePlayerFlag.gameObject, playerData.m_UserData.m_NationalityId );
		
		Text playerNameText = ePlayerEvaluation.transform.Find("NameWindow00/NameText").GetComponent<Text>();
		if( playerNameText )
			playerNameText.text = ePlayerTeamName.text;
		
		ePlayerEvaluation.transform.Find("StartingText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_10");
		ePlayerEvaluation.transform.Find("ReserveText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_11");
		
		// 対戦相手側の決定
		GameObject objNaFlagImg2 = eOpponentEvaluation.transform.Find("NameWindow00/Flag").gameObject;
		// Nationality id 0 is used when there is no record or no other_user.
		int national_id = 0;
		if( m_cupStats != null && m_cupStats.other_user != null )
			national_id = m_cupStats.other_user.nationality_id;
		GameCommonManager.SetNationalityImage( objNaFlagImg2, national_id );
		GameCommonManager.SetNationalityImage( eOpponentFlag.gameObject, national_id );
		
		// 対戦相手側
		Text opponentNameText = eOpponentEvaluation.transform.Find("NameWindow00/NameText").GetComponent<Text>();
		if( opponentNameText )
			opponentNameText.text = eOpponentTeamName.text;
		
		eOpponentEvaluation.transform.Find("StartingText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_10");
		eOpponentEvaluation.transform.Find("ReserveText").GetComponent<Text>().text = TextDataManager.Change("MSG_MATCH_T_STATS_11");
		
		// Rating entry i fills PlayerReview i. The player list is read for up to 17 entries and
		// the opponent list for up to 16.
		if( m_cupStats != null )
		{
			//プレイヤー
			for(int i = 0; i < 17; i++)
			{
				// Rows past the end of the list, or every row when the list is null, are skipped
				// before the panel is hidden, so those panels keep their previous state.
				if( m_cupStats.user_rating_footballers == null || i >= m_cupStats.user_rating_footballers.Count )
					continue;

				//監督コメント
				if( m_cupStats.user_rating_footballers[i].footballer_id == 0)
				{
					if( m_cupStats.user_rating_footballers[i].rate != null )
						this.SetCoachEvaluation(m_cupStats.user_rating_footballers[i].rate.Value);
					continue;
				}
				
				//OFF ALL
				Transform evaluationTransformParent = ePlayerEvaluation.transform.Find("PlayerReview" + (i).ToString().PadLeft(2, '0'));
				// The panel is hidden first and shown again only once footballer data with a name
				// is found, so unknown ids leave the row hidden.
				evaluationTransformParent.gameObject.SetActive(false);
				
				CommonFootballerData pcPlayerData = PcFootballerDataManager.Get( m_cupStats.user_rating_footballers[i].footballer_id );
				if( pcPlayerData != null )
				{
					string 		playerName = pcPlayerData.name;
					if(playerName == null)
						continue;
					
					// playing_year fills the same second argument of the name format that
					// mPlayingYear fills in the match list.
					string		playerShirt = pcPlayerData.playing_year;
					
					evaluationTransformParent.gameObject.SetActive(true);
					
					Text playerNameEvaText = evaluationTransformParent.Find("Name").gameObject.GetComponent<Text>();
					string nameEvaTexText = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), new object[]{ playerName, playerShirt });
					playerNameEvaText.text = nameEvaTexText;
					
					if( m_cupStats.user_rating_footballers[i].rate != null )
					{
						float playerPoint = m_cupStats.user_rating_footballers[i].rate.Value;
						string playerPointString;
						if(playerPoint < 1.0f) {
							playerPointString = TextDataManager.Change("MSG_MATCH_T_STATS_12");
						}
						else {
							playerPointString = playerPoint.ToString("F1");
						}
						
						Text playerPointEvaText = evaluationTransformParent.Find("Point").gameObject.GetComponent<Text>();
						playerPointEvaText.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_35"), new object[]{ playerPointString });
					}
					else
					{
						// A missing rate shows the placeholder text alone, without the
						// MSG_MATCH_T_STATS_35 wrapper that a rating below 1.0 still gets.
						Text playerPointEvaText = evaluationTransformParent.Find("Point").gameObject.GetComponent<Text>();
						playerPointEvaText.text = TextDataManager.Change("MSG_MATCH_T_STATS_12");
					}
					
					// Position and rarity come from the footballer data, with
					// other_pc_footballers_specialty_id passed as the rarity id.
					SetPositionIconCup( (int)pcPlayerData.position_id, evaluationTransformParent );
					SetRarityIconCup( pcPlayerData.other_pc_footballers_specialty_id, evaluationTransformParent );
				}
			}
			
			for( int i = 0; i < 16; ++i )
			{
				//OFF ALL
				Transform 	evaluationTransformParent = eOpponentEvaluation.transform.Find("PlayerReview" + (i).ToString().PadLeft(2, '0'));
				// Opponent panels are hidden before the range check, so rows beyond the list stay
				// hidden, unlike in the player loop. This side has no coach-entry check.
				evaluationTransformParent.gameObject.SetActive(false);
				
				if( m_cupStats.opponent_rating_footballers != null && i < m_cupStats.opponent_rating_footballers.Count )
				{
					CommonFootballerData pcPlayerData = PcFootballerDataManager.Get(  m_cupStats.opponent_rating_footballers[i].footballer_id );
					if( pcPlayerData != null )
					{
						string 		playerName = pcPlayerData.name;
						if(playerName == null)
							continue;
						
						string		playerShirt = pcPlayerData.playing_year;
						
						evaluationTransformParent.gameObject.SetActive(true);
						
						Text playerNameEvaText = evaluationTransformParent.Find("Name").gameObject.GetComponent<Text>();
						string nameEvaTexText = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERNAME"), new object[]{ playerName, playerShirt });
						playerNameEvaText.text = nameEvaTexText;
						
						if( m_cupStats.opponent_rating_footballers[i].rate != null )
						{
							float playerPoint = m_cupStats.opponent_rating_footballers[i].rate.Value;
							string playerPointString;
							if(playerPoint < 1.0f) {
								playerPointString = TextDataManager.Change("MSG_MATCH_T_STATS_12");
							}
							else {
								playerPointString = playerPoint.ToString("F1");
							}
							
							Text playerPointEvaText = evaluationTransformParent.Find("Point").gameObject.GetComponent<Text>();
							playerPointEvaText.text = StringUtility.Format(TextDataManager.Change("MSG_MATCH_T_STATS_35"), new object[]{ playerPointString });
						}
						else
						{
							Text playerPointEvaText = evaluationTransformParent.Find("Point").gameObject.GetComponent<Text>();
							playerPointEvaText.text = TextDataManager.Change("MSG_MATCH_T_STATS_12");
						}
						
						SetPositionIconCup( (int)pcPlayerData.position_id, evaluationTransformParent );
						SetRarityIconCup( pcPlayerData.other_pc_footballers_specialty_id, evaluationTransformParent );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only drops the record; the panels keep their texts until the next OnEnable rebuilds them
	/// from the match data.
	/// </summary>
	public void ClearCupStats()
	{
		m_cupStats = null;
	}
}
