/*
 * Sets up the decoy cut scene by filling the base class's defender and attacker lists and its
 * commentary slots, then running the base setup. Start runs each setter as a coroutine and waits
 * for it to finish, so the lists and texts are complete before SelectMobPlayer and Positioning are
 * called.
 */
using UnityEngine;

using System.Collections;



/// <summary>

/// LtoCのデコイ

/// </summary>

public class CS_LtoC_Decoy : CutScene {



	IEnumerator Start(){



		yield return StartCoroutine(SelectDefenders());

		yield return StartCoroutine(SelectAttackers());

		yield return StartCoroutine(SetDialogues());



		yield return StartCoroutine(PrecacheFont());



		//全体初期化

		SelectMobPlayer(CutScene.CutSceneType.Normal);

		Positioning(false);

	}





	//setter

	IEnumerator SelectDefenders(){



		// In debug mode this class adds no one and leaves the list as it is.
		if( !isDebug ){

			existingDefenders.Add(initiatorOpponent);

			existingDefenders.Add(lastPasserOpponent);

			existingDefenders.Add(shooterOpponent);

		}



		yield return true;

	}



	IEnumerator SelectAttackers(){



		if( !isDebug ){

			existingAttackers.Add(initiator);

			existingAttackers.Add(lastPasser);

			existingAttackers.Add(shooter);

		}



		yield return true;



	}



	IEnumerator SetDialogues(){



		// Slots 1 and 6 to 8 are not set here and keep whatever they already held.
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_DECOY_1");

		commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_DECOY_2");

		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_DECOY_3");

		commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_DECOY_4");

		commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_DECOY_5");

		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_DECOY_7");

		commentaryTexts[10] = TextDataManager.Change("MSG_GAME_DIALOGUE_DECOY_6");



		yield return true;

	}



}
