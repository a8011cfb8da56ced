/*
 * Prepares the counter cut scene. Start runs four coroutines in order: it fills existingDefenders
 * with three opponent references and existingAttackers with shooter, initiator and lastPasser,
 * then fills seven commentaryTexts slots from text keys, then calls PrecacheFont. Only after all
 * of these finish does it call SelectMobPlayer and Positioning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CS_CtoC_Counter : CutScene {

	private IEnumerator Start()
	{
		//ダイアログ選択
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());
		// Each step above is yielded, so this runs only once the candidate lists and texts are
		// filled.
		SelectMobPlayer(CutSceneType.Normal);
		Positioning();
	}


	private IEnumerator SelectDefenders()
	{
		// 切り替え候補の静止キャラリスト
		existingDefenders.Add(shooterOpponent);
		existingDefenders.Add(initiatorOpponent);
		existingDefenders.Add(lastPasserOpponent);
		yield return true;
	}

	private IEnumerator SelectAttackers()
	{
		// 切り替え候補のシュートを決めた選手を追加
		existingAttackers.Add(shooter);
		existingAttackers.Add(initiator);
		existingAttackers.Add(lastPasser);
		yield return true;
	}

	/// <summary>
	/// StringTableからダイアログのセット
	/// </summary>
	private IEnumerator SetDialogues() {
		// Only slots 0, 3, 4, 5, 6, 7 and 9 are written here, and any other slot is left as it
		// was. Slot 7 takes key 5 and slot 6 takes key 6.
		commentaryTexts[0] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_COUNTER_1");
		commentaryTexts[3] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_COUNTER_2");
		commentaryTexts[4] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_COUNTER_3");
		commentaryTexts[5]  = 	TextDataManager.Change("MSG_GAME_DIALOGUE_COUNTER_4");
		commentaryTexts[7] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_COUNTER_5");
		commentaryTexts[6] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_COUNTER_6");
		commentaryTexts[9] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_COUNTER_7");
		yield return true;
	}
}
