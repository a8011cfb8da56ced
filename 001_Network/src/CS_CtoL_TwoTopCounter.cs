/*
 * Builds the two-top counter cut scene. Unity runs Start as a coroutine that fills the defender
 * and attacker lists, loads the commentary lines into fixed slots and precaches the font, one step
 * after another. It then picks mob players and positions everyone. In debug mode the two lists are
 * left as they are.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CS_CtoL_TwoTopCounter : CutScene
{
	private IEnumerator Start()
	{
		// Each step is awaited in turn, so SelectMobPlayer and Positioning run only after both
		// lists and the texts are set.
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());

		SelectMobPlayer(CutSceneType.Normal);
		Positioning(false);

		yield return true;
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
			existingAttackers.Add(initiator);
			existingAttackers.Add(lastPasser);
			existingAttackers.Add(shooter);
		}

		yield return true;
	}

	private IEnumerator SetDialogues()
	{
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_2TOP_COUNTER_1");
		commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_2TOP_COUNTER_2");
		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_2TOP_COUNTER_3");
		commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_2TOP_COUNTER_4");
		commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_2TOP_COUNTER_5");
		commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_2TOP_COUNTER_6");
		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_2TOP_COUNTER_7");

		yield return true;
	}
}
