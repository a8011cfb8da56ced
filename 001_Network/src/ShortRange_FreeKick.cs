/*
 * Sets up the short-range free kick cut scene. Start runs the defender, attacker, dialogue and
 * font steps in turn, then selects background players and positions the cast. Last, it shows the
 * second free kicker at its start position on the shooter layer, facing the default rotation, with
 * a planar shadow.
 */
using UnityEngine;
using System.Collections;

class ShortRange_FreeKick : CutScene
{
	IEnumerator Start()
	{
		secondFreeKicker = theResult.secondFreeKicker;

		// Each step is awaited in order, so all four finish before any player is selected or
		// positioned.
		yield return StartCoroutine(SelectDefenders());
		yield return StartCoroutine(SelectAttackers());
		yield return StartCoroutine(SetDialogues());
		yield return StartCoroutine(PrecacheFont());

		// Playerの非表示化 (出演者より手前にいるキャラは実況視点の時に隠れている)
		SelectMobPlayer(CutScene.CutSceneType.FK);
		Positioning(false);

		secondFreeKicker.GetComponent<Player>().ShowOrHide(true);
		secondFreeKicker.GetComponent<Player>().ChangeLayerTo(secondFreeKicker.transform, "(Cut Scene) Shooter");
		secondFreeKicker.transform.position = startPosSecondFreeKicker.position;
		secondFreeKicker.transform.rotation = Quaternion.identity;
		PlaneShadow.setCaster(secondFreeKicker);
	}

	IEnumerator SelectDefenders()
	{
		// In debug mode nothing is added here, and the defender list is left as it was.
		if (!isDebug)
		{
			existingDefenders.Add(initiatorOpponent);
			existingDefenders.Add(lastPasserOpponent);
			existingDefenders.Add(shooterOpponent);
		}

		yield return true;
	}

	IEnumerator SelectAttackers()
	{
		// 攻撃側
		// ファウルを貰った選手はそのままカットプレイの出演者に
		if (!isDebug)
		{
			existingAttackers.Add(initiator);
			existingAttackers.Add(lastPasser);
			existingAttackers.Add(shooter);
		}

		yield return true;
	}

	IEnumerator SetDialogues()
	{
		// Only slots 0, 2, 3, 6, 9 and 10 are filled. The keys are not in slot order: FK_5 goes to
		// slot 10 and FK_6 to slot 9.
		commentaryTexts[0] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTRANGE_FK_1");
		commentaryTexts[2] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTRANGE_FK_2");

		commentaryTexts[3] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTRANGE_FK_3");
		commentaryTexts[6] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTRANGE_FK_4");

		commentaryTexts[10] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTRANGE_FK_5");
		commentaryTexts[9] = TextDataManager.Change("MSG_GAME_DIALOGUE_SHORTRANGE_FK_6");

		yield return true;
	}
}
