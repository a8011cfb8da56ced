/* -----------------------------------------------------------
 * フィニッシュパターン実行クラス
 * 決定機の状態、キーパーとの勝負、得点、ファウル、左サイドと中央のパターン
 * -----------------------------------------------------------
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

// フィニッシュパターン実行クラス
public partial class FinishPattern : MonoBehaviour
{
	#region 決定機の情報
	// 攻撃側のチーム
	public Team team;
	public Team playerTeam;
	public Team opposingTeam;

	// 試合の進行役 (Awake で探す)
	private TheGame m_theGame;

	// 前半/後半の何番目のチャンスか
	public int ChanceIndex;
	// 発生時間 (分)
	public int whenItHappend;

	// フィニッシュパターンマスタのID (FinishPatternsData.FinishPatternId)
	public int FinishPatternID;
	// 左右反転して再生するか
	public bool reverseFlag = false;

	// 結果
	public Result LevelOfSuccess;
	public Result result_PK;
	public Result result_IndirectFK;
	public ShotType whichTypeOfShot;

	// ゴール演出のシーン (リプレイで同じ演出を再生する)
	public SceneChanger.SceneName m_GoalPerformanceSceneName = SceneChanger.SceneName.INVALID;
	#endregion

	#region 役割の選手
	public GameObject TheGoalKeeper;

	public GameObject initiator;
	public GameObject initiatorOpponent;
	public GameObject lastPasser;
	public GameObject lastPasserOpponent;
	public GameObject shooter;
	public GameObject shooterOpponent;
	public GameObject secondFreeKicker;
	public GameObject mOtherAttackerA;
	public GameObject mOtherOpponentA;
	public GameObject mOtherAttackerB;
	public GameObject mOtherOpponentB;
	public GameObject mOtherAttackerC;
	public GameObject mOtherOpponentC;
	public GameObject mOtherAttackerD;

	// ファウルのシーンに出る選手 (SetPlayerObjectsForFoulScene で退避する)
	public GameObject initiatorInFoulScene;
	public GameObject initiatorOpponentInFoulScene;
	public GameObject lastPasserInFoulScene;
	public GameObject lastPasserOpponentInFoulScene;
	public GameObject shooterInFoulScene;
	public GameObject shooterOpponentInFoulScene;
	public GameObject mOtherAttackerAInFoulScene;
	public GameObject mOtherOpponentAInFoulScene;

	// PK
	public GameObject shooter_PK;
	public GameObject previousShooter;

	// インダイレクトフリーキックでセカンドキッカーが蹴ったか
	public bool secondKickersShot = false;

	// インターセプト
	public bool isIntercepted = false;
	public GameObject interceptor;

	// 仮死亡アニメ対応のモブ選手
	private GameObject[] m_MobPlayerMemberArray;
	private GameObject[] m_FKMobPlayerMemberArray;
	private GameObject[] m_GoalMobPlayerMemberArray;
	#endregion

	#region 解析の状態
	// 選手選出の乱数幅 (パラメータ * 1.0 ～ パラメータ * playerSelectRandomFactor)
	public float playerSelectRandomFactor = 1.2f;
	// 攻防値の乱数幅 (攻防値 * 1.0 ～ 攻防値 * randomAdjuster)
	public float randomAdjuster = 1.2f;

	// 決定機の試合ログ
	public ChanceResultLog mChanceResultLog;

	// スキル発動ステップごとの発動スキルと発動位置 (SkillEmitStep で引く)
	public SkillEmittersData[] mSkillEmitData;
	public SkillEmitPositionsData[] mSkillEmitPosData;

	// アタックステップごとの選出 ([0]:攻撃 [1]:守備)
	private FinishPatternPlayerSelection[][] mPlayerSelections;
	// アタックステップごとの成功度と成功率ログ
	private int[] degreesOfSuccess;
	public SuccessRateLog[] m_SuccessRateLog;
	// アタックステップごとの解析前のエネルギー
	private float[] m_attackerEnergyLog;
	private float[] m_defenderEnergyLog;
	// 最後に接触プレイがあったアタックステップ
	private int m_contactAttackStep;
	// 前のステップの成功度 (次のステップの攻撃値に加わる)
	private int lastPassBonus;

	// スキル選出の途中結果
	private FinishPatternUtil.SKillSet skillSet;
	private Player playerParam;
	private int mVsKeeperPriority;
	private bool mIsPropLeadToShot;
	private bool is_keeperUnbreakable;

	// ファウルが起きたか
	private bool m_isFouled;

	/// <summary>
	/// アタックステップ毎の攻撃/守備スキル発動ステップ。ステップ 8～10 と 14 にスキルは無い。
	/// </summary>
	private static readonly Dictionary<AttackStep, SkillEmitStep> m_OffenseSkillEmitStepsByAttackStep = new Dictionary<AttackStep, SkillEmitStep>()
	{
		{ AttackStep.AS_01, SkillEmitStep.EmitStep_Offense1 },
		{ AttackStep.AS_02, SkillEmitStep.EmitStep_Offense2 },
		{ AttackStep.AS_03, SkillEmitStep.EmitStep_Offense3 },
		{ AttackStep.AS_04, SkillEmitStep.EmitStep_Offense4 },
		{ AttackStep.AS_05, SkillEmitStep.EmitStep_Offense5 },
		{ AttackStep.AS_06, SkillEmitStep.EmitStep_Offense6 },
		{ AttackStep.AS_07, SkillEmitStep.EmitStep_Offense7 },
		{ AttackStep.AS_08, SkillEmitStep.None },
		{ AttackStep.AS_09, SkillEmitStep.None },
		{ AttackStep.AS_10, SkillEmitStep.None },
		{ AttackStep.AS_11, SkillEmitStep.EmitStep_Offense11 },
		{ AttackStep.AS_12, SkillEmitStep.EmitStep_Offense12 },
		{ AttackStep.AS_13, SkillEmitStep.EmitStep_Offense13 },
		{ AttackStep.AS_14, SkillEmitStep.None },
	};

	private static readonly Dictionary<AttackStep, SkillEmitStep> m_DefenseSkillEmitStepsByAttackStep = new Dictionary<AttackStep, SkillEmitStep>()
	{
		{ AttackStep.AS_01, SkillEmitStep.EmitStep_Deffense1 },
		{ AttackStep.AS_02, SkillEmitStep.EmitStep_Deffense2 },
		{ AttackStep.AS_03, SkillEmitStep.EmitStep_Deffense3 },
		{ AttackStep.AS_04, SkillEmitStep.EmitStep_Deffense4 },
		{ AttackStep.AS_05, SkillEmitStep.EmitStep_Deffense5 },
		{ AttackStep.AS_06, SkillEmitStep.EmitStep_Deffense6 },
		{ AttackStep.AS_07, SkillEmitStep.EmitStep_Deffense7 },
		{ AttackStep.AS_08, SkillEmitStep.None },
		{ AttackStep.AS_09, SkillEmitStep.None },
		{ AttackStep.AS_10, SkillEmitStep.None },
		{ AttackStep.AS_11, SkillEmitStep.EmitStep_Deffense11 },
		{ AttackStep.AS_12, SkillEmitStep.EmitStep_Deffense12 },
		{ AttackStep.AS_13, SkillEmitStep.EmitStep_Deffense13 },
		{ AttackStep.AS_14, SkillEmitStep.None },
	};
	#endregion

	/// <summary>
	/// Every chance is a fresh instance, so the logs and the per-step tables start empty here. The
	/// role table must exist before any role is set or read.
	/// </summary>
	void Awake()
	{
		setupPlayerRolesAccessor();

		m_theGame = FindObjectOfType(typeof(TheGame)) as TheGame;

		mChanceResultLog = new ChanceResultLog();

		mSkillEmitData = new SkillEmittersData[(int)SkillEmitStep.Max];
		mSkillEmitPosData = new SkillEmitPositionsData[(int)SkillEmitStep.Max];

		mPlayerSelections = new FinishPatternPlayerSelection[(int)AttackStep.AS_MAX + 1][];
		degreesOfSuccess = new int[(int)AttackStep.AS_MAX + 1];
		m_SuccessRateLog = new SuccessRateLog[(int)AttackStep.AS_MAX + 1];
		m_attackerEnergyLog = new float[(int)AttackStep.AS_MAX + 1];
		m_defenderEnergyLog = new float[(int)AttackStep.AS_MAX + 1];
	}

	#region キーパーとの勝負
	/// <summary>
	/// The shot against the keeper. The shooter and the keeper are selected like a field duel, both
	/// may emit skills, and the duel is worked out by CalculateVsFeeldPlayerResult: true means a
	/// goal. A step without selection rows is a failed shot.
	/// </summary>
	private bool VsKeeper(int finish_pattern_id, int attack_step, ShotType shot_type, SkillEmitStep attack_skill, SkillEmitStep defence_skill)
	{
		Player select_offence = null;
		Player select_defence = null;

		FinishPatternPlayerSelection[] fp_Selection = FinishPatternPlayerSelectionManager.GetFinishPatternPlayerSelection(finish_pattern_id, attack_step, (int)shot_type);
		if (fp_Selection == null)
		{
			return false;
		}

		GetRolePlayer(fp_Selection, ref select_offence, ref select_defence);

		// 守るのは必ずキーパー
		if (select_defence == null && TheGoalKeeper != null)
		{
			select_defence = TheGoalKeeper.GetComponent<Player>();
		}

		FinishPatternPlayerSelection offence_selection = null;
		FinishPatternPlayerSelection defence_selection = null;
		SetPlayerSelection(select_offence, fp_Selection, ref offence_selection, ref defence_selection);
		mPlayerSelections[attack_step] = new FinishPatternPlayerSelection[]{offence_selection, defence_selection};

		//各ステップのエネルギー値を記録
		if (select_offence != null) m_attackerEnergyLog[attack_step] = select_offence.mEnergy;
		if (select_defence != null) m_defenderEnergyLog[attack_step] = select_defence.mEnergy;

		int finishsceneId = FinishPatternUtil.FinishPatternIDtoCutSceneID(finish_pattern_id);
		SkillEmittersData offence_emit_skill = null;
		SkillEmittersData defence_emit_skill = null;
		if ((int)attack_skill != 0 && select_offence != null)
		{
			offence_emit_skill = DecisionSkillEmit(finishsceneId, (int)attack_skill, select_offence, shot_type);
		}
		if ((int)defence_skill != 0 && select_defence != null)
		{
			defence_emit_skill = DecisionSkillEmit(finishsceneId, (int)defence_skill, select_defence, shot_type);
		}

		if (offence_emit_skill != null)
		{
			SkillContinuous(offence_emit_skill);
		}
		if (defence_emit_skill != null)
		{
			SkillContinuous(defence_emit_skill);
		}

		// シュートの記録
		mChanceResultLog.mGK = TheGoalKeeper;
		CountUpShot();

		return CalculateVsFeeldPlayerResult(select_offence, select_defence, attack_step, attack_skill, defence_skill);
	}

	/// <summary>
	/// 得点を記録する。攻撃側のチームの得点が増え、得点順の欄に得点者、名前、得点時間が入る。
	/// </summary>
	private void Goal(GameObject scorer)
	{
		Player player = scorer.GetComponent<Player>();
		player.mScore++;

		if (team == playerTeam)
		{
			int index = MatchData.PlayerScore;
			MatchData.PlayerGoals[index] = scorer;
			MatchData.PlayerGoalNames[index] = player.mName;
			MatchData.PlayerGoalTimes[index] = whenItHappend;
			MatchData.PlayerScorerIds.Add(player.mID);
			MatchData.PlayerScore++;
		}
		else
		{
			int index = MatchData.OpponentScore;
			MatchData.OpponentGoals[index] = scorer;
			MatchData.OpponentGoalNames[index] = player.mName;
			MatchData.OpponentGoalTimes[index] = whenItHappend;
			MatchData.OpponentScorerIds.Add(player.mID);
			MatchData.OpponentScore++;
		}
	}
	#endregion

	#region 選手の選出
	/// <summary>
	/// Picks the attacking and the defending player of one step's selection rows. A role that is
	/// already bound returns its player, so the same rows give the same players again (as
	/// RecalculationResult and the skill log need). In a keeper scene the attacker is either the
	/// best field player or, when none beats him, the attacking side's keeper. Null rows are skipped.
	/// </summary>
	private void GetRolePlayer(FinishPatternPlayerSelection[] selections, ref Player offence, ref Player defence)
	{
		if (selections == null)
		{
			return;
		}

		FinishPatternPlayerSelection field_selection = null;
		FinishPatternPlayerSelection keeper_selection = null;

		foreach (FinishPatternPlayerSelection selection in selections)
		{
			if (selection == null)
			{
				continue;
			}

			if (IsOffencePlayerSelection(selection))
			{
				if (selection.scene_type == (int)FinishPatternPlayerSelection.SceneType.IncludeGK)
				{
					if (selection.player_type == (int)FinishPatternPlayerSelection.PlayerType.GoalKeeper)
					{
						keeper_selection = selection;
					}
					else
					{
						field_selection = selection;
					}
				}
				else if (offence == null)
				{
					GameObject player_obj = SelectGroup1(selection);
					selection.playerObject = player_obj;
					if (player_obj != null)
					{
						offence = player_obj.GetComponent<Player>();
					}
				}
			}
			else if (defence == null)
			{
				GameObject player_obj = SelectGroup1(selection);
				selection.playerObject = player_obj;
				if (player_obj != null)
				{
					defence = player_obj.GetComponent<Player>();
				}
			}
		}

		//縦股
		if (offence == null)
		{
			GameObject player_obj = null;
			if (field_selection != null && keeper_selection != null)
			{
				player_obj = SelectFieldAndGK(field_selection, keeper_selection);
			}
			else if (field_selection != null)
			{
				player_obj = SelectGroup1(field_selection);
			}
			else if (keeper_selection != null)
			{
				player_obj = m_playerRolesAccessor[(PlayerRole)keeper_selection.player_role].GetPlayer();
			}

			if (field_selection != null)
			{
				field_selection.playerObject = player_obj;
			}
			if (keeper_selection != null)
			{
				keeper_selection.playerObject = player_obj;
			}

			if (player_obj != null)
			{
				offence = player_obj.GetComponent<Player>();
			}
		}
	}

	/// <summary>
	/// 今回使用しないステップの選出とスキルを外す (選出ログ、スキルログに残らない)
	/// </summary>
	private void SetNoneSelectPlayer(int attack_step)
	{
		mPlayerSelections[attack_step] = null;

		int attack_skill = (int)m_OffenseSkillEmitStepsByAttackStep[(AttackStep)attack_step];
		int defence_skill = (int)m_DefenseSkillEmitStepsByAttackStep[(AttackStep)attack_step];
		mSkillEmitData[attack_skill] = null;
		mSkillEmitPosData[attack_skill] = null;
		mSkillEmitData[defence_skill] = null;
		mSkillEmitPosData[defence_skill] = null;
	}
	#endregion

	#region ファウル
	/// <summary>
	/// Whether the defender fouls. The rows of the given pattern, step and shot type name the
	/// attacker who is fouled and the defender who fouls him; the foul happens when the defender
	/// loses the duel. A foul is logged against the defender (as a PK foul for a PK) together with
	/// the shooter and the last passer of the play that was stopped.
	/// </summary>
	private bool isFouled(int finish_pattern_id, int attack_step, ShotType shot_type)
	{
		FinishPatternPlayerSelection[] fp_Selection = FinishPatternPlayerSelectionManager.GetFinishPatternPlayerSelection(finish_pattern_id, attack_step, (int)shot_type);
		if (fp_Selection == null)
		{
			return false;
		}

		Player select_offence = null;
		Player select_defence = null;
		GetRolePlayer(fp_Selection, ref select_offence, ref select_defence);
		if (select_offence == null || select_defence == null)
		{
			return false;
		}

		FinishPatternPlayerSelection offence_selection = null;
		FinishPatternPlayerSelection defence_selection = null;
		SetPlayerSelection(select_offence, fp_Selection, ref offence_selection, ref defence_selection);
		if (offence_selection == null || defence_selection == null)
		{
			return false;
		}

		int attackValue = CalculatePlayerParam(select_offence, offence_selection);
		int defendValue = CalculatePlayerParam(select_defence, defence_selection);
		attackValue = (int)UnityEngine.Random.Range((float)attackValue, (float)attackValue * randomAdjuster);
		defendValue = (int)UnityEngine.Random.Range((float)defendValue, (float)defendValue * randomAdjuster);

		// 守備側が止めきれない場合はファウル
		if (attackValue <= defendValue)
		{
			return false;
		}

		m_isFouled = true;

		mChanceResultLog.mShooterBeforeFoul = mChanceResultLog.mShooter;
		mChanceResultLog.mLastPassBeforeFoul = mChanceResultLog.mLastPasser;
		if (shot_type == ShotType.PK)
		{
			mChanceResultLog.mPKFoul = select_defence.gameObject;
		}
		else
		{
			mChanceResultLog.mFKFoul = select_defence.gameObject;
		}
		mChanceResultLog.mOffencePlayerInFoul.Add(select_offence.gameObject);
		mChanceResultLog.mDefencePlayerInFoul.Add(select_defence.gameObject);

		return true;
	}

	/// <summary>
	/// The players of the play that ended in the foul are kept for the foul scene, and their roles
	/// are cleared so that the free kick selects its own players (フリーキック対象プレイヤーをデフォルト値に戻す).
	/// The open-play log moves to the foul log in the same way. The keeper keeps his role.
	/// </summary>
	private void SetPlayerObjectsForFoulScene()
	{
		for (PlayerRole role = PlayerRole.Initiator; role <= PlayerRole.OtherOpponentD; role++)
		{
			if (m_playerRolesAccessor[role].SetPlayerInFoul != null)
			{
				SetPlayerRoleInFoul(role, GetPlayerRole(role));
				SetPlayerRole(role, null);
			}
		}

		mChanceResultLog.mOffencePlayerInFoul.AddRange(mChanceResultLog.mOffencePlayer);
		mChanceResultLog.mDefencePlayerInFoul.AddRange(mChanceResultLog.mDefencePlayer);
		mChanceResultLog.mGroupOffencePlayerInFoul.AddRange(mChanceResultLog.mGroupOffencePlayer);
		mChanceResultLog.mGroupDefencePlayerInFoul.AddRange(mChanceResultLog.mGroupDefencePlayer);

		mChanceResultLog.mShooter = null;
		mChanceResultLog.mLastPasser = null;
		mChanceResultLog.mShooterOpponent = null;
		mChanceResultLog.mOffencePlayer = new List<GameObject>();
		mChanceResultLog.mDefencePlayer = new List<GameObject>();
		mChanceResultLog.mGroupOffencePlayer = new List<GameObject>();
		mChanceResultLog.mGroupDefencePlayer = new List<GameObject>();
	}

	/// <summary>
	/// フィニッシュパターン：ペナルティキック (ElementEleven: パターン103、ステップ11)
	/// </summary>
	private IEnumerator PenaltyKick()
	{
		yield return StartCoroutine(ElementEleven());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：サイドのファウルからのフリーキック (ElementCross: パターン101、ステップ11)
	/// </summary>
	private IEnumerator L_FreeKick()
	{
		yield return StartCoroutine(ElementCross());
		yield return true;
	}
	#endregion

	#region インターセプト後の攻守交代
	/// <summary>
	/// After an interception the other side attacks: the roles are cleared, the attacking team and
	/// the keeper change sides, and one of the patterns of the cut scene that follows the
	/// interception is played with the interceptor in the first attacking role.
	/// </summary>
	private IEnumerator CounterAttackAfterIntercept()
	{
		CounterAttackAfterInterceptIterator iterator = new CounterAttackAfterInterceptIterator(0);
		iterator.finishPattern = this;
		return iterator;
	}

	/// <summary>
	/// CounterAttackAfterIntercept のステートマシン (MoveNext は FinishPattern.SkillSetAndIterator.cs)
	/// </summary>
	private sealed partial class CounterAttackAfterInterceptIterator
	{
		// 割り込まれたパターンのカットシーンID
		public int cutSceneId;
		// そのカットシーンのデータ
		public FinishPatternCutScenesData cutSceneData;
		// インターセプト後のカットシーンのパターン
		public FinishPatternsData[] afterInterceptPatterns;
		// 次に再生するパターンID
		public int nextPatternId;
		// 次のパターンのステップ1の選出
		public FinishPatternPlayerSelection[] playerSelections;
		// 状態
		public int state;
		// 現在値
		public object current;
		// 実行中の FinishPattern
		public FinishPattern finishPattern;

		[DebuggerHidden]
		public CounterAttackAfterInterceptIterator(int state)
		{
			this.state = state;
		}

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	}
	#endregion

	#region 中央のパターン
	/// <summary>
	/// フィニッシュパターン：中→中 カウンター (パス2本からシュート)
	/// </summary>
	public IEnumerator CtoC_Counter()
	{
		yield return StartCoroutine(LongThrow());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：中→中 スルー (パス1本からシュート)
	/// </summary>
	public IEnumerator CtoC_Through()
	{
		yield return StartCoroutine(DirectShoot());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：中→中 ドリブル
	/// </summary>
	public IEnumerator CtoC_Dribble()
	{
		yield return StartCoroutine(ElementBreakerCurve());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：中→中 センターから中央へ (ペナルティエリア付近のファウルあり)
	/// </summary>
	public IEnumerator CtoC_Middle()
	{
		yield return StartCoroutine(LongThrowVariation());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：中→中 中央にポストプレー
	/// </summary>
	public IEnumerator CtoC_PostPlay()
	{
		yield return StartCoroutine(LL());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：中→左 中央からサイドにポストプレー (サイドのファウルあり)
	/// </summary>
	public IEnumerator CtoL_PostPlay()
	{
		bool result = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		result = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		// The side foul is possible only when no skill was emitted for step 3 and the step-2
		// degree of success is at or below SIDE_FOUL_THRESHOLD.
		if (mSkillEmitData[3] == null && mSkillEmitData[4] == null && MatchConstantDataManager.Get("SIDE_FOUL_THRESHOLD").intValue >= degreesOfSuccess[2])
		{
			result = isFouled(201, 1, ShotType.Kick);
			if (result)
			{
				FinishPatternID = 101;
				yield return StartCoroutine(L_FreeKick());
				yield break;
			}
		}
		result = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			result = VsKeeper(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：中→右 ワンツー (CtoL_OneTwo はこれを左右反転で再生する)
	/// </summary>
	public IEnumerator CtoR_OneTwo()
	{
		bool result = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		result = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		result = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			result = VsKeeper(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：中→左 2トップのカウンター (CtoR_TwoTopCounter はこれを左右反転で再生する)
	/// </summary>
	public IEnumerator CtoL_TwoTopCounter()
	{
		yield return StartCoroutine(TwoTopCounterProcess());
		yield return true;
	}
	#endregion

	#region 左サイドのパターン
	/// <summary>
	/// フィニッシュパターン：左→中 斜めからセンターへクロス (足なら DirectShot、頭なら DivingHead)
	/// </summary>
	public IEnumerator LtoC_Cross()
	{
		yield return StartCoroutine(ROTurn());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：クロス(左右反転)
	/// </summary>
	public IEnumerator RtoC_Cross()
	{
		yield return StartCoroutine(ElementDaiyaPass());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：左→中 アーリークロス (サイドのファウルあり)
	/// </summary>
	public IEnumerator LtoC_EarlyCross()
	{
		yield return StartCoroutine(ElementBreaker());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：左→左 ショートパス (PKを取るファウルあり)
	/// </summary>
	public IEnumerator LtoL_ShortPass()
	{
		yield return StartCoroutine(CrossTurn());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：左→中 グラウンダークロス
	/// </summary>
	public IEnumerator LtoC_GrounderCross()
	{
		yield return StartCoroutine(GrounderCrossProcess());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：左→中 ずらしてのボレー
	/// </summary>
	public IEnumerator LtoC_Volley()
	{
		yield return StartCoroutine(VolleyProcess());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：左→左 ワンツースリー
	/// </summary>
	public IEnumerator LtoL_OneTwoThree()
	{
		yield return StartCoroutine(OneTwoThreeProcess());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：左→中 ティキタカ (パス6本からシュート)
	/// </summary>
	public IEnumerator LtoC_TikiTaka()
	{
		yield return StartCoroutine(ProcessAfterSquaddsPlayersSelected());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：左→中 囮
	/// </summary>
	public IEnumerator LtoC_Decoy()
	{
		yield return StartCoroutine(DecoyProcess());
		yield return true;
	}
	#endregion
}
