/*
 * Builds the left-to-centre cross cut scene. It adds three attackers and their three opponents,
 * then chooses commentary by interception, reverseFlag and shot type. After precaching the font,
 * it places mob and named players with the normal layout. For a direct shot it then swaps the
 * shooter and the shooter's opponent into the spots of the C players. Each setup coroutine is
 * awaited in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CS_LtoC_Cross : CutScene {
	
	// Use this for initialization
	IEnumerator Start () {
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());
		SelectMobPlayer(CutSceneType.Normal);
		Positioning(false);
		// Runs after Positioning, so the swap acts on positions already set; temp keeps the old
		// spot, e.g. shooter at A and otherAttackerC at B end at B and A.
		if (theResult.whichTypeOfShot == FinishPattern.ShotType.DirectShot) {
			Vector3 temp = shooter.transform.position;
			shooter.transform.position = otherAttackerC.transform.position;
			otherAttackerC.transform.position = temp;
			
			temp = shooterOpponent.transform.position;
			shooterOpponent.transform.position = otherDefenderC.transform.position;
			otherDefenderC.transform.position = temp;
		}
	}
	
	IEnumerator SelectDefenders() {
		// With isDebug true, both player lists are left untouched.
		if (!isDebug) {
			//守備選手を持ってくる
			existingDefenders.Add(initiatorOpponent);
			existingDefenders.Add(lastPasserOpponent);
			existingDefenders.Add(shooterOpponent);
		}
		yield return true;
	}
	
	IEnumerator SelectAttackers() {
		if (!isDebug) {
			//攻撃選手を持ってくる
			existingAttackers.Add(initiator);
			existingAttackers.Add(lastPasser);
			existingAttackers.Add(shooter);
		}
		yield return true;
	}
	
	IEnumerator SetDialogues() {
		//セリフ系
		if (theResult.isIntercepted) {
			commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_INTERCEPTED");
		} else {
			commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_1");
		}
		
		commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_2");
		// reverseFlag replaces the default line just written to slot 2.
		if (reverseFlag) {
			commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_3");
		}
		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_9");
		// Tests shotType, a separate field from the theResult.whichTypeOfShot check in Start;
		// slots 5 to 7 all come from one of two message sets.
		if (shotType == FinishPattern.ShotType.DirectShot) {
			commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_10");
			commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_11");
			commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_12");
		} else {
			commentaryTexts[5] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_5");
			commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_6");
			commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_8");
		}
		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_CROSS_7");
		
		yield return true;
	}
}
