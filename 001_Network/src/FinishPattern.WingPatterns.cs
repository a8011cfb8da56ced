/*
 * Coroutines that script wing attacking plays as a fixed chain of numbered contests against
 * defenders and then the keeper, recording the outcome in LevelOfSuccess. Each left/right pair
 * shares one body: the mirrored coroutine sets reverseFlag and then runs the other one, so both
 * run the same steps and differ only in that flag. Only the first step can end a play early,
 * through the isIntercepted check and Intercepted. Two plays can branch on a foul: the cross
 * backpass moves to L_FreeKick under pattern ID 101, and the far-side volley moves to an indirect
 * free kick that stores its outcome in result_IndirectFK instead.
 */
using System.Collections;
using UnityEngine;

public partial class FinishPattern : MonoBehaviour
{
	public IEnumerator LtoC_Cross_backpass()
	{
		// After step 1, only isIntercepted decides whether the play goes on; the returned result
		// is overwritten by the next call and never read.
		bool result = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		result = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		// The foul check runs only when emit slots 3 and 4 are both empty and degreesOfSuccess[2]
		// is at or below the threshold. For example, with a threshold of 30, a degree of 25 runs
		// the check and a degree of 31 skips it.
		if (mSkillEmitData[3] == null && mSkillEmitData[4] == null && MatchConstantDataManager.Get("SIDE_FOUL_THRESHOLD").intValue >= degreesOfSuccess[2])
		{
			// Uses the fixed ID 201 and step 1, not the current FinishPatternID.
			result = isFouled(201, 1, ShotType.Kick);
			if (result)
			{
				// FinishPatternID is overwritten before the free kick starts, so L_FreeKick runs
				// under 101 and the field keeps that value afterwards.
				FinishPatternID = 101;
				yield return StartCoroutine(L_FreeKick());
				yield break;
			}
		}
		// Step 3's result is replaced by step 4's. Only the step 4 call passes true as its last
		// argument, and its result alone decides whether the keeper contest happens.
		result = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);
		result = VsFieldPlayer(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			// The keeper contest takes the next step number. A save gives ShotSaved, while a
			// failed step 4 gives ShotFailed and skips the keeper.
			result = VsKeeper(FinishPatternID, 5, ShotType.Kick, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		// Every path that is not intercepted ends here, with LevelOfSuccess already set.
		yield return true;
	}

	public IEnumerator RtoC_Cross_backpass()
	{
		// The flag is set before the shared body starts, so it is already in effect at step 1.
		reverseFlag = true;
		yield return StartCoroutine(LtoC_Cross_backpass());
		yield return true;
	}

	public IEnumerator LtoC_CutInDribble()
	{
		// This is a shorter chain: two field steps lead to a gating step 3, and the keeper contest
		// is step 4.
		bool result = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		result = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		result = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			result = VsKeeper(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		yield return true;
	}

	public IEnumerator RtoC_CutInDribble()
	{
		reverseFlag = true;
		yield return StartCoroutine(LtoC_CutInDribble());
		yield return true;
	}

	public IEnumerator LtoC_CutInShot()
	{
		// The results of steps 1 to 3 are not stored. Only interception after step 1 and the
		// result of step 4 affect the outcome.
		VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);
		bool result = VsFieldPlayer(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			result = VsKeeper(FinishPatternID, 5, ShotType.Kick, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		yield return true;
	}

	public IEnumerator RtoC_CutInShot()
	{
		reverseFlag = true;
		yield return StartCoroutine(LtoC_CutInShot());
		yield return true;
	}

	/// <summary>
	/// The structure matches LtoC_CutInShot: steps 1 to 3 are unchecked apart from the first-step
	/// interception, step 4 gates the shot, and step 5 faces the keeper.
	/// </summary>
	public IEnumerator LtoL_SideBackAttack()
	{
		bool result = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		result = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		result = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);
		result = VsFieldPlayer(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			result = VsKeeper(FinishPatternID, 5, ShotType.Kick, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		yield return true;
	}

	public IEnumerator RtoR_SideBackAttack()
	{
		reverseFlag = true;
		yield return StartCoroutine(LtoL_SideBackAttack());
		yield return true;
	}

	/// <summary>
	/// Here the right-side version holds the body, and L_ShortCorner is the one that sets
	/// reverseFlag.
	/// </summary>
	public IEnumerator R_ShortCorner()
	{
		bool result = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		result = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		result = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);
		result = VsFieldPlayer(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			result = VsKeeper(FinishPatternID, 5, ShotType.Kick, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		yield return true;
	}

	public IEnumerator L_ShortCorner()
	{
		reverseFlag = true;
		yield return StartCoroutine(R_ShortCorner());
		yield return true;
	}

	public IEnumerator LtoR_FarSideVolley()
	{
		bool result = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted)
		{
			yield return StartCoroutine(Intercepted());
			yield break;
		}
		result = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		result = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);
		// The foul check comes after step 3 and looks at emit slots 5 and 6 and
		// degreesOfSuccess[3]. It runs only if both slots are empty and the degree does not exceed
		// the threshold.
		if (mSkillEmitData[5] == null && mSkillEmitData[6] == null && MatchConstantDataManager.Get("FARSIDE_VOLLEY_FOUL_THRESHOLD").intValue >= degreesOfSuccess[3])
		{
			// Unlike the backpass check, this one keeps the current pattern ID and uses
			// ShotType.FreeKick.
			result = isFouled(FinishPatternID, 3, ShotType.FreeKick);
			if (result)
			{
				// LevelOfSuccess is set to Fouled before the set play runs. The indirect kick
				// writes only result_IndirectFK, so after a foul LevelOfSuccess stays Fouled.
				SetNoneSelectPlayer(4);
				LevelOfSuccess = Result.Fouled;
				SetPlayerObjectsForFoulScene();
				// Pattern 27 goes to the left indirect kick, and any other ID goes to the right
				// one.
				if (FinishPatternID == 27)
				{
					yield return StartCoroutine(L_IndirectFreeKick());
					yield break;
				}
				yield return StartCoroutine(R_IndirectFreeKick());
				yield break;
			}
		}
		result = VsFieldPlayer(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true);
		if (!result)
		{
			LevelOfSuccess = Result.ShotFailed;
		}
		else
		{
			result = VsKeeper(FinishPatternID, 5, ShotType.Kick, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5);
			if (result)
			{
				Goal(shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}
		yield return true;
	}

	public IEnumerator RtoL_FarSideVolley()
	{
		reverseFlag = true;
		yield return StartCoroutine(LtoR_FarSideVolley());
		yield return true;
	}

	private IEnumerator L_IndirectFreeKick()
	{
		// Marks the chance as an indirect set play before any contest runs.
		CountUpSetplay();
		mChanceResultLog.m_IsFouledIndirect = true;
		// This uses the fixed pattern ID 104 and steps 11 to 13. Step 11 has no interception
		// check, and step 12's result is overwritten, so the keeper contest at step 13 always
		// runs.
		bool result = VsFieldPlayer(104, 11, ShotType.Kick, SkillEmitStep.EmitStep_Offense11, SkillEmitStep.EmitStep_Deffense11, false);
		result = VsFieldPlayer(104, 12, ShotType.Kick, SkillEmitStep.EmitStep_Offense12, SkillEmitStep.EmitStep_Deffense12, true);
		result = VsKeeper(104, 13, ShotType.Kick, SkillEmitStep.EmitStep_Offense13, SkillEmitStep.EmitStep_Deffense13);
		if (result)
		{
			Goal(shooter);
			result_IndirectFK = Result.Goaled;
		}
		else
		{
			result_IndirectFK = Result.ShotSaved;
		}
		yield return true;
	}

	private IEnumerator R_IndirectFreeKick()
	{
		CountUpSetplay();
		mChanceResultLog.m_IsFouledIndirect = true;
		// Besides using ID 105, this version sets reverseFlag itself; the step sequence is
		// otherwise the same as L_IndirectFreeKick.
		reverseFlag = true;
		bool result = VsFieldPlayer(105, 11, ShotType.Kick, SkillEmitStep.EmitStep_Offense11, SkillEmitStep.EmitStep_Deffense11, false);
		result = VsFieldPlayer(105, 12, ShotType.Kick, SkillEmitStep.EmitStep_Offense12, SkillEmitStep.EmitStep_Deffense12, true);
		result = VsKeeper(105, 13, ShotType.Kick, SkillEmitStep.EmitStep_Offense13, SkillEmitStep.EmitStep_Deffense13);
		if (result)
		{
			Goal(shooter);
			result_IndirectFK = Result.Goaled;
		}
		else
		{
			result_IndirectFK = Result.ShotSaved;
		}
		yield return true;
	}
}
