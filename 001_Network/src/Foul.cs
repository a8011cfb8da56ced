/*
 * Sets up the foul cut scene: Start awaits the defender, attacker, commentary and font steps in
 * turn, then selects mob players and positions them. Outside debug mode, only the last passer and
 * the shooter of each side are listed, and only slots 0 and 8 get text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class Foul : CutScene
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
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_FOUL_1");
		commentaryTexts[8] = TextDataManager.Change("MSG_GAME_DIALOGUE_FOUL_2");

		yield return true;
	}

	/// <summary>
	/// Maps the fixed finish-pattern ID 201 to a cut-scene ID through FinishPatternUtil.
	/// </summary>
	public override int GetCutSceneID()
	{
		return FinishPatternUtil.FinishPatternIDtoCutSceneID(201);
	}
}
