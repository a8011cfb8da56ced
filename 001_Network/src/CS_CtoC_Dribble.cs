/*
 * Prepares the dribble cut scene in the same yielded order as the counter scene: candidate
 * defenders, candidate attackers, dialogue, font precache, then SelectMobPlayer and Positioning.
 * It differs in two ways. The candidate lists are filled only when isDebug is false. The attacker
 * list holds just lastPasser and shooter, without initiator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CS_CtoC_Dribble : CutScene {

	private IEnumerator Start()
	{
		//ダイアログ選択
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());
		SelectMobPlayer(CutSceneType.Normal);
		Positioning();
	}

	private IEnumerator SelectDefenders()
	{
		// 切り替え候補の静止キャラリスト
		if (!isDebug){
			existingDefenders.Add(initiatorOpponent);
			existingDefenders.Add(lastPasserOpponent);
			existingDefenders.Add(shooterOpponent);
		}
		yield return true;
	}

	private IEnumerator SelectAttackers()
	{
		// 切り替え候補のシュートを決めた選手を追加
		if (!isDebug){
			existingAttackers.Add(lastPasser);
			existingAttackers.Add(shooter);
		}
		yield return true;
	}

	/// <summary>
	/// StringTableからダイアログのセット
	/// </summary>
	private IEnumerator SetDialogues() {	
		// Slots 0, 3, 5, 6, 9 and 10 are written in key order. Slots 4 and 7, which the counter
		// scene uses, are not set here.
		commentaryTexts[0] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_DRIBBLE_1");
		commentaryTexts[3] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_DRIBBLE_2");
		commentaryTexts[5]  = 	TextDataManager.Change("MSG_GAME_DIALOGUE_DRIBBLE_3");
		commentaryTexts[6] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_DRIBBLE_4");
		commentaryTexts[9] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_DRIBBLE_5");
		commentaryTexts[10] 	= 	TextDataManager.Change("MSG_GAME_DIALOGUE_DRIBBLE_6");
		yield return true;
	}
}
