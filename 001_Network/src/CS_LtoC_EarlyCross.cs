/*
 * Sets up the early-cross cut scene: three defenders and three attackers are added to the shared
 * lists, the commentary slots are filled, and the base setup runs only after each awaited setter
 * has finished. Two slots depend on state: reverseFlag picks the opening line, and shotType picks
 * the line in slot 6.
 */
using UnityEngine;

using System.Collections;



/// <summary>

/// LtoCのEARLY_CROSS

/// </summary>

public class CS_LtoC_EarlyCross : CutScene {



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



		// Debug mode skips these additions and leaves the list untouched.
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



		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_1");

		// This overwrites the slot 0 text set just above, so reverseFlag decides the opening line.
		if( reverseFlag){

			commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_2");

		}

		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_3");

		commentaryTexts[4] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_4");

		commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_5");

		// Any shot type other than DirectShot takes the sixth message instead.
		if( shotType == FinishPattern.ShotType.DirectShot ){

			commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_9");

		}else{

			commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_6");

		}

		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_7");

		commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_EARLYCROSS_8");



		// Yielding a non-wait value like true holds the coroutine for one frame before Start
		// continues.
		yield return true;



	}







}
