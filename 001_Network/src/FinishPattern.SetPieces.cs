/*
 * Coroutines that play out set-piece finishing patterns as numbered steps, each resolved by
 * VsFieldPlayer and, at the end, VsKeeper. The result goes into the shared LevelOfSuccess field,
 * and Goal credits the scorer on success. Each step passes its own step number together with the
 * matching pair of SkillEmitStep values, and these must stay aligned. Some patterns hand off
 * part-way to another coroutine, such as Intercepted, a free kick or a penalty kick. The mirrored
 * variants set reverseFlag and then run the matching base pattern.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// フィニッシュパターンの選択
/// </summary>
public partial class FinishPattern : MonoBehaviour {

	/// <summary>
	/// フィニッシュパターン：ロングスロー
	/// </summary>
	/// <returns>The long throw.</returns>
	private IEnumerator LongThrow()
	{
		// Step 1's return value is ignored; right after it, the shared isIntercepted flag decides
		// whether play moves to Intercepted and the pattern ends there.
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted) {
			yield return StartCoroutine(Intercepted ());
			yield break;
		}
		VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		// Step 3 is the only step passed true, and its result decides whether the shot reaches the
		// keeper at step 4: false gives ShotFailed, keeper win gives ShotSaved, otherwise a goal.
		if (VsFieldPlayer (FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true)) {
			if (VsKeeper (FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4)) {
				Goal (shooter);
				LevelOfSuccess = Result.Goaled;
			} else {
				LevelOfSuccess = Result.ShotSaved;
			}
		} else {
			LevelOfSuccess = Result.ShotFailed;
		}

		// Every path that doesn't hand off ends by yielding true once, after LevelOfSuccess has
		// been set.
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：ロングスローのバリエーション
	/// </summary>
	/// <returns>The long throw.</returns>
	private IEnumerator LongThrowVariation()
	{
		// Same as LongThrow, except that a foul may end the pattern after step 2.
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if (isIntercepted) {
			yield return StartCoroutine(Intercepted ());
			yield break;
		}
		VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		// The foul check runs only when skill emit data at indexes 3 and 4 are both null and
		// NEAR_FOUL_THRESHOLD is at least degreesOfSuccess[2]; for example, a threshold of 30 with
		// a degree of 25 checks for a foul, while a degree of 35 skips it.
		if(mSkillEmitData[3]==null && mSkillEmitData[4]==null && MatchConstantDataManager.Get ("NEAR_FOUL_THRESHOLD").intValue >= degreesOfSuccess [2]){
			// isFouled is given 202 rather than FinishPatternID. On a foul, FinishPatternID is
			// switched to 102 before the free kick starts, so the free kick's steps run under that
			// ID.
			if(isFouled (202, 1, ShotType.Kick)){
				FinishPatternID = 102;
				yield return StartCoroutine(ShortRange_FreeKick ());
				yield break;
			}
		}
		if (VsFieldPlayer (FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true)) {
			if (VsKeeper (FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4)) {
				Goal (shooter);
				LevelOfSuccess = Result.Goaled;
			} else {
				LevelOfSuccess = Result.ShotSaved;
			}
		} else {
			LevelOfSuccess = Result.ShotFailed;
		}

		yield return true;
	}
	/// <summary>
	/// フィニッシュパターン：近距離フリーキック
	/// </summary>
	/// <returns>The range free kick.</returns>
	private IEnumerator ShortRange_FreeKick(){
		// The set-play count goes up on entry, which includes entry from the LongThrowVariation
		// foul.
		CountUpSetplay ();

		// The free kick has no interception check; the shot is decided at step 2 and the keeper at
		// step 3.
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);

		if (!VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, true)) {
			LevelOfSuccess = Result.ShotFailed;
		} else if (VsKeeper (FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3)) {
			Goal (shooter);
			LevelOfSuccess = Result.Goaled;
		} else {
			LevelOfSuccess = Result.ShotSaved;
		}

		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：ダイレクトシュート
	/// </summary>
	/// <returns>The direct shoot.</returns>
	private IEnumerator DirectShoot()
	{
		// The shot is decided at step 2 and the keeper duel at step 3, with no middle pass step.
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if(isIntercepted){
			yield return StartCoroutine(Intercepted ());
			yield break;
		}

		if (!VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, true)) {
			LevelOfSuccess = Result.ShotFailed;
		} else if (VsKeeper (FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3)) {
			Goal (shooter);
			LevelOfSuccess = Result.Goaled;
		} else {
			LevelOfSuccess = Result.ShotSaved;
		}
		yield return true;
	}
	/// <summary>
	/// フィニッシュパターン：折り返し
	/// </summary>
	/// <returns>The RO turn.</returns>
	private IEnumerator ROTurn()
	{
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if(isIntercepted){
			yield return StartCoroutine(Intercepted ());
			yield break;
		}
		VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false );

		// Step 3 is passed KickOrHead, but the keeper step reads the shared whichTypeOfShot field
		// instead of a fixed type.
		if (!VsFieldPlayer (FinishPatternID, 3, ShotType.KickOrHead, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true)) {
			LevelOfSuccess = Result.ShotFailed;
		} else if (VsKeeper (FinishPatternID, 4, whichTypeOfShot, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4)) {
			Goal (shooter);
			LevelOfSuccess = Result.Goaled;
		} else {
			LevelOfSuccess = Result.ShotSaved;
		}

		//各型をそろえる
		if (whichTypeOfShot == ShotType.Kick) {
			whichTypeOfShot = ShotType.DirectShot;
		} else {
			whichTypeOfShot = ShotType.DivingHead;
		}

		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：クロス返し
	/// </summary>
	/// <returns>The cross turn.</returns>
	private IEnumerator CrossTurn()
	{
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if(isIntercepted){
			yield return StartCoroutine(Intercepted ());
			yield break;
		}
		VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		VsFieldPlayer (FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);
		// When skill data at index 5 exists with base prop type 1, the goal is credited to
		// lastPasser and steps 4 and 5 never run. This path also clears selection for step 4 and
		// counts the shot.
		if(mSkillEmitData [5] != null && mSkillEmitData [5].GetBasePropType () == 1){
			Goal (lastPasser);
			LevelOfSuccess = Result.Goaled;
			SetNoneSelectPlayer (4);
			CountUpShot ();
			yield break;
		}
		// A penalty is considered only when skill data at indexes 5 and 6 are both null and
		// SHORT_PASS_FOUL_THRESHOLD is at least degreesOfSuccess[3].
		if (mSkillEmitData [5] == null && mSkillEmitData [6] == null && MatchConstantDataManager.Get ("SHORT_PASS_FOUL_THRESHOLD").intValue >= degreesOfSuccess [3]) {
			if (isFouled (FinishPatternID, 3, ShotType.PK)) {
				SetNoneSelectPlayer (4);
				// Fouled is set before PenaltyKick starts, so it is the value in place while the
				// penalty runs.
				LevelOfSuccess = Result.Fouled;
				yield return StartCoroutine (PenaltyKick ());
				yield break;
			}
		}
		if(VsFieldPlayer (FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true)){
			if(VsKeeper (FinishPatternID, 5, ShotType.Kick, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5)){
				Goal (shooter);
				LevelOfSuccess = Result.Goaled;
			}else{
				LevelOfSuccess = Result.ShotSaved;
			}
		}else{
			LevelOfSuccess = Result.ShotFailed;
		}

		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：逆サイドコーナーキック
	/// </summary>
	/// <returns>The R corner kick.</returns>
	public IEnumerator R_CornerKick()
	{
		// Steps 2 and 3 are plain contests whose results are ignored; the shot comes at step 4 and
		// the keeper at step 5.
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if(isIntercepted){
			yield return StartCoroutine(Intercepted ());
			yield break;
		}
		VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		VsFieldPlayer (FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);

		if (!VsFieldPlayer (FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true)) {
			LevelOfSuccess = Result.ShotFailed;
		} else if (VsKeeper (FinishPatternID, 5, ShotType.Kick, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5)) {
			Goal (shooter);
			LevelOfSuccess = Result.Goaled;
		} else {
			LevelOfSuccess = Result.ShotSaved;
		}
		yield return true;
	}
	/// <summary>
	/// フィニッシュパターン：アーリークロス(左右反転)
	/// </summary>
	/// <returns>The R to C early cross.</returns>
	public IEnumerator RtoC_EarlyCross()
	{
		// reverseFlag is set before the base coroutine starts so that the base pattern runs with
		// it already true; none of these coroutines set it back.
		reverseFlag = true;
		// Yielding on StartCoroutine waits for the base pattern to finish, so its LevelOfSuccess
		// is final before this yields true.
		yield return StartCoroutine (LtoC_EarlyCross ());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：ショートパス(左右反転)
	/// </summary>
	/// <returns>The R to R short pass.</returns>
	public IEnumerator RtoR_ShortPass()
	{
		reverseFlag = true;
		yield return StartCoroutine (LtoL_ShortPass ());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：センターからポストプレイ(左右反転)
	/// </summary>
	/// <returns>The C to R post play.</returns>
	public IEnumerator CtoR_PostPlay()
	{
		reverseFlag = true;
		yield return StartCoroutine (CtoL_PostPlay ());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：センターから左サイドへロングスロー
	/// </summary>
	/// <returns>The C to LL.</returns>
	private IEnumerator LL()
	{
		// Same step structure as LongThrow: an interception check after step 1, a pass at step 2,
		// the shot at step 3 and the keeper at step 4.
		VsFieldPlayer (FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
		if(isIntercepted){
			yield return StartCoroutine(Intercepted ());
			yield break;
		}
		VsFieldPlayer (FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
		if (VsFieldPlayer (FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true)) {
			if (VsKeeper (FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4)) {
				Goal (shooter);
				LevelOfSuccess = Result.Goaled;
			} else {
				LevelOfSuccess = Result.ShotSaved;
			}
		} else {
			LevelOfSuccess = Result.ShotFailed;
		}

		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：センターからワンツー(左右反転)
	/// </summary>
	/// <returns>The C to L one two.</returns>
	public IEnumerator CtoL_OneTwo()
	{
		// Here the L variant is the mirrored one and runs CtoR_OneTwo with reverseFlag set.
		reverseFlag = true;
		yield return StartCoroutine (CtoR_OneTwo ());
		yield return true;
	}

	/// <summary>
	/// フィニッシュパターン：コーナーキック(左右反転)
	/// </summary>
	/// <returns>The L corner kick.</returns>
	public IEnumerator L_CornerKick()
	{
		// Runs R_CornerKick with reverseFlag set, so both corners share one step sequence.
		reverseFlag = true;
		yield return StartCoroutine (R_CornerKick ());
		yield return true;
	}
}
