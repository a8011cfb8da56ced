/*
 * Sets up the indirect free-kick cut scene as a Unity coroutine. It gathers the involved defenders
 * and attackers, fills the commentary slots, precaches the font and takes the success level from
 * theResult. It then selects mob players for the free-kick layout and positions everyone. Each
 * helper is awaited before the next one starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CS_L_IndirectFreeKick : CutScene {

	// Use this for initialization
	IEnumerator Start () {
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());
		// levelOfSuccess is assigned before mob selection and positioning are called.
		levelOfSuccess = theResult.result_IndirectFK;
		SelectMobPlayer(CutSceneType.FK);
		Positioning(false);
		yield return true;
	}

	IEnumerator SelectDefenders() {
		// In debug mode the defender list is not filled here.
		if (!isDebug) {
			//守備選手を持ってくる
			existingDefenders.Add(shooterOpponent);
		}
		yield return true;
	}
	
	IEnumerator SelectAttackers() {
		if (!isDebug) {
			//攻撃選手を持ってくる
			existingAttackers.Add(lastPasser);
			existingAttackers.Add(shooter);
		}
		yield return true;
	}
	
	IEnumerator SetDialogues() {
		// Only slots 0, 3, 6, 7 and 9 are written; the other slots keep whatever they already
		// held.
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_INDIRECTION_FREEKICK_1");
		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_INDIRECTION_FREEKICK_2");
		commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_INDIRECTION_FREEKICK_3");
		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_INDIRECTION_FREEKICK_4");
		commentaryTexts[7] = TextDataManager.Change("MSG_GAME_DIALOGUE_INDIRECTION_FREEKICK_5");
		yield return true;
	}
	
	public override int GetCutSceneID() {
		// Maps the fixed finish-pattern ID 104 to this cut scene's ID through FinishPatternUtil.
		return FinishPatternUtil.FinishPatternIDtoCutSceneID(104);
	}
}
