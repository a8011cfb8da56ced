using UnityEngine;
using System.Collections;

/// <summary>
/// 選手を動かすトリガーの基底クラス (AnimationTrigger, AnimatorTrigger, MoveTrigger)
/// A player trigger can also show a line of commentary and the parameter board of the player it
/// moves, for the attack step it belongs to.
/// </summary>
public abstract class PlayerTriggerBase : CutSceneTriggerBase
{
	public int commentaryIndex = -1;			///< 表示する実況 (CutScene.commentaryTexts の番号)、負なら表示しない
	public int parameterAttackStep = 0;			///< 能力値ボードを出すアタックステップ、0なら表示しない
	public ShowingParameter eParamBoard;		///< 能力値ボードのプレハブ

	/// <summary>
	/// 実況を表示する
	/// </summary>
	protected IEnumerator ShowCommentary()
	{
		if (commentaryIndex < 0 || cutScene == null || cutScene.commentary == null || commentaryIndex >= cutScene.commentaryTexts.Length)
		{
			yield break;
		}

		string text = cutScene.commentaryTexts[commentaryIndex];
		if (string.IsNullOrEmpty(text) == false)
		{
			cutScene.commentary.text = string.Format(TextDataManager.Change("MSG_MATCH_NOW_T_COMMENTARY"), text);
		}
		yield return true;
	}

	/// <summary>
	/// 選手の能力値ボードを表示し、攻撃側/守備側の成功率を更新する
	/// </summary>
	protected IEnumerator ShowParameter(GameObject target)
	{
		if (parameterAttackStep <= 0 || eParamBoard == null || target == null || cutScene == null || cutScene.theResult == null)
		{
			yield break;
		}

		Player player = target.GetComponent<Player>();
		if (player == null)
		{
			yield break;
		}

		bool isOffence = (player.mHisTeam == cutScene.team);
		FinishPatternPlayerSelection selection = cutScene.theResult.GetPlayerSelection(parameterAttackStep, isOffence);
		if (selection == null)
		{
			yield break;
		}

		GameObject board_obj = (GameObject)Instantiate(eParamBoard.gameObject);
		board_obj.transform.SetParent(eParamBoard.transform.parent, false);
		ShowingParameter board = board_obj.GetComponent<ShowingParameter>();
		board.Setup(player, selection, player.mHisTeam == cutScene.playerTeam, cutScene.paramTypeLabels);

		if (cutScene.AddParamBoard(board))
		{
			cutScene.UpdateSuccessRate(isOffence ? FinishPattern.SuccessRateType.ATTACK_PARAM : FinishPattern.SuccessRateType.DEFENSE_PARAM, parameterAttackStep);
		}
		yield return true;
	}
}
