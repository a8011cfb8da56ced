/* -----------------------------------------------------------
 * フィニッシュスキルパターン実行クラス
 * フィニッシュスキルの演出実行
 * -----------------------------------------------------------
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


// フィニッシュスキルパターン実行クラス
public partial class FinishPattern : MonoBehaviour
{
    /// <summary>
    /// Holds the player for the OtherOpponentD role; setupPlayerRolesAccessor wires
    /// SetOtherOpponentD and GetOtherOpponentD to it, so writes through
    /// SetPlayerRole(PlayerRole.OtherOpponentD, ...) land here.
    /// </summary>
    public GameObject mOtherOpponentD;

    /// <summary>
    /// Maps each role to the delegates that read and write its player slot.
    /// setupPlayerRolesAccessor must run first: until then the field is null and every role lookup
    /// below throws on ContainsKey.
    /// </summary>
    private Dictionary<PlayerRole, PlayerRoleDesc> m_playerRolesAccessor;

    /// <summary>
    /// Setter bound as the SetPlayer delegate for OtherOpponentD.
    /// </summary>
    private void SetOtherOpponentD(GameObject rolePlayer) { mOtherOpponentD = rolePlayer; }

    /// <summary>
    /// Getter bound as the GetPlayer delegate for OtherOpponentD.
    /// </summary>
    private GameObject GetOtherOpponentD() { return mOtherOpponentD; }

    /// <summary>
    /// Describes one role for the dispatch table. The InFoul pair reads and writes the role's
    /// separate foul-scene slot and stays null for roles that have none. IsOffense marks roles on
    /// the attacking side.
    /// </summary>
    private class PlayerRoleDesc
    {
        public Action<GameObject> SetPlayer;
        public Func<GameObject> GetPlayer;

        public Action<GameObject> SetPlayerInFoul;
        public Func<GameObject> GetPlayerInFoul;

        public bool IsOffense;
    }

    /// <summary>
    /// Builds a new table on each call, replacing the previous one, so the Add calls cannot collide
    /// with old keys. Dummy, Keeper, SecondFreeKicker and the B to D attacker and opponent roles
    /// get no foul-scene delegates.
    /// </summary>
    private void setupPlayerRolesAccessor()
    {
        m_playerRolesAccessor = new Dictionary<PlayerRole, PlayerRoleDesc>();
        // Dummy and Keeper are both flagged as defending and have no foul-scene slot.
        m_playerRolesAccessor.Add(PlayerRole.Dummy, new PlayerRoleDesc
        {
            SetPlayer = SetDummy,
            GetPlayer = GetDummy,
            SetPlayerInFoul = null,
            GetPlayerInFoul = null,
            IsOffense = false
        });
        m_playerRolesAccessor.Add(PlayerRole.Keeper, new PlayerRoleDesc
        {
            SetPlayer = SetKeeper,
            GetPlayer = GetKeeper,
            SetPlayerInFoul = null,
            GetPlayerInFoul = null,
            IsOffense = false
        });
        // Initiator, LastPasser and Shooter are attacking roles and each has its own opponent
        // role, which is flagged as defending.
        m_playerRolesAccessor.Add(PlayerRole.Initiator, new PlayerRoleDesc
        {
            SetPlayer = SetInitiator,
            GetPlayer = GetInitiator,
            SetPlayerInFoul = SetInitiatorInFoul,
            GetPlayerInFoul = GetInitiatorInFoul,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.InitiatorOpponent, new PlayerRoleDesc
        {
            SetPlayer = SetInitiatorOpponent,
            GetPlayer = GetInitiatorOpponent,
            SetPlayerInFoul = SetInitiatorOpponentInFoul,
            GetPlayerInFoul = GetInitiatorOpponentInFoul,
            IsOffense = false
        });
        m_playerRolesAccessor.Add(PlayerRole.LastPasser, new PlayerRoleDesc
        {
            SetPlayer = SetLastPasser,
            GetPlayer = GetLastPasser,
            SetPlayerInFoul = SetLastPasserInFoul,
            GetPlayerInFoul = GetLastPasserInFoul,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.LastPasserOpponent, new PlayerRoleDesc
        {
            SetPlayer = SetLastPasserOpponent,
            GetPlayer = GetLastPasserOpponent,
            SetPlayerInFoul = SetLastPasserOpponentInFoul,
            GetPlayerInFoul = GetLastPasserOpponentInFoul,
            IsOffense = false
        });
        m_playerRolesAccessor.Add(PlayerRole.Shooter, new PlayerRoleDesc
        {
            SetPlayer = SetShooter,
            GetPlayer = GetShooter,
            SetPlayerInFoul = SetShooterInFoul,
            GetPlayerInFoul = GetShooterInFoul,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.ShooterOpponent, new PlayerRoleDesc
        {
            SetPlayer = SetShooterOpponent,
            GetPlayer = GetShooterOpponent,
            SetPlayerInFoul = SetShooterOpponentInFoul,
            GetPlayerInFoul = GetShooterOpponentInFoul,
            IsOffense = false
        });
        // SecondFreeKicker is an attacking role with no foul-scene slot.
        m_playerRolesAccessor.Add(PlayerRole.SecondFreeKicker, new PlayerRoleDesc
        {
            SetPlayer = SetSecondFreeKicker,
            GetPlayer = GetSecondFreeKicker,
            SetPlayerInFoul = null,
            GetPlayerInFoul = null,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.OtherAttackerA, new PlayerRoleDesc
        {
            SetPlayer = SetOtherAttackerA,
            GetPlayer = GetOtherAttackerA,
            SetPlayerInFoul = SetOtherAttackerAInFoul,
            GetPlayerInFoul = GetOtherAttackerAInFoul,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.OtherOpponentA, new PlayerRoleDesc
        {
            SetPlayer = SetOtherOpponentA,
            GetPlayer = GetOtherOpponentA,
            SetPlayerInFoul = SetOtherOpponentAInFoul,
            GetPlayerInFoul = GetOtherOpponentAInFoul,
            IsOffense = false
        });
        // Leaving the InFoul members out of the initializer gives them null, the same as the
        // explicit nulls above, so the foul accessors skip these roles.
        m_playerRolesAccessor.Add(PlayerRole.OtherAttackerB, new PlayerRoleDesc
        {
            SetPlayer = SetOtherAttackerB,
            GetPlayer = GetOtherAttackerB,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.OtherOpponentB, new PlayerRoleDesc
        {
            SetPlayer = SetOtherOpponentB,
            GetPlayer = GetOtherOpponentB,
            IsOffense = false
        });
        m_playerRolesAccessor.Add(PlayerRole.OtherAttackerC, new PlayerRoleDesc
        {
            SetPlayer = SetOtherAttackerC,
            GetPlayer = GetOtherAttackerC,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.OtherOpponentC, new PlayerRoleDesc
        {
            SetPlayer = SetOtherOpponentC,
            GetPlayer = GetOtherOpponentC,
            IsOffense = false
        });
        m_playerRolesAccessor.Add(PlayerRole.OtherAttackerD, new PlayerRoleDesc
        {
            SetPlayer = SetOtherAttackerD,
            GetPlayer = GetOtherAttackerD,
            IsOffense = true
        });
        m_playerRolesAccessor.Add(PlayerRole.OtherOpponentD, new PlayerRoleDesc
        {
            SetPlayer = SetOtherOpponentD,
            GetPlayer = GetOtherOpponentD,
            IsOffense = false
        });
    }

    /// <summary>
    /// Writes a player into a role slot. A role missing from the table is ignored without error,
    /// and null may be passed to clear the slot.
    /// </summary>
    private void SetPlayerRole(PlayerRole role, GameObject rolePlayer)
    {
        if (m_playerRolesAccessor.ContainsKey(role))
        {
            // ディスパッチャに投げている
            m_playerRolesAccessor[role].SetPlayer(rolePlayer);
        }
    }

    /// <summary>
    /// Unlike SetPlayerRole, this also skips registered roles whose foul-scene setter is null, so
    /// it is a no-op for Dummy, Keeper and the B to D roles.
    /// </summary>
    private void SetPlayerRoleInFoul(PlayerRole role, GameObject rolePlayer)
    {
        if (m_playerRolesAccessor.ContainsKey(role) && m_playerRolesAccessor[role].SetPlayerInFoul != null)
        {
            // ディスパッチャに投げている
            m_playerRolesAccessor[role].SetPlayerInFoul(rolePlayer);
        }
    }

    /// <summary>
    /// Returns null both for an unregistered role and for an empty slot, so a null result cannot
    /// tell the two apart.
    /// </summary>
    public GameObject GetPlayerRole(PlayerRole role)
    {
        if (m_playerRolesAccessor.ContainsKey(role))
        {
            // ディスパッチャに投げている
            return m_playerRolesAccessor[role].GetPlayer();
        }

        return null;
    }

    /// <summary>
    /// Returns null for unregistered roles and for roles without a foul-scene getter, as well as
    /// for an empty foul-scene slot.
    /// </summary>
    private GameObject GetPlayerRoleInFoul(PlayerRole role)
    {
        if (m_playerRolesAccessor.ContainsKey(role) && m_playerRolesAccessor[role].GetPlayerInFoul != null)
        {
            // ディスパッチャに投げている
            return m_playerRolesAccessor[role].GetPlayerInFoul();
        }

        return null;
    }

    /// <summary>
    /// 引数のGameObjectが選抜に含まれているかどうかを調べるメソッド
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private bool IsSelected(GameObject player)
    {
        // Stays false unless some role matches. The loop does not stop early, so every role from
        // Dummy through OtherOpponentD is read each call.
        bool _isSelected = false;

        // 棒倒しのようになっている
        for (PlayerRole role = PlayerRole.Dummy; role <= PlayerRole.OtherOpponentD; role++)
        {
            // GameObject equality uses Unity's overloaded ==, so a destroyed object compares equal
            // to null. Passing null returns true whenever any role in the range is empty or
            // unregistered.
            if (GetPlayerRole(role) == player)
            {
                _isSelected = true;
            }
        }
        return _isSelected;
    }


    /// <summary>
    /// エレメント11の処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ElementEleven()
    {
        // スイッチオフ
        // 中間速度なので どちらでもOK
        CountUpSetplay();

        // リスト、プレイヤー初期化
        previousShooter = shooter;
        // Clears the Shooter slot before the keeper contest, after keeping the old value in
        // previousShooter.
        SetPlayerRole(PlayerRole.Shooter, null);

        // ここから
        bool _bShotGoal = VsKeeper(103, 11, ShotType.Kick, SkillEmitStep.EmitStep_Offense11, SkillEmitStep.EmitStep_Deffense11);
        // Captures whatever shooter holds once VsKeeper returns, before the slot is cleared again.
        // The PK result and goal below use this copy.
        shooter_PK = shooter;               // シュートのプレイヤーをPKに渡す

        // リスト??プレイヤー初期化
        SetPlayerRole(PlayerRole.Shooter, null);

        // PKシーケンス

        mChanceResultLog.mShooterPK = shooter_PK;
        // The regular shooter and keeper log fields are set to null and only the PK fields are
        // filled, so the log records this chance as a penalty kick.
        mChanceResultLog.mShooter = null;
        mChanceResultLog.mGKPK = TheGoalKeeper;
        mChanceResultLog.mGK = null;
        // 判定
        if (_bShotGoal == true)
        {
            // Credits the goal to the captured PK shooter. The outcome goes to result_PK rather
            // than LevelOfSuccess.
            Goal(shooter_PK);
            result_PK = Result.Goaled;
        }
        else
        {
            result_PK = Result.ShotSaved;
        }

        // The single yield makes the coroutine finish in one step after the contest is resolved.
        yield return true;
    }

    /// <summary>
    /// クロスエレメント(按分不明）の処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ElementCross()
    {
        // スイッチオフ
        // 中間速度なので どちらでもOK
        CountUpSetplay();

        // どれでも中間のスピードを利用する点
        reverseFlag = false;
        // フリーキック対象プレイヤーをデフォルト値に戻す
        SetPlayerObjectsForFoulScene();

        // ここから
        bool _bShotGoal = VsKeeper(101, 11, ShotType.Kick, SkillEmitStep.EmitStep_Offense11, SkillEmitStep.EmitStep_Deffense11);

        // 判定
        if (_bShotGoal == true)
        {
            // Cross element: a goal is credited to shooter.
            Goal(shooter);
            LevelOfSuccess = Result.Goaled;
        }
        else
        {
            // On a save, BreakTheKeeper is called with the same shooter.
            LevelOfSuccess = Result.ShotSaved;
            BreakTheKeeper(shooter);
        }

        yield return true;
    }

    /// <summary>
    /// FreeKickのエレメント(按分不明）の処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ElementFreeKick()
    {
        // スイッチオフ
        // 中間速度なので どちらでもOK
        CountUpSetplay();

        // どれでも中間のスピードを利用する点
        reverseFlag = false;
        // フリーキック対象プレイヤーをデフォルト値に戻す
        SetPlayerObjectsForFoulScene();

        // Copies the defenders saved for the foul scene into the main LastPasserOpponent and
        // ShooterOpponent slots, after SetPlayerObjectsForFoulScene has reset the kickers.
        SetPlayerRole(PlayerRole.LastPasserOpponent, lastPasserOpponentInFoulScene);
        SetPlayerRole(PlayerRole.ShooterOpponent, shooterOpponentInFoulScene);

        //--------------------------------------
        // フリーキックシーケンス
        //--------------------------------------
        int selectRandom = 0;

        // どの選手にフリーキズを打たせるか
        selectRandom = UnityEngine.Random.Range(0, 100);

        // Declared before the branch so both kicker paths feed one shared logging and result
        // block.
        bool _bShotGoal = false;
        int selectedElement = 0;
        GameObject selectedPlayer = null;


        // 比率を超えたらセカンドFKを蹴らせる
        if (selectRandom > (int)(100 * MatchConstantDataManager.Get("SHORTRANGE_FK_SELECT_RATIO").floatValue))
        {
            // Random.Range(0, 100) with ints gives 0 to 99. With a ratio of 0.3 the cutoff is 30,
            // so rolls 31 to 99 (69 in 100) take this second-kicker path, and rolls 0 to 30 (31 in
            // 100) take the short-range path.
            secondKickersShot = true;
            whichTypeOfShot = ShotType.FreeKick;
            // The second-kicker shot is contested as element 12, but the log names
            // secondFreeKicker as the shooter.
            _bShotGoal = VsKeeper(102, 12, ShotType.Kick, SkillEmitStep.EmitStep_Offense12, SkillEmitStep.EmitStep_Deffense12);
            // Passes 11, the element not kicked in this branch.
            SetNoneSelectPlayer(11);            // element12("FreeKick")の時のみ、今回使用しない使い手のフラグを退避
            mChanceResultLog.mShooter = secondFreeKicker;
            mChanceResultLog.mOffencePlayer.Add(shooter);
            // The selection below is recorded for element 11 and shooter, which is the pairing
            // that did not take the shot in this branch.
            selectedElement = 11;
            selectedPlayer = shooter;
        }
        // それ以外はシュートを蹴らせる
        else
        {
            // The short-range shot is contested as element 11, while element 12 and
            // secondFreeKicker are the pairing recorded below.
            whichTypeOfShot = ShotType.ShortRangeFK;
            _bShotGoal = VsKeeper(102, 11, ShotType.Kick, SkillEmitStep.EmitStep_Offense11, SkillEmitStep.EmitStep_Deffense11);
            SetNoneSelectPlayer(12);            // element11の時のみ、今回使用しない使い手のフラグを退避
            mChanceResultLog.mShooter = shooter;
            mChanceResultLog.mOffencePlayer.Add(secondFreeKicker);
            selectedElement = 12;
            selectedPlayer = secondFreeKicker;
        }

        // fpRight is filled by SetPlayerSelection but never stored; only fpLeft is kept.
        FinishPatternPlayerSelection[] fpl = null;
        FinishPatternPlayerSelection fpLeft = null;
        FinishPatternPlayerSelection fpRight = null;

        // Looks up the selection table for the current pattern and the element chosen above, with
        // 0 as the last argument.
        fpl = FinishPatternPlayerSelectionManager.GetFinishPatternPlayerSelection(FinishPatternID, selectedElement, 0);
        // selectedPlayer must be non-null and carry a Player component, otherwise this line
        // throws.
        SetPlayerSelection(selectedPlayer.GetComponent<Player>(), fpl, ref fpLeft, ref fpRight);
        // Replaces that element's entry with a one-item array. mPlayerSelections must be able to
        // hold index 11 or 12.
        mPlayerSelections[selectedElement] = new FinishPatternPlayerSelection[1] { fpLeft };

        // 判定
        if (_bShotGoal == true)
        {
            // Credits the goal to whichever kicker was logged as mShooter in the chosen branch.
            Goal(mChanceResultLog.mShooter);
            LevelOfSuccess = Result.Goaled;
        }
        else
        {
            LevelOfSuccess = Result.ShotSaved;
            // Picks the player passed to BreakTheKeeper from the secondKickersShot flag.
            GameObject subOpponentPlayer = secondKickersShot ? secondFreeKicker : shooter;
            BreakTheKeeper(subOpponentPlayer);
        }

        yield return true;
    }

    /// <summary>
    /// ダブルパス３人抜きエレメントの処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ElementDeffenseBreaker()
    {
        // ここから
        bool _bShotGoal = VsKeeper(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1);
        // Defense-breaker element: one keeper contest at step 1 of the current FinishPatternID
        // settles the result.
        if (_bShotGoal == true)
        {
            Goal(shooter);
            LevelOfSuccess = Result.Goaled;
        }
        else
        {
            // A save also triggers BreakTheKeeper, as in the cross and free-kick elements.
            LevelOfSuccess = Result.ShotSaved;
            // ここから
            BreakTheKeeper(shooter);
        }

        yield return true;
    }

    /// <summary>
    /// ゴールへの打ち込みエレメントの処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ElementBreaker()
    {
        // ここから
        // 判定
        bool isSuccess = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
        // The step-1 return value is not used here; the branch depends only on isIntercepted as
        // read right after the call.
        if (isIntercepted == true)
        {
            // The intercept path sets no LevelOfSuccess in this method and skips the closing yield
            // return true.
            yield return StartCoroutine(Intercepted());
        }
        else
        {
            // The step-2 result is overwritten before it is read; only degreesOfSuccess[2] is read
            // afterwards.
            isSuccess = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);

            // The side-foul check runs only when skill slots 3 and 4 are both empty and step 2's
            // degree is at or below the threshold. With a threshold of 20, a degree of 15 checks
            // for a foul, and a degree of 25 skips it.
            if (mSkillEmitData[3] == null && mSkillEmitData[4] == null && 
                MatchConstantDataManager.Get("SIDE_FOUL_THRESHOLD").intValue >= degreesOfSuccess[2])
            {
                // The foul check uses pattern 201, step 1.
                isSuccess = isFouled(201, 1, ShotType.Kick);

                if (isSuccess == true)
                {
                    // Switches the pattern to 101 before the free kick runs, so later reads of
                    // FinishPatternID see 101. yield break then ends this element and skips the
                    // remaining steps.
                    FinishPatternID = 101;
                    yield return StartCoroutine(L_FreeKick());
                    yield break;
                }
            }

            // The step-3 result is overwritten at once; only step 4, the one passed true, decides
            // whether the keeper contest happens.
            isSuccess = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, false);
            isSuccess = VsFieldPlayer(FinishPatternID, 4, ShotType.KickOrHead, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4, true);

            if (isSuccess == false)
            {
                // A failed step 4 ends the chance without reaching the keeper.
                LevelOfSuccess = Result.ShotFailed;
            }
            else
            {
                // The keeper contest uses whichTypeOfShot instead of a fixed Kick, so the shot
                // type in effect at this point applies.
                isSuccess = VsKeeper(FinishPatternID, 5, whichTypeOfShot, SkillEmitStep.EmitStep_Offense5, SkillEmitStep.EmitStep_Deffense5);

                // 判定
                if (isSuccess == true)
                {
                    Goal(shooter);
                    LevelOfSuccess = Result.Goaled;
                }
                else
                {
                    LevelOfSuccess = Result.ShotSaved;
                }
            }

            // コーナーからボレーを打つプレイヤーが10人抜くなら素直にシュート
            if (whichTypeOfShot == ShotType.Kick)
            {
                // Runs after the keeper contest, so the change to DirectShot does not affect step
                // 5. It applies on both the failed and the finished path, but not after an
                // intercept or a foul.
                whichTypeOfShot = ShotType.DirectShot;
            }
            yield return true;
        }
    }

    /// <summary>
    /// ダイヤモンドパス
    /// </summary>
    /// <returns></returns>
    IEnumerator ElementDaiyaPass()
    {
        // Set to true before the cross, whereas the cross and free-kick elements reset it to
        // false.
        reverseFlag = true;

        // Waits for the whole LtoC_Cross coroutine, which produces the outcome.
        yield return StartCoroutine(LtoC_Cross());

        // Yields once more after the cross has finished.
        yield return true;
    }

    /// <summary>
    /// ゴールへの打ち込みエレメントの処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ElementBreakerCurve()
    {
        // ここから
        // 判定
        bool isSuccess = VsFieldPlayer(FinishPatternID, 1, ShotType.Kick, SkillEmitStep.EmitStep_Offense1, SkillEmitStep.EmitStep_Deffense1, false);
        // As in ElementBreaker, the branch reads isIntercepted and ignores the step-1 return
        // value.
        if (isIntercepted == true)
        {
            // The intercept path sets no result here and skips the final yield.
            yield return StartCoroutine(Intercepted());
        }
        else
        {
            // The step-2 result is overwritten; only step 3, passed true, gates the keeper
            // contest.
            isSuccess = VsFieldPlayer(FinishPatternID, 2, ShotType.Kick, SkillEmitStep.EmitStep_Offense2, SkillEmitStep.EmitStep_Deffense2, false);
            isSuccess = VsFieldPlayer(FinishPatternID, 3, ShotType.Kick, SkillEmitStep.EmitStep_Offense3, SkillEmitStep.EmitStep_Deffense3, true);

            if (isSuccess == false)
            {
                // A failed step 3 ends the chance before the keeper.
                LevelOfSuccess = Result.ShotFailed;
            }
            else
            {
                // This variant has no side-foul check and reaches the keeper at step 4 with a
                // fixed Kick.
                isSuccess = VsKeeper(FinishPatternID, 4, ShotType.Kick, SkillEmitStep.EmitStep_Offense4, SkillEmitStep.EmitStep_Deffense4);

                // 判定
                if (isSuccess == true)
                {
                    // A goal is credited to shooter.
                    Goal(shooter);
                    LevelOfSuccess = Result.Goaled;
                }
                else
                {
                    // Unlike the cross and free-kick elements, a save here does not call
                    // BreakTheKeeper.
                    LevelOfSuccess = Result.ShotSaved;
                }
            }
            // Yields once after the result is set, then the coroutine ends.
            yield return true;
        }
    }
}
