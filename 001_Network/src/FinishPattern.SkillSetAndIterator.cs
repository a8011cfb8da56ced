/*
 * Turns a player's use ratio for one logic skill into a read-only SKillSet sorted from highest
 * value down. It also maps finish pattern ids to cutscene ids and copies role-index arrays in play
 * order. The FinishPattern part holds the step logic of the coroutine that runs a counterattack
 * after an intercept. That step clears the attacking roles, swaps the attacking team and sets the
 * new defenders' keeper. It then picks a follow-up pattern linked to the cutscene's
 * after-intercept id, shifts skill emit data from slot 2 to slot 1, and gives the interceptor an
 * offence role. Last, it starts the coroutine for the chosen pattern and yields it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

/// <summary>
/// Stateless helpers, so they can be called in any order and share no data between calls.
/// </summary>
public static class FinishPatternUtil
{
    /// <summary>
    /// Read-only view over an array that GetHigherSkillRatios sorts by descending skillValue, so
    /// index 0 holds the highest value. Every accessor treats a null array as empty and returns 0
    /// for an out-of-range index instead of throwing.
    /// </summary>
    public class SKillSet
    {
        /// <summary>
        /// Can be null; each member checks for null before indexing.
        /// </summary>
        private SkillValue[] skillValues;

        /// <summary>
        /// Internal, so only this assembly builds sets; the array is stored by reference, not
        /// copied.
        /// </summary>
        internal SKillSet(SkillValue[] skill_values)
        {
            skillValues = skill_values;
        }

        /// <summary>
        /// False both for a null array and for a zero-length one, so callers need no separate null
        /// check.
        /// </summary>
        public bool IsExist
        {
            get
            {
                return (skillValues != null) && (skillValues.Length > 0);
            }
        }

        public int Count
        {
            get
            {
                return (skillValues != null) ? skillValues.Length : 0;
            }
        }

        /// <summary>
        /// The highest value, because the array is sorted descending; 0 when the set is empty.
        /// </summary>
        public int Value
        {
            get
            {
                return Values(0);
            }
        }

        /// <summary>
        /// Bounds-checked read: for a one-entry set, Values(0) returns that entry's skillValue,
        /// while Values(1) or Values(-1) returns 0.
        /// </summary>
        public int Values(int index)
        {
            if ((skillValues != null) && (index >= 0) && (index < skillValues.Length))
            {
                return skillValues[index].skillValue;
            }
            return 0;
        }

        /// <summary>
        /// Logic skill id of the highest-valued entry, or 0 when the set is empty.
        /// </summary>
        public int Id
        {
            get
            {
                return Ids(0);
            }
        }

        /// <summary>
        /// Same bounds rule as Values, so an empty set and a missing index both give 0.
        /// </summary>
        public int Ids(int index)
        {
            if ((skillValues != null) && (index >= 0) && (index < skillValues.Length))
            {
                return skillValues[index].logicSkillId;
            }
            return 0;
        }
    }

    /// <summary>
    /// One (logic skill id, value) pair kept in a SKillSet.
    /// </summary>
    internal class SkillValue
    {
        internal int logicSkillId;
        internal int skillValue;

        internal SkillValue(int skill_logic_id, int skill_value)
        {
            logicSkillId = skill_logic_id;
            skillValue = skill_value;
        }
    }

    /// <summary>
    /// Asks the player for the use ratio of baseLogicSkillId and returns true only when that ratio
    /// is above 0. skillSet is assigned in every case, even when it ends up empty. The method-group
    /// delegate needs a non-null player to bind to.
    /// </summary>
    public static bool GetHigherSkillRatios(out SKillSet skillSet, Player player, int baseLogicSkillId)
    {
        skillSet = new SKillSet(GetHigherSkillValues(baseLogicSkillId, new Func<int, int>(player.GetSkillUseRatioByLogicID)));
        return skillSet.IsExist;
    }

    /// <summary>
    /// Sorts the pooled entries by skillValue, highest first, into a new array; OrderByDescending
    /// is a stable sort, so equal values keep their pooled order.
    /// </summary>
    private static SkillValue[] GetHigherSkillValues(int baseLogicSkillId, Func<int, int> function)
    {
        List<SkillValue> source = PoolSkillValues(baseLogicSkillId, function);
        SkillValue[] valueArray = source.OrderByDescending<SkillValue, int>(dto => dto.skillValue).ToArray<SkillValue>();
        return valueArray;
    }

    /// <summary>
    /// Produces at most one entry. A non-null function that returns 0 or less gives an empty list,
    /// so a ratio of 0 counts as no skill. A null function adds the base id with value 0.
    /// </summary>
    private static List<SkillValue> PoolSkillValues(int baseLogicSkillId, Func<int, int> function)
    {
        List<SkillValue> list = new List<SkillValue>();
        int num = 0;
        if (function != null)
        {
            num = function(baseLogicSkillId);
        }
        if ((num > 0) || (function == null))
        {
            SkillValue item = new SkillValue(baseLogicSkillId, num);
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Looks the pattern up in FinishPatternsDataManager and returns its
    /// finish_pattern_cutscene_id; the lookup result is used without a null check.
    /// </summary>
    public static int FinishPatternIDtoCutSceneID(int fp_id)
    {
        return FinishPatternsDataManager.Get(fp_id).finish_pattern_cutscene_id;
    }

    /// <summary>
    /// Returns a copy of the array, reversed only when order is 2, so the caller's array is never
    /// changed. For example, [1,2,3] with order 2 gives [3,2,1], and with order 1 gives [1,2,3]. A
    /// null input returns null.
    /// </summary>
    public static int[] ConvertRoleIndexesFromOrder(int[] team_role_index, int order)
    {
        if (team_role_index == null)
        {
            return null;
        }
        int[] sourceArray = (int[])team_role_index.Clone();
        // The order > 0 test is implied by order == 2; only the value 2 reverses.
        if ((order > 0) && (order == 2))
        {
            Array.Reverse(sourceArray);
        }
        return sourceArray;
    }
}

public partial class FinishPattern : MonoBehaviour
{
    private sealed partial class CounterAttackAfterInterceptIterator : IEnumerator<object>, IEnumerator, IDisposable
    {
        /// <summary>
        /// Setting state to -1 ends the iterator: MoveNext casts -1 to uint as 0xFFFFFFFF, which is
        /// at least 42, so it returns false.
        /// </summary>
        [DebuggerHidden]
        public void Dispose()
        {
            this.state = -1;
        }

        /// <summary>
        /// Two-phase step. On state 0 it does all the setup, starts the pattern coroutine, yields
        /// it and stores state as pattern id + 1. The next call finds a state from 1 to 41, yields
        /// true once and moves to state 42. The call after that returns false. For example, pattern
        /// 5 starts LtoC_Cross and sets state 6, then yields true with state 42, then ends.
        /// </summary>
        public bool MoveNext()
        {
            uint num = (uint)this.state;
            // State is cleared first, so an exception thrown later in the setup leaves the
            // iterator at -1, which counts as finished.
            this.state = -1;
            // States 42 and above, and -1 read as a large unsigned value, mean the iterator has
            // finished.
            if (num >= 0x2a)
            {
                return false;
            }
            if (num == 0)
            {
                // Clears the previous chance's attacking and defending roles so none carry over
                // into the counterattack.
                this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.Initiator, null);
                this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.InitiatorOpponent, null);
                this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.LastPasser, null);
                this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.LastPasserOpponent, null);
                this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.Shooter, null);
                this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.ShooterOpponent, null);
                // Resets the reverse flag before the follow-up pattern runs.
                this.finishPattern.reverseFlag = false;
                // Swaps which side attacks. The side that was attacking becomes the defenders, and
                // its own goalkeeper takes the Keeper role. If team matches neither side, team and
                // Keeper stay as they were.
                if (this.finishPattern.team == this.finishPattern.playerTeam)
                {
                    this.finishPattern.team = this.finishPattern.opposingTeam;
                    this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.Keeper, this.finishPattern.playerTeam.mGoalKeeper);
                }
                else if (this.finishPattern.team == this.finishPattern.opposingTeam)
                {
                    this.finishPattern.team = this.finishPattern.playerTeam;
                    this.finishPattern.SetPlayerRole(FinishPattern.PlayerRole.Keeper, this.finishPattern.opposingTeam.mGoalKeeper);
                }
                // Reads the cutscene of the pattern that was intercepted; this must happen before
                // FinishPatternID is overwritten below.
                this.cutSceneId = FinishPatternUtil.FinishPatternIDtoCutSceneID(this.finishPattern.FinishPatternID);
                this.cutSceneData = FinishPatternCutScenesDataManager.GetCutSceneData(this.cutSceneId);
                this.afterInterceptPatterns = FinishPatternsDataManager.GetFinishPatternsDataFromCutSceneID(this.cutSceneData.cutscene_id_after_intercept);
                // Random.Range(0, 100) gives 0 to 99, so with 3 candidate patterns index 0 is
                // picked 34 times in 100 and indexes 1 and 2 are picked 33 times each. At least
                // one candidate pattern is required, because % 0 throws DivideByZeroException.
                this.nextPatternId = this.afterInterceptPatterns[UnityEngine.Random.Range(0, 100) % this.afterInterceptPatterns.Length].id;
                this.finishPattern.FinishPatternID = this.nextPatternId;
                // Resets the chance result log; the new lists are fresh objects, so any list
                // reference held from the previous chance keeps its old contents.
                this.finishPattern.mChanceResultLog.mShooter = null;
                this.finishPattern.mChanceResultLog.mLastPasser = null;
                this.finishPattern.mChanceResultLog.mShooterOpponent = null;
                this.finishPattern.mChanceResultLog.mOffencePlayer = new List<GameObject>();
                this.finishPattern.mChanceResultLog.mDefencePlayer = new List<GameObject>();
                this.finishPattern.mChanceResultLog.mGroupOffencePlayer = new List<GameObject>();
                this.finishPattern.mChanceResultLog.mGroupDefencePlayer = new List<GameObject>();
                // Moves slot 2's skill emit data into slot 1 and takes slot 1's position from the
                // after-intercept cutscene's first entry for index 1. Slot 2 is then cleared, so
                // the counterattack starts with one pending emit.
                this.finishPattern.mSkillEmitData[1] = this.finishPattern.mSkillEmitData[2];
                this.finishPattern.mSkillEmitPosData[1] = SkillEmitPositionsDataManager.GetSkillEmitPositionsData(this.cutSceneData.cutscene_id_after_intercept, 1)[0];
                this.finishPattern.mSkillEmitData[2] = null;
                this.finishPattern.mSkillEmitPosData[2] = null;
                // Selections for the chosen pattern; only the first two entries are checked for an
                // offence role for the interceptor.
                this.playerSelections = FinishPatternPlayerSelectionManager.GetFinishPatternPlayerSelection(this.nextPatternId, 1, 0);
                if (this.playerSelections.Length > 0)
                {
                    if (this.finishPattern.IsOffencePlayerSelection(this.playerSelections[0]))
                    {
                        // Casts the selection's player_role straight to PlayerRole, so values from
                        // 0 to 16 map to named roles.
                        this.finishPattern.SetPlayerRole((FinishPattern.PlayerRole)this.playerSelections[0].player_role, this.finishPattern.interceptor);
                        this.finishPattern.UpdateSelectionResultLog(this.finishPattern.interceptor, this.playerSelections[0]);
                    }
                    else if ((this.playerSelections.Length > 1) && this.finishPattern.IsOffencePlayerSelection(this.playerSelections[1]))
                    {
                        this.finishPattern.SetPlayerRole((FinishPattern.PlayerRole)this.playerSelections[1].player_role, this.finishPattern.interceptor);
                        this.finishPattern.UpdateSelectionResultLog(this.finishPattern.interceptor, this.playerSelections[1]);
                    }
                }
                // Pattern ids 0 to 40 each start their own coroutine and set state to id + 1. Any
                // other id starts nothing and falls through to the final branch below.
                switch (this.nextPatternId)
                {
                    case 0:
                        // Yields the running Unity Coroutine, so the caller waits for the pattern
                        // to finish before calling MoveNext again.
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoC_Counter());
                        this.state = 1;
                        return true;

                    case 1:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoC_Through());
                        this.state = 2;
                        return true;

                    case 2:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoC_Dribble());
                        this.state = 3;
                        return true;

                    case 3:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoC_Middle());
                        this.state = 4;
                        return true;

                    case 4:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoC_PostPlay());
                        this.state = 5;
                        return true;

                    case 5:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_Cross());
                        this.state = 6;
                        return true;

                    case 6:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_Cross());
                        this.state = 7;
                        return true;

                    case 7:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_Cross_backpass());
                        this.state = 8;
                        return true;

                    case 8:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_Cross_backpass());
                        this.state = 9;
                        return true;

                    case 9:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_EarlyCross());
                        this.state = 10;
                        return true;

                    case 10:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_EarlyCross());
                        this.state = 11;
                        return true;

                    case 11:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoL_ShortPass());
                        this.state = 12;
                        return true;

                    case 12:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoR_ShortPass());
                        this.state = 13;
                        return true;

                    case 13:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoL_OneTwo());
                        this.state = 14;
                        return true;

                    case 14:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoR_OneTwo());
                        this.state = 15;
                        return true;

                    case 15:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoL_PostPlay());
                        this.state = 0x10;
                        return true;

                    case 0x10:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoR_PostPlay());
                        this.state = 0x11;
                        return true;

                    case 0x11:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_CutInDribble());
                        this.state = 0x12;
                        return true;

                    case 0x12:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_CutInDribble());
                        this.state = 0x13;
                        return true;

                    case 0x13:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_CutInShot());
                        this.state = 20;
                        return true;

                    case 20:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_CutInShot());
                        this.state = 0x15;
                        return true;

                    case 0x15:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoL_SideBackAttack());
                        this.state = 0x16;
                        return true;

                    case 0x16:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoR_SideBackAttack());
                        this.state = 0x17;
                        return true;

                    case 0x17:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.L_CornerKick());
                        this.state = 0x18;
                        return true;

                    case 0x18:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.R_CornerKick());
                        this.state = 0x19;
                        return true;

                    case 0x19:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.L_ShortCorner());
                        this.state = 0x1a;
                        return true;

                    case 0x1a:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.R_ShortCorner());
                        this.state = 0x1b;
                        return true;

                    case 0x1b:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoR_FarSideVolley());
                        this.state = 0x1c;
                        return true;

                    case 0x1c:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoL_FarSideVolley());
                        this.state = 0x1d;
                        return true;

                    case 0x1d:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_GrounderCross());
                        this.state = 30;
                        return true;

                    case 30:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_GrounderCross());
                        this.state = 0x1f;
                        return true;

                    case 0x1f:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_Volley());
                        this.state = 0x20;
                        return true;

                    case 0x20:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_Volley());
                        this.state = 0x21;
                        return true;

                    case 0x21:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoL_OneTwoThree());
                        this.state = 0x22;
                        return true;

                    case 0x22:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoR_OneTwoThree());
                        this.state = 0x23;
                        return true;

                    case 0x23:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoL_TwoTopCounter());
                        this.state = 0x24;
                        return true;

                    case 0x24:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.CtoR_TwoTopCounter());
                        this.state = 0x25;
                        return true;

                    case 0x25:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_TikiTaka());
                        this.state = 0x26;
                        return true;

                    case 0x26:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_TikiTaka());
                        this.state = 0x27;
                        return true;

                    case 0x27:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.LtoC_Decoy());
                        this.state = 40;
                        return true;

                    case 40:
                        this.current = this.finishPattern.StartCoroutine(this.finishPattern.RtoC_Decoy());
                        this.state = 0x29;
                        return true;
                }
            }
            // Reached after a pattern coroutine finishes, or straight away for an id with no case.
            // It yields true once more and sets state 42, so the next call returns false.
            this.current = true;
            this.state = 0x2a;
            return true;
        }

        /// <summary>
        /// Rewinding is not supported; a fresh iterator is needed to run the sequence again.
        /// </summary>
        [DebuggerHidden]
        public void Reset()
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// INVALID is -1 and there is no 0 value. AS_MAX shares the value 14 with AS_14, so a loop up
    /// to AS_MAX inclusive covers steps 1 to 14.
    /// </summary>
    public enum AttackStep
    {
        INVALID = -1,
        AS_01 = 1,
        AS_02 = 2,
        AS_03 = 3,
        AS_04 = 4,
        AS_05 = 5,
        AS_06 = 6,
        AS_07 = 7,
        AS_08 = 8,
        AS_09 = 9,
        AS_10 = 10,
        AS_11 = 11,
        AS_12 = 12,
        AS_13 = 13,
        AS_14 = 14,
        AS_MAX = 14
    }

    /// <summary>
    /// Values run from 0 to 16 with Max = 17, the number of roles, so Max can size a per-role
    /// array. MoveNext casts selection data straight to this enum.
    /// </summary>
    public enum PlayerRole
    {
        Dummy = 0,
        Keeper = 1,
        Initiator = 2,
        InitiatorOpponent = 3,
        LastPasser = 4,
        LastPasserOpponent = 5,
        Shooter = 6,
        ShooterOpponent = 7,
        SecondFreeKicker = 8,
        OtherAttackerA = 9,
        OtherOpponentA = 10,
        OtherAttackerB = 11,
        OtherOpponentB = 12,
        OtherAttackerC = 13,
        OtherOpponentC = 14,
        OtherAttackerD = 15,
        OtherOpponentD = 0x10,
        Max = 0x11
    }

    /// <summary>
    /// Explicit values from 0 to 7 give the outcomes of a chance, from a failed initiation to a
    /// goal, foul or offside.
    /// </summary>
    public enum Result
    {
        InitiateFailed = 0,
        AssistFailed = 1,
        KeeperCaughtLastPass = 2,
        ShotFailed = 3,
        ShotSaved = 4,
        Goaled = 5,
        Fouled = 6,
        Offside = 7
    }

    /// <summary>
    /// Explicit values from 0 to 11; KickOrHead (7) is a separate value, not a flag combining Kick
    /// and Head.
    /// </summary>
    public enum ShotType
    {
        Kick = 0,
        Head = 1,
        DiveToCross = 2,
        DivingHead = 3,
        DirectShot = 4,
        ControlShot = 5,
        Counter = 6,
        KickOrHead = 7,
        FreeKick = 8,
        PK = 9,
        OneOnOne = 10,
        ShortRangeFK = 11
    }

    /// <summary>
    /// Values are implicit and contiguous, so EmitStep_Offense11 is 15, not 11, and Max is 22.
    /// Inserting a member shifts every later value.
    /// </summary>
    public enum SkillEmitStep
    {
        None,
        EmitStep_Offense1,
        EmitStep_Deffense1,
        EmitStep_Offense2,
        EmitStep_Deffense2,
        EmitStep_Offense3,
        EmitStep_Deffense3,
        EmitStep_Offense4,
        EmitStep_Deffense4,
        EmitStep_Offense5,
        EmitStep_Deffense5,
        EmitStep_Offense6,
        EmitStep_Deffense6,
        EmitStep_Offense7,
        EmitStep_Deffense7,
        EmitStep_Offense11,
        EmitStep_Deffense11,
        EmitStep_Offense12,
        EmitStep_Deffense12,
        EmitStep_Offense13,
        EmitStep_Deffense13,
        Unbreakable,
        Max
    }

    /// <summary>
    /// Serializable, so its public fields can be saved by Unity's serializer. As a struct it is
    /// copied on assignment, so a copy must be written back to keep changes.
    /// </summary>
    [Serializable]
    public struct SuccessRateLog
    {
        public int m_AttackPower;
        public int m_AttackSkillIntensity;
        public int m_DefensePower;
        public bool is_EmitDefenseSkill;
    }

    /// <summary>
    /// Implicit values from 0 to 2, in the same order as the first three fields of SuccessRateLog.
    /// </summary>
    public enum SuccessRateType
    {
        ATTACK_PARAM,
        ATTACK_SKILL,
        DEFENSE_PARAM
    }
}
