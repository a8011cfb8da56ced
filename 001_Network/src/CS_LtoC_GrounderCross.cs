/*
 * Sets up the grounder-cross cut scene with four defenders, including otherDefenderA, and two
 * attackers, the last passer and the shooter, with no initiator. Start waits for each setter, so
 * the lists and commentary slots are filled before SelectMobPlayer and Positioning run.
 */
using UnityEngine;

using System.Collections;



/// <summary>

/// LtoCのGROUNDER_CROSS

/// </summary>

public class CS_LtoC_GrounderCross : CutScene {



	IEnumerator Start () {

		

		yield return StartCoroutine (SelectDefenders());

		yield return StartCoroutine (SelectAttackers());

		yield return StartCoroutine (SetDialogues());



		yield return StartCoroutine(PrecacheFont());



		//全体初期化

		SelectMobPlayer(CutScene.CutSceneType.Normal);

		Positioning(false);



		// After positioning, the coroutine waits one more frame before it ends.
		yield return true;

	}



	//setter

	IEnumerator SelectDefenders() {



		if( !isDebug ){

			existingDefenders.Add(initiatorOpponent);

			existingDefenders.Add(lastPasserOpponent);

			existingDefenders.Add(shooterOpponent);

			existingDefenders.Add(otherDefenderA);

		}



		yield return true;

	}



	IEnumerator SelectAttackers() {



		// Debug mode leaves the attacker list untouched.
		if( !isDebug ){

			existingAttackers.Add(lastPasser);

			existingAttackers.Add(shooter);

		}

		yield return true;



	}



	IEnumerator SetDialogues() {



		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_GROUND_CROSS_1");

		commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_GROUND_CROSS_2");

		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_GROUND_CROSS_3");

		commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_GROUND_CROSS_4");

		// Slots 1, 5 and 8 are left unassigned here.
		commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_GROUND_CROSS_5");

		commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_GROUND_CROSS_6");

		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_GROUND_CROSS_7");



		yield return true;



	}





}
