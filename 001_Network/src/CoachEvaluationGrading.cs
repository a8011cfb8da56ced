/*
 * Computes the coach rating by adding point values to MatchData.SummaryRate. The constructor
 * stores the chance count and reads every point value from MatchConstantDataManager. Grading then
 * adds points for the number of first-half chances and for the result of the fifth chance of the
 * current half, both the normal shot and the PK. It adds points for substitute goals in the first
 * half or for PK fouls in the second half. Finally it adds the grade bonus for the goal difference
 * and clamps the total to that grade's range.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 監督の採点クラス
/// </summary>
public class CoachEvaluationGrading {

	/// <summary>
	/// フィニッシュの回数
	/// </summary>
	private int m_playerChanceNum;

	/// <summary>
	/// 結果：フィニッシュの回数に対する評価
	/// </summary>
	private float[] m_resultChance;

	/// <summary>
	/// 結果：ラスト一点が決まって勝率
	/// </summary>
	private float m_resultLastGoalWin;

	/// <summary>
	/// 結果：ラスト一点が決まって引き分け
	/// </summary>
	private float m_resultLastGoalDraw;

	/// <summary>
	/// 結果：ラスト一点を決めないで勝ち
	/// </summary>
	private float m_resultLastClear;

	/// <summary>
	/// 結果：ラスト一点を防いで勝ち
	/// </summary>
	private float m_resultLastSave;

	/// <summary>
	/// 結果：選手交代で得点
	/// </summary>
	private float m_resultChangePlayerGoal;

	/// <summary>
	/// 結果：選手交代で逆転・同点ゴール
	/// </summary>
	private float m_resultChangePlayerWinningGoal;

	/// <summary>
	/// 結果：選手交代の選手がPKを与える
	/// </summary>
	private float m_resultChangePlayerGivePK;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="player_chance">player chance.</param>
	public CoachEvaluationGrading(int player_chance) {
		m_playerChanceNum = player_chance;
		// Indexed by chance count minus one, so index 0 is the value for exactly one chance.
		m_resultChance = new float[4] { MatchConstantDataManager.GetFloatValue("RESULT_1_CHANCE_POINT_COACH"),
										MatchConstantDataManager.GetFloatValue("RESULT_2_CHANCE_POINT_COACH"),
										MatchConstantDataManager.GetFloatValue("RESULT_3_CHANCE_POINT_COACH"),
										MatchConstantDataManager.GetFloatValue("RESULT_4_CHANCE_POINT_COACH") };
		m_resultLastGoalWin = MatchConstantDataManager.GetFloatValue("RESULT_LASTGOALWIN_POINT_COACH");
		m_resultLastGoalDraw = MatchConstantDataManager.GetFloatValue("RESULT_LASTGOALDRAW_POINT_COACH");
		m_resultLastClear = MatchConstantDataManager.GetFloatValue("RESULT_LASTCLEAR_POINT_COACH");
		m_resultLastSave = MatchConstantDataManager.GetFloatValue("RESULT_LASTSAVE_POINT_COACH");
		m_resultChangePlayerGoal = MatchConstantDataManager.GetFloatValue("RESULT_CHANGEPLAYERGOAL_POINT_COACH");
		m_resultChangePlayerWinningGoal = MatchConstantDataManager.GetFloatValue("RESULT_CHANGEPLAYERWINNINGGOAL_POINT_COACH");
		m_resultChangePlayerGivePK = MatchConstantDataManager.GetFloatValue("RESULT_CHANGEPLAYERGIVEPK_POINT_COACH");
	}

	/// <summary>
	/// 前半最後のチャンスのオフセット
	/// </summary>
	private static readonly int HALF_CHANCE_NUM = 5;
	/// <summary>
	/// Equals 4, the index of the fifth chance in CurrentHalfChances.
	/// </summary>
	private static readonly int HALF_LAST_CHANCE_OFFSET = HALF_CHANCE_NUM - 1;

	/// <summary>
	/// 最小得点差
	/// </summary>
	private static readonly int MINIMUM_SCORE_DEFFERENCE = 1;
	
	/// <summary>
	/// 採点処理
	/// </summary>
	/// <param name="player_team">プレイヤーのチーム</param>
	public void Grading(Team player_team) {
		if (MatchData.CurrentHalf == MatchData.Half.FIRST) {
			// Only counts from 1 to 4 score anything. For example, 3 chances adds
			// m_resultChance[2], while 0 chances or 5 or more adds nothing.
			if (m_playerChanceNum > 0 && m_playerChanceNum < HALF_CHANCE_NUM) {
				MatchData.SummaryRate += m_resultChance[m_playerChanceNum - 1];
			}
		}

		// Holds the player score minus the opponent score. A value of 1 means leading by exactly
		// one, and 0 means a draw, so a 2-1 score gives 1.
		int totalScore = MatchData.PlayerScore - MatchData.OpponentScore;
		//前半最後のチャンスの結果ポイント
		if (MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].LevelOfSuccess == FinishPattern.Result.Goaled && MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].shooter.GetComponent<Player>().mHisTeam == player_team) {
			if (totalScore == MINIMUM_SCORE_DEFFERENCE) {
				MatchData.SummaryRate += m_resultLastGoalWin;
			} else if (totalScore == 0) {
				MatchData.SummaryRate += m_resultLastGoalDraw;
			}
		}
		// The PK goal is checked independently of the normal shot, so if both scored for the
		// player's team, the win or draw points are added twice.
		if (MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].result_PK == FinishPattern.Result.Goaled && MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].shooter_PK.GetComponent<Player>().mHisTeam == player_team) {
			if (totalScore == MINIMUM_SCORE_DEFFERENCE) {
				MatchData.SummaryRate += m_resultLastGoalWin;
			} else if (totalScore == 0) {
				MatchData.SummaryRate += m_resultLastGoalDraw;
			}
		}
		// Adds points only when the player's own shot failed while the team leads by exactly one.
		if (MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].LevelOfSuccess == FinishPattern.Result.ShotFailed && MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].shooter.GetComponent<Player>().mHisTeam == player_team && totalScore == MINIMUM_SCORE_DEFFERENCE) {
			MatchData.SummaryRate += m_resultLastClear;
		}
		// A saved normal shot is checked first (the opponent's shot, stopped by the player's
		// keeper); the PK save branch runs only when the normal shot was not saved, and it checks
		// no team.
		if (MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].LevelOfSuccess == FinishPattern.Result.ShotSaved) {
			if (MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].shooter.GetComponent<Player>().mHisTeam != player_team && totalScore == MINIMUM_SCORE_DEFFERENCE) {
				MatchData.SummaryRate += m_resultLastSave;
			}
		} else if (MatchData.CurrentHalfChances[HALF_LAST_CHANCE_OFFSET].result_PK == FinishPattern.Result.ShotSaved && totalScore == MINIMUM_SCORE_DEFFERENCE) {
			MatchData.SummaryRate += m_resultLastSave;
		}

		if (MatchData.CurrentHalf == MatchData.Half.FIRST) {
			// 開始メンバー以外の交代させた選手数
			var changePlayers = MatchData.PlayerGoals.ToList();
			changePlayers = changePlayers.Where(player => player != null).ToList();
			if (changePlayers.Count() > 0) {
				changePlayers = changePlayers.Where(player => player.GetComponent<PlayerEvaluationLog>().mIsStartingMember == false).ToList();
				if(changePlayers.Count() > 0) {
					bool wasAdditionalGoalByCoachInstruction = false;
					foreach(GameObject player in changePlayers) {
						// PlayerGoals[OpponentScore] is the goal that took the player's count one
						// past the opponent's. With an opponent score of 2, index 2 is the
						// player's third goal. The flag limits this bonus to once.
						if (!wasAdditionalGoalByCoachInstruction && MatchData.PlayerGoals[MatchData.OpponentScore] == player) {
							MatchData.SummaryRate += m_resultChangePlayerWinningGoal;
							wasAdditionalGoalByCoachInstruction = true;
						}
						// Added per list entry, so a substitute with two goals adds this twice.
						MatchData.SummaryRate += m_resultChangePlayerGoal;
					}
				}
			}
		} else if (MatchData.CurrentHalf == MatchData.Half.SECOND) {
			// ファイナライズパターン中に発生したPKでファールを与えた選手リスト
			List<GameObject> listPkFoulPlayer = MatchData.CurrentHalfChances.ToList()
																	.Where(finish => finish.mChanceResultLog.mPKFoul != null)
																	.Select(finish => finish.mChanceResultLog.mPKFoul)
																	.ToList();

			// 1人以上PKでファールを与えた選手がいるならば加点する
			if (listPkFoulPlayer.Count() > 0) {
				for (int i = 0; i < listPkFoulPlayer.Count; i++) {
					MatchData.SummaryRate += m_resultChangePlayerGivePK;
				}
			}
		}

		// The grade is chosen from the final goal difference. Its add_value is applied before
		// clamping, so with a total of 3.2 and a min of 4, SummaryRate becomes 4.
		var evaluateResult = MatchStatsCoachResultDataManager.GetGradeFromResult(
			MatchData.PlayerScore - MatchData.OpponentScore
			);
		MatchData.SummaryRate += evaluateResult.add_value;

		if (MatchData.SummaryRate < evaluateResult.min)
			MatchData.SummaryRate = evaluateResult.min;

		if (MatchData.SummaryRate > evaluateResult.max)
			MatchData.SummaryRate = evaluateResult.max;
	}
}
