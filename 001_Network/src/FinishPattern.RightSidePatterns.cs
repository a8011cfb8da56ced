/*
 * Right-side finishing moves are run by setting reverseFlag and then replaying the matching
 * left-side or center-to-left coroutine. Some of them first raise step-4 and step-5 emit flags on
 * SkillSquadsTop.Instance. The process coroutines resolve an attack as a fixed chain of numbered
 * VsFieldPlayer duels followed by one VsKeeper duel, and each step is paired with the offense and
 * defense emit-step values of the same number. An interception after step 1 hands control to
 * Intercepted and ends the chain. Otherwise the last field duel decides whether the keeper is
 * faced, the outcome goes into LevelOfSuccess, and Goal is called on shooter when a goal is
 * scored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



// FINISH PATTERN
public partial class FinishPattern : MonoBehaviour
{
    // RIGHT TO CENTER - GROUND CROSS
    public IEnumerator RtoC_GrounderCross ()
    {
        // The step-4 and step-5 emit flags are written to the shared SkillSquadsTop.Instance
        // before the mirrored routine starts, so they are already set when its first step runs.
        SkillSquadsTop.Instance.EmitStep_Offense4 = true;
        SkillSquadsTop.Instance.EmitStep_Deffense4 = true;

        SkillSquadsTop.Instance.EmitStep_Offense5 = true;
        SkillSquadsTop.Instance.EmitStep_Deffense5 = true;

        // reverseFlag must be set before StartCoroutine, because Unity runs a started coroutine
        // synchronously up to its first yield. Setting it afterwards would let that first stretch
        // run unmirrored. Nothing in this wrapper clears it again.
        reverseFlag = true;
        // Yielding the Coroutine returned by StartCoroutine suspends this wrapper until the
        // left-to-center routine has fully finished.
        yield return StartCoroutine (LtoC_GrounderCross ());

        // Yielding a plain value such as true makes Unity wait one frame before this coroutine
        // ends. A caller waiting on it therefore resumes one frame after the mirrored move
        // completes.
        yield return true;
    }


    // RIGHT TO RIGHT - ONE TWO THREE
    public IEnumerator RtoR_OneTwoThree ()
    {
        // No emit-step flags are raised here. Only the mirroring flag is set before the
        // left-to-left routine is reused.
        reverseFlag = true;
        yield return StartCoroutine (LtoL_OneTwoThree ());

		yield return true;
    }


    // RIGHT TO CENTER - TIKI TAKA
    public IEnumerator RtoC_TikiTaka ()
    {
		// Raises the same step-4 and step-5 flags as the grounder cross, before the mirrored
		// tiki-taka runs.
		SkillSquadsTop.Instance.EmitStep_Offense4 = true;
        SkillSquadsTop.Instance.EmitStep_Deffense4 = true;

		SkillSquadsTop.Instance.EmitStep_Offense5 = true;
        SkillSquadsTop.Instance.EmitStep_Deffense5 = true;

        reverseFlag = true;
        yield return StartCoroutine (LtoC_TikiTaka ());

		yield return true;
    }


    // RIGHT TO CENTER - DECOY
    public IEnumerator RtoC_Decoy ()
    {
		// Only the step-5 pair is raised for the decoy, so the step-4 flags keep whatever values
		// they already had.
		SkillSquadsTop.Instance.EmitStep_Offense5 = true;
        SkillSquadsTop.Instance.EmitStep_Deffense5 = true;

        reverseFlag = true;
        // This wrapper waits on the nested coroutine, so its own final yield happens only
        // after the mirrored decoy move has settled.
        yield return StartCoroutine (LtoC_Decoy ());

		yield return true;
    }


    // CENTER TO RIGHT - TWO TOP COUNTER
    public IEnumerator CtoR_TwoTopCounter ()
    {
        // Reuses CtoL_TwoTopCounter with reverseFlag set and touches no emit flags.
        reverseFlag = true;
        yield return StartCoroutine (CtoL_TwoTopCounter ());

		yield return true;
    }


    // RIGHT TO CENTER - VOLLEY
    public IEnumerator RtoC_Volley ()
    {
        // Like the one-two-three wrapper, this one sets only reverseFlag before reusing the
        // left-to-center volley.
        reverseFlag = true;
        yield return StartCoroutine (LtoC_Volley ());

		yield return true;
    }


    // Four field steps, keeper at step 5
    IEnumerator GrounderCrossProcess ()
    {
        // The boolean from step 1 is overwritten by step 2 without being read. The only check made
        // after step 1 is isIntercepted.
        bool checkFlag = VsFieldPlayer (
                FinishPatternID,
                1,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense1,
                SkillEmitStep.EmitStep_Deffense1,
                false
        );
        // isIntercepted is tested only after step 1. An interception runs Intercepted to
        // completion, and yield break then skips every later step, so this method assigns no
        // LevelOfSuccess on that path.
        if (isIntercepted)
        {
            yield return StartCoroutine (Intercepted ());
            yield break;
        }
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                2,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense2,
                SkillEmitStep.EmitStep_Deffense2,
                false
        );
        // Step 3's result is also overwritten unread, so steps 2 and 3 cannot end the attack by
        // themselves.
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                3,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense3,
                SkillEmitStep.EmitStep_Deffense3,
                false
        );
        // This fourth call is the only one passed true, and its result alone decides whether the
        // keeper is faced.
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                4,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense4,
                SkillEmitStep.EmitStep_Deffense4,
                true
        );
        // Example: if step 4 returns false, the result is ShotFailed and neither VsKeeper nor Goal
        // is called.
        if (!checkFlag)
        {
            LevelOfSuccess = Result.ShotFailed;
        }
        else
        {
            // The keeper duel uses step 5, one past the last field step, with the matching
            // Offense5/Deffense5 pair.
            checkFlag = VsKeeper (
                FinishPatternID,
                5,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense5,
                SkillEmitStep.EmitStep_Deffense5
                );
            if (checkFlag)
            {
                // Goal is called on shooter before LevelOfSuccess is set to Goaled.
                Goal (shooter);
                LevelOfSuccess = Result.Goaled;
            }
            else
            {
                LevelOfSuccess = Result.ShotSaved;
            }
        }

        // All three outcomes fall through to this single one-frame yield before the coroutine
        // ends.
        yield return true;
    }


    // Three field steps, keeper at step 4
    IEnumerator VolleyProcess ()
    {
        // This is GrounderCrossProcess shortened by one step: three field duels, the third passed
        // true, then the keeper at step 4.
        bool checkFlag = VsFieldPlayer (
                FinishPatternID,
                1,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense1,
                SkillEmitStep.EmitStep_Deffense1,
                false
        );
        if (isIntercepted)
        {
            yield return StartCoroutine (Intercepted ());
            yield break;
        }
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                2,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense2,
                SkillEmitStep.EmitStep_Deffense2,
                false
        );
        // As the last field duel, step 3 is passed true, and its result is the one checked below.
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                3,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense3,
                SkillEmitStep.EmitStep_Deffense3,
                true
        );
        if (!checkFlag)
        {
            LevelOfSuccess = Result.ShotFailed;
        }
        else
        {
            // The keeper duel uses the Offense4/Deffense4 pair, which other patterns use for an
            // ordinary field step.
            checkFlag = VsKeeper (
                FinishPatternID,
                4,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense4,
                SkillEmitStep.EmitStep_Deffense4
                );
            if (checkFlag)
            {
                Goal (shooter);
                LevelOfSuccess = Result.Goaled;
            }
            else
            {
                LevelOfSuccess = Result.ShotSaved;
            }
        }

        yield return true;
    }


    // Four field steps, keeper at step 5
    IEnumerator OneTwoThreeProcess ()
    {
        // Same step layout as GrounderCrossProcess: four field duels with the fourth passed true,
        // and the keeper at step 5.
        bool checkFlag = VsFieldPlayer (
                FinishPatternID,
                1,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense1,
                SkillEmitStep.EmitStep_Deffense1,
                false
        );
        if (isIntercepted)
        {
            yield return StartCoroutine (Intercepted ());
            yield break;
        }
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                2,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense2,
                SkillEmitStep.EmitStep_Deffense2,
                false
        );
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                3,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense3,
                SkillEmitStep.EmitStep_Deffense3,
                false
        );
        // Only this step-4 result survives to the check below; steps 2 and 3 are overwritten
        // unread.
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                4,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense4,
                SkillEmitStep.EmitStep_Deffense4,
                true
        );
        if (!checkFlag)
        {
            LevelOfSuccess = Result.ShotFailed;
        }
        else
        {
            // Reached only when step 4 returned true, so a false here always means ShotSaved
            // rather than ShotFailed.
            checkFlag = VsKeeper (
                FinishPatternID,
                5,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense5,
                SkillEmitStep.EmitStep_Deffense5
                );
            if (checkFlag)
            {
                Goal (shooter);
                LevelOfSuccess = Result.Goaled;
            }
            else
            {
                LevelOfSuccess = Result.ShotSaved;
            }
        }

        yield return true;
    }


    // Three field steps, keeper at step 4
    IEnumerator TwoTopCounterProcess ()
    {
        // Same layout as VolleyProcess: three field duels, then the keeper at step 4.
        bool checkFlag = VsFieldPlayer (
                FinishPatternID,
                1,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense1,
                SkillEmitStep.EmitStep_Deffense1,
                false
        );
        if (isIntercepted)
        {
            yield return StartCoroutine (Intercepted ());
            yield break;
        }
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                2,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense2,
                SkillEmitStep.EmitStep_Deffense2,
                false
        );
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                3,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense3,
                SkillEmitStep.EmitStep_Deffense3,
                true
        );
        // Example: step 3 true and keeper true gives Goal(shooter) and Goaled; step 3 true and
        // keeper false gives ShotSaved; step 3 false gives ShotFailed with no keeper duel.
        if (!checkFlag)
        {
            LevelOfSuccess = Result.ShotFailed;
        }
        else
        {
            checkFlag = VsKeeper (
                FinishPatternID,
                4,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense4,
                SkillEmitStep.EmitStep_Deffense4
                );
            if (checkFlag)
            {
                Goal (shooter);
                LevelOfSuccess = Result.Goaled;
            }
            else
            {
                LevelOfSuccess = Result.ShotSaved;
            }
        }

        yield return true;
    }


    // Six field steps, keeper at step 7
    IEnumerator ProcessAfterSquaddsPlayersSelected ()
    {
        // The longest chain in this file: six field duels and the keeper at step 7, using
        // emit-step pairs 1 through 7 in order.
        bool checkFlag = VsFieldPlayer (
                FinishPatternID,
                1,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense1,
                SkillEmitStep.EmitStep_Deffense1,
                false
        );
        // As in the shorter chains, interception is checked only here, after step 1.
        if (isIntercepted)
        {
            yield return StartCoroutine (Intercepted ());
            yield break;
        }
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                2,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense2,
                SkillEmitStep.EmitStep_Deffense2,
                false
        );
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                3,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense3,
                SkillEmitStep.EmitStep_Deffense3,
                false
        );
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                4,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense4,
                SkillEmitStep.EmitStep_Deffense4,
                false
        );

        checkFlag = VsFieldPlayer (
                FinishPatternID,
                5,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense5,
                SkillEmitStep.EmitStep_Deffense5,
                false
        );
        // Step 6 is the only call passed true, and its result alone decides the keeper duel; the
        // results of steps 2 to 5 are overwritten unread.
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                6,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense6,
                SkillEmitStep.EmitStep_Deffense6,
                true
        );
        if (!checkFlag)
        {
            LevelOfSuccess = Result.ShotFailed;
        }
		else
		{
			// The keeper step number is one past the last field step, here 7 with the
			// Offense7/Deffense7 pair.
			checkFlag = VsKeeper (
				FinishPatternID,
				7,
				ShotType.Kick,
				SkillEmitStep.EmitStep_Offense7,
				SkillEmitStep.EmitStep_Deffense7
				);
			if (checkFlag)
			{
				Goal (shooter);
				LevelOfSuccess = Result.Goaled;
			}
			else
			{
				LevelOfSuccess = Result.ShotSaved;
			}
		}

        // A single one-frame yield ends the coroutine after LevelOfSuccess has been set.
        yield return true;
    }


    // Four field steps, keeper at step 5
    IEnumerator DecoyProcess ()
    {
        // Same four-field-step layout as GrounderCrossProcess and OneTwoThreeProcess, with the
        // keeper at step 5.
        bool checkFlag = VsFieldPlayer (
                FinishPatternID,
                1,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense1,
                SkillEmitStep.EmitStep_Deffense1,
                false
        );
        if (isIntercepted)
        {
            yield return StartCoroutine (Intercepted ());
            yield break;
        }
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                2,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense2,
                SkillEmitStep.EmitStep_Deffense2,
                false
        );
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                3,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense3,
                SkillEmitStep.EmitStep_Deffense3,
                false
        );
        // The fourth field duel is the one passed true, and its result is the only one tested
        // below.
        checkFlag = VsFieldPlayer (
                FinishPatternID,
                4,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense4,
                SkillEmitStep.EmitStep_Deffense4,
                true
        );
        if (!checkFlag)
        {
            LevelOfSuccess = Result.ShotFailed;
        }
        else
        {
            // The keeper duel uses the Offense5/Deffense5 pair, the same step whose flags the
            // right-to-center decoy wrapper raises.
            checkFlag = VsKeeper (
                FinishPatternID,
                5,
                ShotType.Kick,
                SkillEmitStep.EmitStep_Offense5,
                SkillEmitStep.EmitStep_Deffense5
                );
            if (checkFlag)
            {
                Goal (shooter);
                LevelOfSuccess = Result.Goaled;
            }
            else
            {
                // A saved shot records ShotSaved without calling Goal.
                LevelOfSuccess = Result.ShotSaved;
            }
        }

        yield return true;
    }
}
