/*
 * Prepares the free-kick cut scene. Unless in debug mode, it adds three attackers and their
 * opponents, then sets three commentary lines and precaches the font. It then selects mob players
 * for the free-kick layout and positions them, awaiting each step in turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class L_FreeKick : CutScene {
	
	// Use this for initialization
	IEnumerator Start () {
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());
		SelectMobPlayer(CutSceneType.FK);
		Positioning(false);
	}
	
	IEnumerator SelectDefenders() {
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
		// Only slots 0, 6 and 9 are written; the rest keep earlier values.
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_FREEKICK_1");
		commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_FREEKICK_2");
		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_FREEKICK_3");
		yield return true;
	}
}
