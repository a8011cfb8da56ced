/*
 * Sets up the post-play cut scene in the same awaited order as the other cut scenes: defenders,
 * attackers, commentary, font precache, then mob selection and positioning. It differs in adding a
 * fourth defender taken from theResult and in filling more commentary slots, including a foul
 * line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CtoL_PostPlay : CutScene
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

			// otherDefenderA is stored on the field as well as added to the list. Outside debug
			// mode this gives four defenders against three attackers.
			otherDefenderA = theResult.mOtherOpponentA;
			existingDefenders.Add(otherDefenderA);
		}

		yield return true;
	}

	private IEnumerator SelectAttackers()
	{
		if (!isDebug)
		{
			existingAttackers.Add(initiator);
			existingAttackers.Add(lastPasser);
			existingAttackers.Add(shooter);
		}

		yield return true;
	}

	private IEnumerator SetDialogues()
	{
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_1");
		commentaryTexts[1] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_2");
		commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_3");
		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_4");
		commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_5");
		commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_6");
		commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_7");
		// The numbered run skips slots 7 and 8. Slot 8 is filled last with the foul text, and slot
		// 7 is not set here.
		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_8");
		commentaryTexts[10] = TextDataManager.Change("MSG_GAME_DIALOGUE_POSTPLAY_LR_9");
		commentaryTexts[8] = TextDataManager.Change("MSG_GAME_DIALOGUE_FAULED");

		yield return true;
	}
}
