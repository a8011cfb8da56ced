/*
 * Drives the post-match result screen. Each time the object is enabled it resets tutorial
 * overlays, works out the tutorial stage from MatchScene, shows the score and the win/lose/draw
 * banner, and fills the goal-scorer rows. It then lets configrationSettingOfGameMode set buttons
 * and flags per game mode before running the level-up report or the item dialogs. The button
 * handlers either send finish or rematch network messages, whose replies CallbackMessage
 * processes, or hand control to MatchScene windows. bGoStatus, the lock flags and m_TutorialType
 * carry state between OnEnable, the handlers and the replies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

/// <summary>
/// Every handler assumes the inspector references below are assigned; most of them are dereferenced
/// without null checks.
/// </summary>
public class ResultWindowManager : MonoBehaviour
{
	public Text ePlayerPoint;
	public Text eOpponentPoint;
	public MatchScene eMatch;
	/// <summary>
	/// Holds one row per goal index, with children named "NameText{i}", "TimeText{i}" and
	/// "Rare{i}"; its rect height is also used to size the scroll content.
	/// </summary>
	public GameObject ePlayerPointPanael;
	public GameObject eOpponentPointPanel;
	public GameObject eWinObj;
	public GameObject eLoseObj;
	public GameObject eDrawObj;
	public GameObject eStats;
	public GameObject eFriend;
	/// <summary>
	/// Its mLocked is set in OnEnable to the inverse of enableFriendButton, but only while eFriend
	/// is active.
	/// </summary>
	public LockButton e_LockFriendButton;
	public GameObject eNext;
	public GameObject eRematch;
	public LockButton e_LockRematchButton;

	[Header("ギルドポイントの評価")]
	[SerializeField] public GameObject	eScoreEvaluate;			/// 評価

	// ユニオンスコア結果ウィンドウ
	[SerializeField] public UnionScoreResultWindow e_UnionScoreWindow;

	// ギルドスコア評価表示
	[SerializeField] public GuildScoreEvaluate		e_GuildScoreEvaluate;

	[Header("チュートリアル時の見せ用カーソル")]
	public GameObject eTutorialCursorLo;

	[Header("チュートリアル時スコアフォーカス用ウィンドウ")]
	public GameObject e_TutorialNextTap;
	public GameObject e_TutorialStatsFocus;
	public GameObject e_TutorialStatsTap;

	/// <summary>
	/// Set only by the Career branches of configrationSettingOfGameMode and sent with finish and
	/// rematch messages; other modes leave whatever value it already had.
	/// </summary>
	public int mLeagueId;
	/// <summary>
	/// Copied from the scene's TheGame on each enable and sent with every finish and rematch
	/// message.
	/// </summary>
	public string mTransactionKey;

	// スクロール
	public ScrollRect eScrollRect;
	public RectTransform eRectTransformArea;
	public GameObject e_ScrollBar;

	/// <summary>
	/// Index into the message list of callTutorialSecretaryDialog2052; OnEnable resets it to 0 for
	/// the FIRST tutorial stage.
	/// </summary>
	private int m_TutorialMsgIndex = -1;
	/// <summary>
	/// Starts at -1; OnEnable shows the FIRST-stage dialog only while it is -1, and PushStatsButton
	/// moves it from 0 to 1.
	/// </summary>
	private int m_TutorialGotoStats = -1;

	/// <summary>
	/// Cleared on every enable; while true, PushFriendButton returns right after the sound.
	/// </summary>
	private bool bFriendLock = false;
	/// <summary>
	/// Cleared on every enable, then set for tutorial stages SECOND and THIRD and after a cup
	/// tutorial step advances; it shows the LockIcon and blocks PushRematchButton.
	/// </summary>
	private bool bRematchLock = false;

	/// <summary>
	/// Set by PushStatsButton and cleared by PushNextButton, but not touched by OnEnable, so it
	/// survives the window being hidden and shown again.
	/// </summary>
	private bool bGoStatus = false;

	/// <summary>
	/// Recomputed at the start of every OnEnable from MatchScene checks.
	/// </summary>
	private tutorialType m_TutorialType = tutorialType.NONE;

	/// <summary>
	/// Only compared for equality; NONE is -1 so that the stage values start at 0.
	/// </summary>
	private enum tutorialType
	{
		NONE = -1,

		//  ドラフト時は逆
		//  チュートリアル(２回目以降)
		FIRST = 0,

		//  ドラフトリーグへ(初回)
		SECOND,

		//  ジュニアリーグODAインへ(初回)
		THIRD,

		// チュートリアルリーグ戦(2～3回目)
		TUTORIAL_LEAGUE,
	}

	// レベル上げによる天井解放の試合で使用するアイテム
	static readonly int REVENGE_TICKET_ID = 31;


	// Use this for initialization
	void Start ()
	{
		// Each button needs a child named "BthText" holding a Text; FindChild returns null
		// otherwise and the .gameObject access throws. OnEnable runs before Start in Unity, so
		// these captions are set after the first OnEnable.
		GameObject StatsObject = eStats.transform.FindChild ("BthText").gameObject;
		StatsObject.GetComponent<Text> ().text = TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_83");

		GameObject FriendObject = eFriend.transform.FindChild ("BthText").gameObject;
		FriendObject.GetComponent<Text> ().text = TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_93");
	
		GameObject nextObject = eNext.transform.FindChild ("BthText").gameObject;
		nextObject.GetComponent<Text> ().text = TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_98");

		GameObject rematchObject = eRematch.transform.FindChild ("BthText").gameObject;
		rematchObject.GetComponent<Text> ().text = TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_90");

		GameObject evaluateObject = eScoreEvaluate.transform.FindChild ("BthText").gameObject;
		evaluateObject.GetComponent<Text> ().text = TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_111");

		// Runs as a coroutine, so the players are hidden over later frames rather than before
		// Start returns.
		StartCoroutine (CutScene.HideAllPlayers ());
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Player Data setting
	/// </summary>
	/// <param name="playerPointPanel">Player point panel.</param>
	/// <param name="playerName">Player name.</param>
	/// <param name="playerScoredTime">Player scored time.</param>
	/// <param name="index">Index.</param>
	void setPlayerPointPanel (ref GameObject playerPointPanel, string playerName, string playerScoredTime, int index)
	{
		// Rows with no scorer get a null name and an empty time from setScrollingArea, which
		// overwrites whatever text the row showed on an earlier enable.
		if (playerPointPanel != null) {
			playerPointPanel.transform.FindChild ("NameText" + index).gameObject.GetComponent<Text> ().text = playerName;
			playerPointPanel.transform.FindChild ("TimeText" + index).gameObject.GetComponent<Text> ().text = playerScoredTime;
		}
	}

	/// <summary>
	/// Sets the rarity.
	/// </summary>
	/// <param name="scoredPlayer">Scored player.</param>
	/// <param name="playerPointPanel">Player point panel.</param>
	/// <param name="index">Index.</param>
	void setRarity (ref GameObject scoredPlayer, ref GameObject playerPointPanel, int index)
	{
		// Three cases: a scorer and a panel show the short rarity image, hidden if
		// SetRarityShortImage returns false; a panel without a scorer hides the icon; a null panel
		// changes nothing.
		if (scoredPlayer != null && playerPointPanel != null) {
			// The rarity comes from the Player component on the scorer's GameObject, so every
			// non-null entry in the goal arrays must carry one.
			int rareIndex = scoredPlayer.GetComponent<Player> ().mRarityType;
			bool IsSucessed = GameCommonManager.SetRarityShortImage (playerPointPanel.transform.FindChild ("Rare" + index).gameObject, rareIndex);
			if (IsSucessed) {
				playerPointPanel.transform.FindChild ("Rare" + index).gameObject.SetActive (true);
			} else {
				playerPointPanel.transform.FindChild ("Rare" + index).gameObject.SetActive (false);
			}
		} else if (playerPointPanel != null) {
			playerPointPanel.transform.FindChild ("Rare" + index).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Sets the scrolling area.
	/// </summary>
	/// <param name="maxPoint">Max point.</param>
	/// <param name="blankPos">Blank position.</param>
	void setScrollingArea (int maxPoint, int blankPos)
	{
		// FootballerNameに初期値を入れないとnullが回収したデータをすり抜けたときに入ってきちゃう。

		int tmpBlankPos = blankPos;
		// Rows per side that have a scorer name; the larger count sets the scroll content height.
		int fCntWithName = 0;
		int eCntWithName = 0;

		// maxPoint is the shorter of the two goal array lengths (set in OnEnable), so index i is
		// read from both sides' name, time and goal arrays.
		for (int i = 0; i < maxPoint; i++) {
			string fName = string.Empty;
			string eName = string.Empty;
			string fTimeText = string.Empty;
			string eTimeText = string.Empty;

			// A null name marks an index with no goal for that side; its playing year and time are
			// then skipped.
			fName = MatchData.PlayerGoalNames [i];
			eName = MatchData.OpponentGoalNames [i];

			if (fName != null) {

				string playingYear = MatchData.PlayerGoals [i].GetComponent<Player>().mPlayingYear;
				// The display name is built from a text-key template filled with the name and the
				// Player's playing year.
				fName = StringUtility.Format( TextDataManager.Change ("MSG_COMMON_T_PLAYERNAME"), new object[] { fName , playingYear });
				fTimeText = StringUtility.Format (TextDataManager.Change ("MSG_MATICH_RESULT_T_GOAL_TIME_01"), new object[] { MatchData.PlayerGoalTimes [i].ToString () });
				fCntWithName++;
			}
			
			if (eName != null) {
				string playingYear = MatchData.OpponentGoals [i].GetComponent<Player>().mPlayingYear;
				eName = StringUtility.Format( TextDataManager.Change ("MSG_COMMON_T_PLAYERNAME"), new object[] { eName , playingYear });
				eTimeText = StringUtility.Format (TextDataManager.Change ("MSG_MATICH_RESULT_T_GOAL_TIME_01"), new object[] { MatchData.OpponentGoalTimes [i].ToString () });
				eCntWithName++;
			}

			// プレイヤー(味方)
			setPlayerPointPanel (ref ePlayerPointPanael, fName, fTimeText, i);
			// プレイヤー(敵)
			setPlayerPointPanel (ref eOpponentPointPanel, eName, eTimeText, i);

			// Passing array elements by ref gives setRarity the slot itself; setRarity does not
			// reassign it.
			setRarity (ref MatchData.PlayerGoals [i], ref ePlayerPointPanael, i);
			setRarity (ref MatchData.OpponentGoals [i], ref eOpponentPointPanel, i);

			if (fName == null && eName == null && tmpBlankPos == maxPoint) {
				tmpBlankPos = i;
			}
		}

		// 最初つね位置初期化
		eScrollRect.verticalNormalizedPosition = 1;

		// With no scorers on either side the content size and scrollbar keep their earlier state.
		if (fCntWithName > 0 || eCntWithName > 0) {
			int area = (fCntWithName >= eCntWithName) ? fCntWithName : eCntWithName;
			float height = ePlayerPointPanael.GetComponent<RectTransform> ().rect.height;
			// Row height is the panel height divided by maxPoint - 1, times the larger row count.
			// Example: panel height 400, maxPoint 5, area 3 gives 400 / 4 * 3 = 300.
			float posY = height / (maxPoint - 1) * area;

			Vector2 vector = new Vector2 (eRectTransformArea.rect.width, posY);
			eRectTransformArea.sizeDelta = vector;

			// 表示するか
			if (fCntWithName > 3 || eCntWithName > 3) {
				e_ScrollBar.SetActive (true);
			} else {
				e_ScrollBar.SetActive (false);
			}
		}
	}

	/// <summary>
	/// ゲームモード別でのリザルトボタンやレベルアップ等挙動をセッティング.
	/// </summary>
	/// <param name="isLevelupProcess">If set to <c>true</c> is levelup process.</param>
	/// <param name="isCampaignItems">If set to <c>true</c> is campaign items.</param>
	/// <param name="isGuildDropItems">If set to <c>true</c> is guild drop items.</param>
	/// <param name="enableRematchButton">If set to <c>true</c> enable rematch button.</param>
	/// <param name="enableFriendButton">If set to <c>true</c> enable friend button.</param>
	void configrationSettingOfGameMode (ref bool isLevelupProcess ,ref bool isCampaignItems, ref bool isGuildDropItems, 
		ref bool enableRematchButton, ref bool enableFriendButton)
	{
		// The flags come in by ref with OnEnable's defaults, and each branch only overrides some
		// of them. A game mode with no case here leaves the flags and button visibility unchanged.
		switch (GameStateManager.mGameMode) {
		case GameStateManager.GameMode.Career:
			{
				//スコア評価ボタンは暫くを非表示。
				eScoreEvaluate.SetActive (false);

				if (GameStateManager.mIsCareerMatchType == GameStateManager.CareerMatchType.Raid) {
					// Raid matches use the raid league id, which is then sent with the raid finish
					// and rematch messages.
					mLeagueId = CareerDataManager.Instance.GetLeagueRaidId ();
					//ボタン制御
					eRematch.SetActive (true);
					eFriend.SetActive (false);

					//敗北だったらリザルトボタンをリマッチのみにする
					if (!GameStateManager.IsDisableRematch && eLoseObj.activeSelf) {
						string str = TextDataManager.Change ("MSG_MATCH_RESULT_S_REMATCH_03");
						callSecretaryDialog(str);
					}

					// 勝利しているならロック
					if (eWinObj.activeSelf) {
						// A won raid locks the rematch button through e_LockRematchButton.mLocked.
						enableRematchButton = false;
					}

				} else if (GameStateManager.mIsCareerMatchType == GameStateManager.CareerMatchType.Friend) {

					// Friend career matches hide rematch and always show the friend button.
					mLeagueId = CareerDataManager.Instance.GetLeagueId ();
					eRematch.SetActive (false);

					eFriend.SetActive (true);

				} else {
					//ボタン制御
					eRematch.SetActive (true);

					// The friend button is hidden during any tutorial stage, even though rematch
					// stays visible.
					if (m_TutorialType == tutorialType.NONE) {
						eFriend.SetActive (true);
					} else {
						eFriend.SetActive (false);
					}
					mLeagueId = CareerDataManager.Instance.GetLeagueId ();
				}


				//チュートリアル中のレベルアップ
				if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag ("TUTORIAL_STATUS_SAVE_CAREER_MATCH_2")) {

					//レベルアップ抑制
					isLevelupProcess = false;

					GameStateManager.mTutorialUserDataPrev = GameStateManager.mUserData.mPrevValue;
				}
			}
			break;
		case GameStateManager.GameMode.Cup:
			{
				// Campaign items take effect in OnEnable only when the level-up report is off;
				// otherwise levelUpProc's completion callback shows them.
				isCampaignItems = true;

				eRematch.SetActive (false);

				// スコア評価は無し
				eScoreEvaluate.SetActive (false);

                // The first campaign tutorial match hides the friend button, skips level-up and
                // disables the back button. It also disables the coin button until its end flag is
                // set, and PushNextButton turns both buttons back on.
                if (GameStateManager.mCurrentCupData.mCupStatus == CupStatus.CampaignTutorial1_1)
                {
                    eFriend.SetActive(false);
                    isLevelupProcess = false;
                    if (!SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_TUTORIAL_CUP_MATCH_1_1_END"))
                    {
                        MenuCommon.Instance.SetHeaderCoinButtonEnable(false, true);
                    }
                    MenuCommon.Instance.SetBackButtonEnable(false, false);

                }else
                {
                    eFriend.SetActive(true);
                }
			}
			break;
		case GameStateManager.GameMode.Guild:
			{
				// This flag is set here, but OnEnable does not read it when choosing between
				// level-up and items.
				isGuildDropItems = true;

				eRematch.SetActive (false);

				// スコア評価ボタン表示
				eScoreEvaluate.SetActive (true);

				eFriend.SetActive (true);
				// Each link of the chain is null-checked; a friendship value above 0 counts as
				// already being friends, and the button is then locked.
				if( UnionCupDataManager.mOpponent != null &&
					UnionCupDataManager.mOpponent.other_user != null &&
					0 < UnionCupDataManager.mOpponent.other_user.friendship )
				{
					// 既に友人
					enableFriendButton = false;
				}
			}
			break;
		case GameStateManager.GameMode.FriendlyMatch:
			{
				// レベルアップ抑止
				isLevelupProcess = false;

				// Friendly matches never offer a rematch or a score evaluation.
				eRematch.SetActive (false);

				// スコア評価無し
				eScoreEvaluate.SetActive (false);

				// The friend button is hidden for friend-type friendly matches; for other types it
				// is locked when friendship is already above 0.
				if (GameStateManager.mIsFriendlyMatchType == GameStateManager.FriendlyMatchType.Friend) {
					eFriend.SetActive (false);
				} else {
					eFriend.SetActive (true);
				}
				if( MatchSceneData.GetInstance ().m_OpponentOtherUser != null &&
					0 < MatchSceneData.GetInstance ().m_OpponentOtherUser.friendship )
				{
					// 既に友人
					enableFriendButton = false;
				}
			}
			break;
		}
	}


	void OnEnable ()
	{
		// Locks reset on every enable, including the return from the stats window, and are then
		// set again below as needed.
		bFriendLock = false;
		bRematchLock = false;

		// チュートリアル用のシェアボタンを見せるために表示しておく
		eTutorialCursorLo.SetActive (false);

		// シェアボタンリザルト演出
		e_TutorialNextTap.SetActive (false);
		e_TutorialStatsFocus.SetActive (false);
		e_TutorialStatsTap.SetActive (false);

		//ユニオンスコア表示
		e_UnionScoreWindow.gameObject.SetActive (false);

		// ギルドスコア評価UI削除
		e_GuildScoreEvaluate.gameObject.SetActive (false);

		// The checks run in order and the first match wins, so league numbers 1, 2 and 3 are
		// tested before the general tutorial-league check.
		if (eMatch.IsTutorialJunior1LeagueNumber (1)) {
			m_TutorialType = tutorialType.FIRST;
		} else if (eMatch.IsTutorialJunior1LeagueNumber (2)) {
			m_TutorialType = tutorialType.SECOND;
			//リマッチロック
			bRematchLock = true;
		} else if (eMatch.IsTutorialJunior1LeagueNumber (3)) {
			m_TutorialType = tutorialType.THIRD;
			//リマッチロック
			bRematchLock = true;

		} else if (eMatch.IsTutorialLeague ()) {
			m_TutorialType = tutorialType.TUTORIAL_LEAGUE;
		}else{
			m_TutorialType = tutorialType.NONE;
		}

		MenuCommon.Instance.ChangeMenuType (MenuCommon.MENU_TYPE.NORETURN_NOFOOTER);
		MenuCommon.Instance.SetOnButtonClickReturnCallback (MenuCommon.Instance.DefaultOnButtonClickReturn);

		int playerPoint = MatchData.PlayerScore;
		int opponentPoint = MatchData.OpponentScore;

		//テキストの書き換え
		ePlayerPoint.text = StringUtility.Format( TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_42"), new object[] { playerPoint.ToString () });
		eOpponentPoint.text = StringUtility.Format( TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_42_ENEMY"), new object[] { opponentPoint.ToString () });
		// Exactly one banner is active, e.g. 2-1 shows win, 1-2 lose and 1-1 draw;
		// configrationSettingOfGameMode depends on these states.
		if (playerPoint > opponentPoint) {
			eWinObj.SetActive (true);
			eLoseObj.SetActive (false);
			eDrawObj.SetActive (false);
		} else if (playerPoint < opponentPoint) {
			eWinObj.SetActive (false);
			eLoseObj.SetActive (true);
			eDrawObj.SetActive (false);
		} else {
			eWinObj.SetActive (false);
			eLoseObj.SetActive (false);
			eDrawObj.SetActive (true);
		}

		// Example: 5 player goals and 3 opponent goals give fLength 3, so both sides list three
		// indices. blankPos stays at the player array length.
		int fLength = MatchData.PlayerGoals.Length;
		int eLength = MatchData.PlayerGoals.Length;
		int blankPos = MatchData.PlayerGoals.Length;

		if (MatchData.PlayerGoals.Length != MatchData.OpponentGoals.Length) {
			if (MatchData.OpponentGoals.Length < fLength) {
				fLength = MatchData.OpponentGoals.Length;
				eLength = MatchData.OpponentGoals.Length;
			}
		}

		// スクロールエリアをセッティングする
		setScrollingArea (fLength, blankPos);

		// シーンの上からとってくる
		TheGame cp = Object.FindObjectOfType (typeof(TheGame)) as TheGame;
		// Without a TheGame in the scene, mTransactionKey keeps its previous value.
		if (cp) {
			mTransactionKey = cp.transaction_key;
		}

		// ゲーム形式別の挙動を制御
		bool isLevelupProcess = true;
		bool isCampaignItems = false;
		bool isGuildDropItems = false;

		bool enableRematchButton = true;
		//対戦相手チームがプレイヤーならば
		bool enableFriendButton = isUserTeamOpponent ();

		// ステータス画面へ行った直後にレベルアップ処理を行わないようにする
		if (bGoStatus) {
			isLevelupProcess = false;
		}
	
		// Must run after the banner and the defaults above, since it reads eLoseObj and eWinObj
		// and overrides the flags.
		configrationSettingOfGameMode (ref isLevelupProcess, ref isCampaignItems, ref isGuildDropItems, 
			ref enableRematchButton, ref enableFriendButton);

		//マルバツ
		if (eRematch.activeSelf) {
			// mLocked is the inverse of the enable flag; a hidden button keeps whatever lock it
			// had before.
			e_LockRematchButton.mLocked = enableRematchButton == false;
		}
		if (eFriend.activeSelf) {
			e_LockFriendButton.mLocked = enableFriendButton == false;
		}

		// The branches are exclusive: level-up runs first when allowed, otherwise cup campaign
		// items are shown, otherwise any pending item data is discarded.
		if (isLevelupProcess) {
			levelUpProc();
		}

		//	ドロップアイテム
		else if (isCampaignItems) {
			if(MatchSceneData.GetInstance ().mGetCampaignItems != null)
			{
				// The dialog callback does nothing; the field is cleared right after the coroutine
				// starts, so a later enable will not show the same items again.
				StartCoroutine (DialogManager.mInstance.CallCampaignItemDialog (MatchSceneData.GetInstance ().mGetCampaignItems,
					(Dialog dialogAward, int resultAward) => {return;}, "MSG_MATCH_RESULT_T_DROPAWARD_01"));
				MatchSceneData.GetInstance ().mGetCampaignItems = null;
			}
		}

		//それ以外のモード場合
		else {
			MatchSceneData.GetInstance ().mGetCampaignItems = null;
			MatchSceneData.GetInstance ().mGuildCupGetItems = null;
			MatchSceneData.GetInstance ().mGuildCupWeekTotalPointAwards = null;
		}

		// ログイン前,チュートリアル後だったらリマッチを出現させない.その他の時はキャリア条件に基づいて表示
		if (GameStateManager.IsDisableRematch) {
			// Applied after the mode settings, so it hides rematch whatever any branch chose.
			eRematch.SetActive (false);
		}

		if (GameStateManager.mGameMode == GameStateManager.GameMode.Cup &&
			GameStateManager.mCurrentCupData.mCupStatus == CupStatus.CampaignTutorial1_1
		) {
			// Skipped after returning from the stats window, so the tutorial step advances only
			// once per result.
			if (!bGoStatus) {

				// 敗北時(4番目)のみリマッチを出してそれ以外のステップではロックをかける
				int startStep = SaveDataManager.Data.m_TutorialEventData.GetSendEventId ();
				int nextStep = 0;
				// Only when a next tutorial step exists is the next step's flag set and rematch
				// locked.
				if (TutorialsDataManager.GetNextId (startStep, out nextStep)) {

					string nextEventName = TutorialsDataManager.Get (nextStep).parameter_name;
					SaveDataManager.Data.m_TutorialEventData.SetEventFlag (nextEventName);

					// 第一戦・敗北時勝合わせて２回目の戦闘時はここに２回以上呼ばれてしまうので注意
					if (startStep == CupScene.TUTORIAL_STATUS_CUP_1_5 ||
					    startStep == CupScene.TUTORIAL_STATUS_CUP_2_5) {
						// For these two steps the tutorial status jumps straight to the next step,
						// and the score tally below is not updated.
						GameStateManager.mCurrentCupData.mIsChangeVersus = true;
						GameStateManager.mUserData.mValue.tutorial_status = nextStep;

					} else {

						//UI用
						int bm = MatchData.PlayerScore;
						int bs = MatchData.OpponentScore;

						int dbm = bm - bs;

						// The tally uses index 0 for wins, 1 for draws, 2 for losses and 3 for
						// goal difference, and is updated only while wins are below 5. Example:
						// 3-1 adds 1 to index 0 and 2 to index 3; 0-2 adds 1 to index 2 and -2 to
						// index 3.
						if (SaveDataManager.Data.m_TutorialCupScore != null) {							
							if (SaveDataManager.Data.m_TutorialCupScore[0] < 5) {
								if (bm > bs) {
									SaveDataManager.Data.m_TutorialCupScore [0]++;
								} else if (bm < bs) {
									SaveDataManager.Data.m_TutorialCupScore [2]++;
								} else {
									SaveDataManager.Data.m_TutorialCupScore [1]++;
								}

								// 得失点差
								SaveDataManager.Data.m_TutorialCupScore [3] += dbm;

								// Saved locally first; the server save below runs even when the
								// tally was skipped.
								SaveDataManager.Save ();
							}

						}

						//サーバーセーブ
						SaveDataManager.Data.m_TutorialEventData.SendUserSaveData (null);
					}


					// Any advanced cup tutorial step locks rematch, which shows the LockIcon below
					// and blocks PushRematchButton.
					bRematchLock = true;
				}
			}
		}

		// ロック制御がOnならばリマッチボタンをグレーで表示する
		if (bRematchLock) {
			//リマッチボタンのグレーアウト
			eRematch.transform.FindChild ("LockIcon").gameObject.SetActive (true);
		} else {
			//リマッチボタンのグレーアウト解除
			eRematch.transform.FindChild ("LockIcon").gameObject.SetActive (false);
		}

		// チュートリアルの制御
		switch (m_TutorialType) {
		// The FIRST stage restarts the message index and shows the dialog only before the stats
		// window has been involved (still -1).
		case tutorialType.FIRST:
			// 文字送りの初期化
			m_TutorialMsgIndex = 0;
			// リザルト画面へ遷移した時のメッセージ
			if (m_TutorialGotoStats == -1) {
				//一気に表示
				callTutorialSecretaryDialog2052 ();
			}
			break;
		case tutorialType.SECOND:
		case tutorialType.THIRD:
			// リザルト画面へ遷移後、コインボタン押下を抑制
			MenuCommon.Instance.SetHeaderCoinChatButtonEnable (false, true);
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Push a next button.
	/// </summary>
	public void PushNextButton ()
	{
		if (Sound.mIsSoundLoad) {
			Sound.PlayDecideSE ();
		}

		// Hides the show-only tutorial cursor before leaving the first tutorial result.
		if (m_TutorialType == tutorialType.FIRST) {
			eMatch.DisableTutorialObjct ();
		}
		switch (GameStateManager.mGameMode) {
		case GameStateManager.GameMode.Career:
			// Career results are not hidden here; CallbackMessage moves to the drop window and
			// hides this object once the server confirms success.
			if (GameStateManager.mIsCareerMatchType == GameStateManager.CareerMatchType.Raid) {
				new MessageFinishedRaidMatch (CallbackMessage, mTransactionKey, mLeagueId).Send ();
			} else {
				new MessageFinishedCareerMatch (CallbackMessage, mTransactionKey, mLeagueId, 0,
					MatchData.PlayerScore, MatchData.OpponentScore).Send ();
			}
			break;
		case GameStateManager.GameMode.Cup:
			//チャレンジカップ　かつ　チュートリアル(1回目)　の場合レスポンスを受け取るまで他処理を抑制
			if (GameStateManager.mCurrentCupData.mCupStatus == CupStatus.CampaignTutorial1_1) {
				MenuCommon.Instance.SetBackButtonEnable (true, false);
				MenuCommon.Instance.SetHeaderCoinButtonEnable (true, false);
			}

			// 次へボタン押下
			eMatch.GoToDropWindow ();
			// クリック後本体側を非表示にする
			gameObject.SetActive (false);
			break;
		case GameStateManager.GameMode.Guild:
			// 従来通り
			eMatch.GoToDropWindow ();
			break;
		default:
			eMatch.GoToDropWindow ();
			// クリック後本体側を非表示にする
			gameObject.SetActive (false);
			break;
		}

		// Cleared so the next enable may run the level-up report again.
		bGoStatus = false;
	}

	/// <summary>
	/// Push a stats button.
	/// </summary>
	public void PushStatsButton ()
	{
		if (Sound.mIsSoundLoad) {
			Sound.PlayDecideSE ();
		}

		// Hiding this object means the return from stats goes through OnEnable again, where
		// bGoStatus skips level-up and the cup tutorial step.
		eMatch.GoToStatsWindow ();
		// リザルトボタン本体側を非表示にする
		gameObject.SetActive (false);

		// --------------------------------
		//強制ステータスボタンタップ
		if (m_TutorialGotoStats == 0) {
			// Only the forced tutorial tap (state 0) ends the tutorial button and moves the state
			// to 1, so the FIRST dialog is not shown again on return.
			TutorialManager.GetInstance ().EndButton ();		
			m_TutorialGotoStats = 1;

			//チュートリアル用の見せるだけカーソルを非表示
			eMatch.DisableTutorialObjct ();

		}

		MenuCommon.Instance.SetBackButtonEnable(true, false);

		// ステータス画面に行ったらレベルアップ処理を実行しない
		bGoStatus = true;
	}

	/// <summary>
	/// 「ギルドスコア評価」表示
	/// </summary>
	public void PushEvaluateButton () {

		if (Sound.mIsSoundLoad) {
			Sound.PlayDecideSE ();
		}

		// Only Guild mode opens the evaluation; other modes ignore the tap apart from the sound.
		switch( GameStateManager.mGameMode ){
		case GameStateManager.GameMode.Guild:
			// ギルドスコア評価UI作成
			e_GuildScoreEvaluate.gameObject.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// ステータスを見ても見なくてもスコア評価が出現する為の関数
	/// </summary>
	private void showEvaluateWindow(){		
		// Called when the level-up report and any campaign item dialog finish; when bGoStatus has
		// been set by then, no evaluation is shown.
		if (!bGoStatus) {
			if (GameStateManager.mGameMode == GameStateManager.GameMode.Guild) {
				// ギルドスコア評価UI作成
				e_GuildScoreEvaluate.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// 戦術評価OKボタンクリック時の処理
	/// </summary>
	public void OnClickGuildScoreWindowOK () {
	
		Sound.PlayDecideSE ();

		// Each tap reveals the next evaluation until all are shown; the tap after that closes the
		// window.
		if (e_GuildScoreEvaluate.IsAllShowEvaluate ()) {
			e_GuildScoreEvaluate.gameObject.SetActive (false);
		} else {
			e_GuildScoreEvaluate.OnClick ();
		}
	}


	/// <summary>
	/// Push a friend button.
	/// </summary>
	public void PushFriendButton ()
	{
		if (Sound.mIsSoundLoad) {
			Sound.PlayDecideSE ();
		}

		if (bFriendLock) {
			return;
		}

		// A new proposal starts only when none is in progress; the target is the opponent stored
		// in MatchSceneData.
		if( ! FriendshipApplicationProcess.IsBusy() )
		{
			FriendshipApplicationProcess.StartPropose( MatchSceneData.GetInstance().m_OpponentOtherUser );
		}
	}

	/// <summary>
	/// Push a rematch button.
	/// </summary>
	public void PushRematchButton ()
	{
		if (Sound.mIsSoundLoad) {
			Sound.PlayDecideSE ();
		}

		if (bRematchLock) {
			return;
		}

		string dialogMessage;

		// レベル上げを通じた天井解放であるかどうか
		int revengeTiketNum = 0;
		// Scans the whole item stack, so if several entries match, the count of the last one is
		// used.
		var tmpUserItemStack = MatchSceneData.GetInstance ().mUserItemStack;
		int tmpItemStackLength = tmpUserItemStack.Count;
		for (int i = 0; i < tmpItemStackLength; ++i) {
			// レベル上げによる天上解放の試合で使用するアイテム
			if (tmpUserItemStack [i].category == GameConstantDataManager.Get ("HEAL_ITEM_CATEGORY_REVENGE_TICKET").intValue && tmpUserItemStack [i].item_id == REVENGE_TICKET_ID) {
				revengeTiketNum = tmpUserItemStack [i].cnt;	
			}
		}
			
		// リベンジチケットが足りているか
		if (1 <= revengeTiketNum) {
			dialogMessage = StringUtility.Format(TextDataManager.Change ("MSG_MATCH_RESULT_D_REMATCH_01") , new object[] { revengeTiketNum });
			DialogManager.mInstance.CallAppliDialogBase (dialogMessage, BaseDialog.ButtonType.YesNo, callBackConfRematch, true);
		} else {
			dialogMessage = TextDataManager.Change ("MSG_MATCH_RESULT_D_REMATCH_03");
			DialogManager.mInstance.CallAppliDialogBase (dialogMessage, BaseDialog.ButtonType.YesNo, callBackConfBuyTicket, true);
		}
	}

	/// <summary>
	/// リマッチ確認ダイアログの結果
	/// </summary>
	public void callBackConfRematch (Dialog dialog, int result)
	{
		// A Yes shows an info dialog, and the rematch message is sent from that dialog's callback
		// only when its result is 0.
		if (result == (int)BaseDialog.Result.Yes) {
			string dialogMessage = TextDataManager.Change ("MSG_MATCH_RESULT_D_REMATCH_02");
			DialogManager.mInstance.CallAppliDialogBase (dialogMessage, BaseDialog.ButtonType.Ok,
				(Dialog _dialog, int _result) => {
					if (_result == 0) {
						// Raid matches use the raid rematch message; every other career type uses
						// the career one, both replying to CallbackMessage.
						if (GameStateManager.mIsCareerMatchType == GameStateManager.CareerMatchType.Raid) {
							new MessageUseRematchRaidMatch (CallbackMessage, mTransactionKey, mLeagueId).Send ();
						} else {
							new MessageUseRematchCareerMatch (CallbackMessage, mTransactionKey, mLeagueId).Send ();
						}
					}
				}, true);
		}
	}

	/// <summary>
	/// チケット購入確認ダイアログの結果
	/// </summary>
	public static void callBackConfBuyTicket (Dialog dialog, int result)
	{
		// Static because it reads only REVENGE_TICKET_ID; Yes opens the item shop on that item and
		// ignores the shop result.
		if (result == (int)BaseDialog.Result.Yes) {
			ItemManager.mInstance.ItemShop (ItemShopDialog.DrawType.ITEM, REVENGE_TICKET_ID, (bool flg) => {});
		}
	}

	private void levelUpProc()
	{
		UserData prevValue = GameStateManager.mUserData.mPrevValue;
		// Without previous user data nothing happens: no report, no item dialog, no evaluation and
		// no footballer update.
		if(prevValue == null) return;
		Dictionary<long,OwnedFootballerData> ownedFootballerPrev = GameStateManager.mOwnedFootballerData.mValue;
		Dictionary<long,OwnedFootballerData> ownedFootballerNext = MatchSceneData.GetInstance().mUser_footballers;

		bool updated = false;

		LevelUpReportList levelUpReportList = new LevelUpReportList();
		// Club level-ups compare the previous user data with the new data from the match;
		// footballer level-ups compare the held dictionary with the match's dictionary.
		updated |= levelUpReportList.AutoAddClubLevelUp( prevValue , MatchSceneData.GetInstance().mNewUserData );
		updated |= levelUpReportList.AutoAddFootballerLevelUp( ownedFootballerPrev , ownedFootballerNext );

		// 演出の設定
		levelUpReportList.SetTitle( TextDataManager.Change ("MSG_MATCH_RESULT_D_LAYOUT_02") );
		// The callback runs when the report ends: campaign items are shown first, then the
		// evaluation window after their dialog closes; without items the evaluation opens at once.
		levelUpReportList.StartReport (
				    () => {
						if(MatchSceneData.GetInstance().mGetCampaignItems != null)
						{
							StartCoroutine(DialogManager.mInstance.CallCampaignItemDialog(MatchSceneData.GetInstance().mGetCampaignItems,
								(Dialog  dialogAward,int resultAward) => {showEvaluateWindow();},"MSG_MATCH_RESULT_T_DROPAWARD_01"));
							MatchSceneData.GetInstance ().mGetCampaignItems = null;
						}
						else
						{
							showEvaluateWindow();
						}

					}
				);

		// The comparisons above read the held footballer data before this loop overwrites each
		// entry with the post-match values.
		foreach(long key in ownedFootballerNext.Keys){
			GameStateManager.OverwriteOwnedFootballerData( ownedFootballerNext[key] );
		}
	}

	//=====================================================チュートリアル関連->>
	private void callTutorialSecretaryDialog ()
	{
		// Highlights the next button through the tutorial manager and disables the back button.
		TutorialManager.GetInstance ().SetButton (eNext, false);

		// バックボタン抑止
		MenuCommon.Instance.SetBackButtonEnable (false, false);
	}


	private void callTutorialSecretaryDialog2052 ()
	{
		string[] messageList = {
			"MSG_TUTORIAL_S_SECRETARY00090"
		};

		// 範囲外
		if (messageList.Length <= m_TutorialMsgIndex) {
			return;
		}

		int tmpMsgIndex = m_TutorialMsgIndex;
		int nextMsgIndex = ( m_TutorialMsgIndex + 1);
		// With one message and index 0, nextMsgIndex is 1, which equals the length, so nextDialog
		// is false and this is the last message.
		bool nextDialog = (0 <= nextMsgIndex) && (nextMsgIndex < messageList.Length);

		// 次へボタンを表示
		DialogManager.mInstance.CallSecretaryDialogClear (
			TextDataManager.Change ("MSG_TOP_S_ADVICE"),
			GameStateManager.GetAssistantMessage (messageList[tmpMsgIndex]),
			(Dialog dialog, int result) => { SetTutorialNextButton (); },
			nextDialog);
	}

	private void callSecretaryDialog (string str)
	{
		// Shows an advisor dialog whose callback does nothing.
		DialogManager.mInstance.CallSecretaryDialog (
			TextDataManager.Change ("MSG_TOP_S_ADVICE"),
			str, 
			(Dialog dialog, int result) => {},
		false, false);
	}

	//=====================================================<<-チュートリアル関連
	private bool CallbackMessage (Core.NetworkMessage msg)
	{
		// Returns true when the reply is handled. Unhandled replies fall through to the
		// scene-change reset and the expired-event check below.
		switch (msg.Api) {
		//メモ: 参加中リーグのオワタ通信
		case Common.ApiType.SaveCareerMatch:
			{
				MessageFinishedCareerMatch sendmsg = (MessageFinishedCareerMatch)msg;
				if (sendmsg.IsSuccess) {
					{
						// The point value from the reply is stored as the drop item and also
						// passed to the panel update.
						MatchData.DropItem = sendmsg.mPlayerPoint;
						CareerDataManager.Instance.SetSaveCareerMatchResponse (
							sendmsg.mDraftStatus, sendmsg.mDraftScoreCount, sendmsg.mDraftPosCount,
							sendmsg.mMatchRank, sendmsg.mDraftConnect, sendmsg.fResultCareerMissions
						);
						CareerDataManager.Instance.SetUpdatePanelData (sendmsg.mPlayerPoint);
						if (sendmsg.mNewFootballers != null) {
							foreach (OwnedFootballerData footballer in sendmsg.mNewFootballers) {
								// Dictionary.Add throws if a footballer id is already present.
								GameStateManager.mOwnedFootballerData.mValue.Add (footballer.id, footballer);
							}
						}
						GameStateManager.UpdateTeamData (sendmsg.mTeamData);
					}



					// チュートリアル対応
					if (m_TutorialType == tutorialType.FIRST) {
						TutorialManager.GetInstance ().EndButton ();
						MenuCommon.Instance.SetBackButtonEnable (true, false);
						SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_SAVE_CAREER_MATCH_1");

						// When SERVER_SAVE is off there is an extra server save before the
						// match-end flag; the save after that flag runs in both cases.
						if( !TutorialData.Define.SERVER_SAVE ){
							//サーバーセーブ
							SaveDataManager.Data.m_TutorialEventData.SendUserSaveData ( null );
						}

						SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_MATCH_1_END");
						//サーバーセーブ
						SaveDataManager.Data.m_TutorialEventData.SendUserSaveData (null );



					//	【ドラフトリーグ　オワタとき】
					} else if (m_TutorialType == tutorialType.SECOND) {
						TutorialManager.GetInstance ().EndButton ();
						MenuCommon.Instance.SetBackButtonEnable (true, false);




					//	【ジュニアリーグODA戦　オワタとき】
					} else if (m_TutorialType == tutorialType.THIRD) {
						// The third junior match unlocks a batch of features by setting their
						// flags, then marks the match end.
						SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_SAVE_CAREER_MATCH_3");

						//--新登場リーグ開放--
						{
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_LEAGUE_1_BONUS_GET");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_JUNIOR_AREA_BONUS_GET");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_FRIEND_MATCH_OPEN");

							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_DAILY_TRAINING_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_FOOTER_TEAM_BUTTON_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_SHOP_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_EXCHANGE_MEDAL_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_TRADE_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_CAREER_RAID_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_CHAT_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_IAP_SHOP_OPEN");

							// (1/26 追加)
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_TEACHER_CANDIDATE_OPEN");
							// (3/5 追加)
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_MARKET_OPEN");
						}

						SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_MATCH_3_END");
						//サーバーセーブ
						if( !TutorialData.Define.SERVER_SAVE ){
							//サーバーセーブ
							SaveDataManager.Data.m_TutorialEventData.SendUserSaveData ( null );
						}

					// 【ドラフトリーグ(１戦目)以降 オワタとき】
					}else if(m_TutorialType != tutorialType.NONE){

						// ジュニアエリア終了ポイント【Ｓランク・リーグ(３戦目)戦】
						if( eMatch.IsTutorialSenior1LeagueNumber(3) ){

							//--新登場リーグ開放--
							{
								SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_ENTIRE_TRAINING_OPEN");
								SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_INDIVIDUAL_TRAINING_OPEN");

								// Ｓランクエリア終了
								SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_SENIOR_AREA_END");
								//サーバーセーブ
								if( !TutorialData.Define.SERVER_SAVE ){
									//サーバーセーブ
									SaveDataManager.Data.m_TutorialEventData.SendUserSaveData ( null );
								}
							}
						}else if( eMatch.IsTutorialExcellence1LeagueNumber(3) ){

							// エクセレンスリーグ(３戦目)戦
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_CUP_HELPER_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_CUP_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_GUILD_CUP_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_ABROAD_TRAINING_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_GUILD_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_CAREER_EVENT_OPEN");
							SaveDataManager.Data.m_TutorialEventData.SetEventFlag ("TUTORIAL_STATUS_EXCELLENCE_AREA_END");
							//サーバーセーブ
							if( !TutorialData.Define.SERVER_SAVE ){
								//サーバーセーブ
								SaveDataManager.Data.m_TutorialEventData.SendUserSaveData ( null );
							}

						}else if( eMatch.IsTutorialArgentina1LeagueNumber(9) ){

							// アルゼンチン1リーグ(９戦目)戦
							// チュートリアル・ビギナーズカップフェイズ２完了
							 SaveDataManager.Data.m_TutorialEventData.SetEventFlag( "TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END" );


							 if( !TutorialData.Define.SERVER_SAVE ){
								//サーバーセーブ
								SaveDataManager.Data.m_TutorialEventData.SendUserSaveData ( null );
							}

						}
					}

					// 二回目・三回目の敗北演出の時のみコインボタンを開放する
					if (m_TutorialType == tutorialType.SECOND || m_TutorialType == tutorialType.THIRD) {
						// Re-enables the coin chat button that OnEnable disabled for these stages.
						MenuCommon.Instance.SetHeaderCoinChatButtonEnable (false, false);
					}

					// A successful save always ends here: drop window opens and this object hides.
					eMatch.GoToDropWindow ();
					// クリック後本体側を非表示にする
					gameObject.SetActive (false);
					//--チュートリアル<<---
					return true;
				}
			}
			break;




			
		//メモ: ResultWindowManager内で使われる，引き分け以上の状態だったときにリマッチができるか
		case Common.ApiType.UseRematchCareerMatch:
			{
				MessageUseRematchCareerMatch sendmsg = (MessageUseRematchCareerMatch)msg;
				if (sendmsg.IsSuccess) {
					TheGame cp = Object.FindObjectOfType (typeof(TheGame)) as TheGame;
					// The new transaction key from the reply replaces the one on TheGame before
					// the rematch starts.
					cp.transaction_key = sendmsg.mTransactionKey;
					MatchScene.GoToRematch ();

					return true;
				}
				// A missing ticket leads to a Yes/No dialog offering the shop. The item name comes
				// from the revenge-ticket category and stays empty if no item is found.
				if (msg.Status == StatusCode.NOT_ENOUGH_REVENGE_TICKET) {
					string str = TextDataManager.Change( "MSG_MATCH_BEFORE_D_USE_ITEM_CHECK2");
					ItemData itemData = ItemDataManager.GetItemFromCategoryID((ItemCategoryId)GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_REVENGE_TICKET").intValue, 0);
					string itemName = string.Empty;
					if (itemData != null) {
						itemName = itemData.name;
					}
					str = StringUtility.Format (str, new object[] { itemName });
					DialogManager.mInstance.CallAppliDialogBase (str, BaseDialog.ButtonType.YesNo,
						(Dialog dialog, int result) => {
							if (result == (int)BaseDialog.Result.Yes) {
								ItemManager.mInstance.ItemShop (ItemShopDialog.DrawType.ITEM, REVENGE_TICKET_ID, (bool flg) => {});
							}
						}, true);
					return true;
				}
			}
			break;
		case Common.ApiType.SaveCareerRaidMatch:
			{
				MessageFinishedRaidMatch sendmsg = (MessageFinishedRaidMatch)msg;
				if (sendmsg.IsSuccess) {
					MatchData.DropItem = sendmsg.mPlayerPoint;
					// Raid replies also carry the opponent's points and the raid status fields,
					// which are stored before moving on.
					MatchData.OpponentPointPlan = sendmsg.mOpponentPoint;
					CareerDataManager.Instance.SetCareerStatusResonse (sendmsg.mDraftRematchExpireTime,
						sendmsg.mRaidPowerUpExpireTime,
						sendmsg.mBestResultRarity,
						sendmsg.mIsRaidExpire,
						null);
					if (sendmsg.mNewFootballers != null) {
						foreach (OwnedFootballerData footballer in sendmsg.mNewFootballers) {
							GameStateManager.mOwnedFootballerData.mValue.Add (footballer.id, footballer);
						}
					}
					GameStateManager.UpdateTeamData (sendmsg.mTeamData);
					eMatch.GoToDropWindow ();
					gameObject.SetActive (false); // クリック後本体側を非表示にする
					return true;
				}
			}
			break;
		case Common.ApiType.UseRematchRaidMatch:
			{
				MessageUseRematchRaidMatch sendmsg = (MessageUseRematchRaidMatch)msg;
				if (sendmsg.IsSuccess) {
					TheGame cp = Object.FindObjectOfType (typeof(TheGame)) as TheGame;
					cp.transaction_key = sendmsg.mTransactionKey;
					MatchScene.GoToRematch ();
					return true;
				}
				if (msg.Status == StatusCode.NOT_ENOUGH_REVENGE_TICKET) {
					string str = TextDataManager.Change( "MSG_MATCH_BEFORE_D_USE_ITEM_CHECK2");
					ItemData itemData = ItemDataManager.GetItemFromCategoryID((ItemCategoryId)GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_REVENGE_TICKET").intValue, 0);
					string itemName = string.Empty;
					if (itemData != null) {
						itemName = itemData.name;
					}
					str = StringUtility.Format (str, new object[] { itemName });
					DialogManager.mInstance.CallAppliDialogBase (str, BaseDialog.ButtonType.YesNo,
						(Dialog dialog, int result) => {
							if (result == (int)BaseDialog.Result.Yes) {
								ItemManager.mInstance.ItemShop (ItemShopDialog.DrawType.ITEM, REVENGE_TICKET_ID, (bool flg) => {});
							}
						}, true);
					return true;
				}
			}
			break;
		}

		// Reached for failed replies that no case handled and for API types not listed above.
		eMatch.SceneChangeReset ();


		// イベント有効期間が終了している
		if( msg.Status == StatusCode.CAREER_EVENT_AREA_EXPIRED ){
			// An expired event shows a dialog that marks the league as cleared and changes to the
			// career scene; this counts as handled.
			DialogManager.mInstance.CallAppliDialogBase (
				TextDataManager.Change( "MSG_GAME_D_FINISHEVENT" ), BaseDialog.ButtonType.Ok,
				(Dialog dialog , int result)=>{
					CareerDataManager.Instance.mIsLeagueClear = true;
					SceneChanger.Instance.SceneChange( SceneChanger.SceneName.CAREER , true );
				}, true);
			return true;
		}

		return false;
	}

	private bool isUserTeamOpponent(){
	
		// False when there is no TheGame in the scene.
		bool checkFlg = false;
	
		TheGame cp = Object.FindObjectOfType (typeof(TheGame)) as TheGame;
		if (cp != null) {
			checkFlg = cp.opposingTeam.mUserOrNPC == OpponentType.USER;
		}
	
		return checkFlg;
	}


	/// <summary>
	/// Sets the tutorial next button.
	/// </summary>
	public void SetTutorialNextButton ()
	{
		// 次へボタン有効化
		eNext.GetComponent<Button> ().enabled = true;
		// Both the original next button and the object returned by SetButton are enabled, so
		// either one responds.
		GameObject obj = TutorialManager.GetInstance ().SetButton (eNext, true);

		obj.GetComponent<Button> ().enabled = true;

		// Clones the tap prompt as an active object and activates it again.
		GameObject obj2 = TutorialManager.mInstance.CloneObject (e_TutorialNextTap, object_active: true);
		obj2.SetActive (true);
	}

	/// <summary>
	/// Sets the union score result window.
	/// </summary>
	public void SetUnionScoreResultWindow () {
		// Only initialises the union score window; nothing in this class calls it.
		e_UnionScoreWindow.InitWindow ();
	}

	/// <summary>
	/// Pushs the next on union score result window.
	/// </summary>
	public void PushNextOnUnionScoreResultWindow () {

		if (Sound.mIsSoundLoad) {
			Sound.PlayDecideSE ();
		}

		// アニメ実行中
		if (!e_UnionScoreWindow.IsAnimEnd ())
			return;

		e_UnionScoreWindow.gameObject.SetActive (false);

		//ギルドポイント演出を行う
		UnionCup.Messanger messenger = UnionCupDataManager.GetInstance().mMessanger;

		// When there are weekly point awards, the window hides and the game returns only after the
		// award dialog closes; otherwise both happen at once.
		if( messenger.mWeekTotalPointAwards != null &&
			messenger.mWeekTotalPointAwards.Count > 0
		){
			// ギルドポイント報酬ダイアログを出す
			StartCoroutine( DialogManager.mInstance.CallWeekTotalPointAwardDialog( messenger.mWeekTotalPointAwards , (Dialog dialog , int result )=>{
				gameObject.SetActive (false);
				// ギルド画面に帰還
				eMatch.ReturnAnyMode ();
			}));
		}else{
			gameObject.SetActive (false);
			// ギルド画面に帰還
			eMatch.ReturnAnyMode ();
		}
	}
		
}
