using UnityEngine;

/// <summary>
/// 選手の採点クラス
/// Rates every player who took part (has a PlayerEvaluationLog) from his log counts, the way
/// CoachEvaluationGrading rates the coach: each log kind that happened adds the points of the
/// match_stats row for that kind (id = log index + 1) at that count, then the row of the team's
/// goal difference (match_stats_results) adds its value and bounds the rating. The player's
/// team also gets the award experience of the result at the end of the match.
/// </summary>
public class PlayerEvaluationGrading
{
	/// <summary>
	/// プレイヤーチームの決定機の数 (前後半の合計)
	/// </summary>
	public int chanceCount = 0;

	/// <summary>
	/// 採点処理
	/// </summary>
	/// <param name="player_team">プレイヤーのチーム</param>
	/// <param name="opposing_team">対戦チーム</param>
	/// <param name="award_exp">試合結果に応じた報酬経験値</param>
	/// <param name="is_2nd_half">後半 (試合終了) か</param>
	public void EvaluationGrading(Team player_team, Team opposing_team, int award_exp, bool is_2nd_half)
	{
		int scoreDiff = MatchData.PlayerScore - MatchData.OpponentScore;

		gradingTeam(player_team, scoreDiff, is_2nd_half ? award_exp : 0);
		gradingTeam(opposing_team, -scoreDiff, 0);
	}

	private void gradingTeam(Team team, int score_diff, int award_exp)
	{
		gradingPlayer(team.mGoalKeeper, score_diff, award_exp);
		foreach (GameObject player in team.mFieldPlayers)
		{
			gradingPlayer(player, score_diff, award_exp);
		}
		foreach (GameObject player in team.mSubPlayers)
		{
			gradingPlayer(player, score_diff, award_exp);
		}
	}

	private void gradingPlayer(GameObject player_obj, int score_diff, int award_exp)
	{
		if (player_obj == null)
		{
			return;
		}

		Player player = player_obj.GetComponent<Player>();
		PlayerEvaluationLog log = player_obj.GetComponent<PlayerEvaluationLog>();
		// Only players who took part are rated; the others keep 0 (shown as not rated).
		if (player == null || log == null)
		{
			return;
		}

		float rating = 0f;
		for (int i = 0; i < (int)PlayerEvaluationLog.Log.MAX; ++i)
		{
			if (log.mCount[i] > 0)
			{
				rating += MatchStatsDataManager.GetGradeFromID(i + 1, log.mCount[i]);
			}
		}

		MatchStatsResultData result = MatchStatsResultDataManager.GetGradeFromResult(score_diff);
		if (result != null)
		{
			rating += result.add_value;

			if (rating < result.min)
				rating = result.min;

			if (rating > result.max)
				rating = result.max;
		}

		player.mRatingOnThePlay = rating;
		player.mEXPinTheGame = award_exp;
	}
}
