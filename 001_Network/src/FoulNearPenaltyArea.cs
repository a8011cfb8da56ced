/*
 * Sets up the cut scene for a foul near the penalty area, following the same awaited sequence as
 * the plain foul scene. It lists three defenders, including the initiator's opponent, but only two
 * attackers, because the initiator itself is not added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class FoulNearPenaltyArea : CutScene
{
	private IEnumerator Start()
	{
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());

		SelectMobPlayer(CutSceneType.Normal);
		Positioning(false);
	}

	private IEnumerator SelectDefenders()
	{
		if (!isDebug)
		{
			existingDefenders.Add(initiatorOpponent);
			existingDefenders.Add(lastPasserOpponent);
			existingDefenders.Add(shooterOpponent);
		}
		
		yield return true;
	}

	private IEnumerator SelectAttackers()
	{
		if (!isDebug)
		{
			existingAttackers.Add(lastPasser);
			existingAttackers.Add(shooter);
		}
		
		yield return true;
	}

	private IEnumerator SetDialogues()
	{
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_FOUL_NEAR_1");
		commentaryTexts[8] = TextDataManager.Change("MSG_GAME_DIALOGUE_FOUL_NEAR_2");

		yield return true;
	}

	/// <summary>
	/// Uses finish-pattern ID 202 where the plain foul scene uses 201.
	/// </summary>
	public override int GetCutSceneID()
	{
		return FinishPatternUtil.FinishPatternIDtoCutSceneID(202);
	}
}
