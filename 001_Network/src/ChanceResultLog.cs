/*
 * Collects the players involved in one scoring chance and turns their roles and the chance result
 * into per-player counters. Callers fill the role fields and lists, may call AddGroup1Players to
 * merge a whole team into the group lists, and then call LogUpdate. LogUpdate builds the
 * group-only lists, counts the foul roles, settles the effective result and then counts the
 * outcome roles. Each call to LogUpdate adds to the counters again. Every increment goes through
 * countUp, which keeps the tally in a PlayerEvaluationLog component on the player's GameObject and
 * adds that component on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ChanceResultLog
{
    /// <summary>
    /// The outcome that selects which counters LogUpdate adds. When m_IsFouledIndirect is set, it
    /// is overwritten with m_IndirectResult.
    /// </summary>
    public FinishPattern.Result mResult;
    /// <summary>
    /// Read only when the effective result is Fouled. Goaled counts the PK goal counters, and any
    /// other value counts the PK saved counters.
    /// </summary>
    public FinishPattern.Result mPKResult;
    public FinishPattern.Result m_IndirectResult;

    //個人の結果を保持
    public GameObject mShooter;
    public GameObject mShooterPK;
    public GameObject mLastPasser;
    public GameObject mGK;
    public GameObject mGKPK;

    public GameObject mShooterOpponent;
    public GameObject mFKFoul;
    public GameObject mPKFoul;
    public GameObject mShooterBeforeFoul;
    public GameObject mLastPassBeforeFoul;

    public GameObject mUseSkillIntercept;
    /// <summary>
    /// When true, LogUpdate overwrites mResult with m_IndirectResult before it chooses the outcome
    /// counters, so mResult stays changed after the call.
    /// </summary>
    public bool m_IsFouledIndirect;

    //group1は自分または敵のパスをしたプレイヤーをそれぞれ格納、それ以外のプレイヤーも含んでいる場合があり、その場合は後にOutOfで補完
    public List<GameObject> mOffencePlayer = new List<GameObject>();
    public List<GameObject> mGroupOffencePlayer = new List<GameObject>();
    /// <summary>
    /// Private, and rebuilt by LogUpdate only when mGroupOffencePlayer is non-empty. Otherwise it
    /// keeps its earlier contents, which start empty.
    /// </summary>
    private List<GameObject> mOutOfOffence = new List<GameObject>();

    public List<GameObject> mDefencePlayer = new List<GameObject>();
    public List<GameObject> mGroupDefencePlayer = new List<GameObject>();
    public List<GameObject> mOutOfDefence = new List<GameObject>();

    //ファウルの影響を受けたプレイヤーを格納
    public List<GameObject> mOffencePlayerInFoul = new List<GameObject>();
    public List<GameObject> mDefencePlayerInFoul = new List<GameObject>();
    public List<GameObject> mOutOfOffenceInFoul = new List<GameObject>();
    public List<GameObject> mOutOfDefenceInFoul = new List<GameObject>();

    public List<GameObject> mGroupOffencePlayerInFoul = new List<GameObject>();
    public List<GameObject> mGroupDefencePlayerInFoul = new List<GameObject>();

    public List<GameObject> mUseSkill = new List<GameObject>();

    /// <summary>
    /// Read by AddGroup1Players. When set, every field player of the attacking team is merged into
    /// mGroupOffencePlayer, and m_IsAddAllDefender does the same for the defending team. This must
    /// happen before LogUpdate for those players to reach the out-of lists.
    /// </summary>
    public bool m_IsAddAllAttacker;
    public bool m_IsAddAllDefender;

    public ChanceResultLog()
    {

    }

    /// <summary>
    /// リストを作成し、PlayerEvaluationLogを加算する。メソッド
    /// </summary>
    public void LogUpdate()
    {
        //GroupにしかいないプレイヤーをListにする
        if (mGroupOffencePlayer.Count > 0)
        {
            // Keeps group members who hold none of the named offence roles and are not already in
            // mOffencePlayer. For example, group [A, B, B, C] with shooter A and mOffencePlayer
            // [C] yields [B], so B is counted once as out of offence.
            mOutOfOffence = mGroupOffencePlayer.Distinct().Where(obj => obj != mShooter && obj != mShooterPK && obj != mLastPasser && !mOffencePlayer.Contains(obj)).ToList();
        }

        if (mGroupDefencePlayer.Count > 0)
        {
            mOutOfDefence = mGroupDefencePlayer.Distinct().Where(obj => obj != mShooterOpponent && obj != mGK && obj != mGKPK && !mDefencePlayer.Contains(obj)).ToList();
        }

        if (mGroupOffencePlayerInFoul.Count > 0)
        {
            // Unlike the non-foul lists, the foul-side out-of lists are counted right here, before
            // the effective result is known.
            mOutOfOffenceInFoul = mGroupOffencePlayerInFoul.Distinct().Where(obj => obj != mShooterBeforeFoul && obj != mLastPassBeforeFoul && !mOffencePlayerInFoul.Contains(obj)).ToList();
            countUpList(mOutOfOffenceInFoul, PlayerEvaluationLog.Log.FOULED_OUT_OF_OFFENCE);
        }

        if (mGroupDefencePlayerInFoul.Count > 0)
        {
            mOutOfDefenceInFoul = mGroupDefencePlayerInFoul.Distinct().Where(obj => obj != mFKFoul && obj != mPKFoul && !mDefencePlayerInFoul.Contains(obj)).ToList();
            countUpList(mOutOfDefenceInFoul, PlayerEvaluationLog.Log.FOULED_OUT_OF_DEFENCE);
        }

        // The foul-role counters are added whatever mResult turns out to be, so they are counted
        // next to any outcome counters below.
        if (mShooterBeforeFoul != null)
        {
            countUp(mShooterBeforeFoul, PlayerEvaluationLog.Log.FOULED_SHOOTER);
        }

        if (mLastPassBeforeFoul != null)
        {
            countUp(mLastPassBeforeFoul, PlayerEvaluationLog.Log.FOULED_LAST_PASS);
        }

        if (mFKFoul != null)
        {
            countUp(mFKFoul, PlayerEvaluationLog.Log.FOULED_FK);
        }

        if (mPKFoul != null)
        {
            countUp(mPKFoul, PlayerEvaluationLog.Log.FOULED_PK);
        }

        //もしファウルあったら置き換える
        if (m_IsFouledIndirect)
        {
            mResult = m_IndirectResult;
        }

        //結果に合わせて成功、失敗を加算
        switch (mResult)
        {
            // Goaled and ShotSaved count the normal GK, while ShotFailed counts no keeper. A
            // result not listed falls to default and adds no outcome counter.
            case FinishPattern.Result.Goaled:
                countUp(mShooter, PlayerEvaluationLog.Log.GOAL_SHOOTER);
                countUp(mLastPasser, PlayerEvaluationLog.Log.GOAL_LAST_PASS);
                // mOffencePlayer and mDefencePlayer are not de-duplicated, so a player listed
                // twice there is counted twice.
                countUpList(mOffencePlayer, PlayerEvaluationLog.Log.GOAL_OFFENCE_PLAYER);
                countUpList(mOutOfOffence, PlayerEvaluationLog.Log.GOAL_OUT_OF_OFFENCE);
                countUp(mGK, PlayerEvaluationLog.Log.GOAL_GK);

                countUp(mShooterOpponent, PlayerEvaluationLog.Log.GOAL_SHOOTER_OPPONENT);
                countUpList(mDefencePlayer, PlayerEvaluationLog.Log.GOAL_DEFENCE_PLAYER);
                countUpList(mOutOfDefence, PlayerEvaluationLog.Log.GOAL_OUT_OF_DEFENCE);
                break;

            case FinishPattern.Result.ShotFailed:
                countUp(mShooter, PlayerEvaluationLog.Log.SHOT_FAILED_SHOOTER);
                countUp(mLastPasser, PlayerEvaluationLog.Log.SHOT_FAILED_LAST_PASS);
                countUpList(mOffencePlayer, PlayerEvaluationLog.Log.SHOT_FAILED_OFFENCE_PLAYER);
                countUpList(mOutOfOffence, PlayerEvaluationLog.Log.SHOT_FAILED_OUT_OF_OFFENCE);

                countUp(mShooterOpponent, PlayerEvaluationLog.Log.SHOT_FAILED_SHOOTER_OPPONENT);
                countUpList(mDefencePlayer, PlayerEvaluationLog.Log.SHOT_FAILED_DEFENCE_PLAYER);
                countUpList(mOutOfDefence, PlayerEvaluationLog.Log.SHOT_FAILED_OUT_OF_DEFENCE);
                break;

            case FinishPattern.Result.ShotSaved:
                countUp(mShooter, PlayerEvaluationLog.Log.SHOT_SAVED_SHOOTER);
                countUp(mLastPasser, PlayerEvaluationLog.Log.SHOT_SAVED_LAST_PASS);
                countUpList(mOffencePlayer, PlayerEvaluationLog.Log.SHOT_SAVED_OFFENCE_PLAYER);
                countUpList(mOutOfOffence, PlayerEvaluationLog.Log.SHOT_SAVED_OUT_OF_OFFENCE);
                countUp(mGK, PlayerEvaluationLog.Log.SHOT_SAVED_GK);

                countUp(mShooterOpponent, PlayerEvaluationLog.Log.SHOT_SAVED_SHOOTER_OPPONENT);
                countUpList(mDefencePlayer, PlayerEvaluationLog.Log.SHOT_SAVED_DEFENCE_PLAYER);
                countUpList(mOutOfDefence, PlayerEvaluationLog.Log.SHOT_SAVED_OUT_OF_DEFENCE);
                break;

            case FinishPattern.Result.Fouled:
                // For a Fouled result, only the PK shooter and the PK keeper are counted. Any
                // mPKResult other than Goaled, ShotFailed included, goes to the saved counters.
                if (mPKResult == FinishPattern.Result.Goaled)
                {
                    countUp(mShooterPK, PlayerEvaluationLog.Log.GOAL_SHOOTER_PK);
                    countUp(mGKPK, PlayerEvaluationLog.Log.GOAL_GKPK);
                }
                else
                {
                    countUp(mShooterPK, PlayerEvaluationLog.Log.SHOT_SAVED_SHOOTER_PK);
                    countUp(mGKPK, PlayerEvaluationLog.Log.SHOT_SAVED_GKPK);
                }
                break;

            default:
                break;
        }

        //スキルを使ったらかぶりのないように加算
        if (mUseSkill != null)
        {
            // Duplicates are removed before counting, so a player who used several skills gets one
            // SKILL_COMMON increment. The reassignment also leaves the stored list de-duplicated.
            // The intercept counter sits inside the same null check, and countUp ignores a null
            // mUseSkillIntercept.
            mUseSkill = mUseSkill.Distinct().ToList();
            countUpList(mUseSkill, PlayerEvaluationLog.Log.SKILL_COMMON);
            countUp(mUseSkillIntercept, PlayerEvaluationLog.Log.SKILL_INTERCEPT);
        }
    }

    //LogListを加算する。メソッド
    private void countUpList(List<GameObject> list, PlayerEvaluationLog.Log type)
    {
        // A null list is skipped, and countUp skips each null entry.
        if (list != null)
        {
            foreach (var obj in list)
            {
                countUp(obj, type);
            }
        }
    }

    //Logを加算する。メソッド
    private void countUp(GameObject obj, PlayerEvaluationLog.Log type)
    {
        if (obj == null) { return; }
        PlayerEvaluationLog Log = obj.GetComponent<PlayerEvaluationLog>();
        if (Log == null)
        {
            // The component is created on first use, so a player with no earlier tally still gets
            // counted.
            Log = obj.AddComponent<PlayerEvaluationLog>();
        }
        // The enum's numeric value indexes mCount directly, so each Log member has to map to a
        // slot inside that array.
        Log.mCount[(int)type] += 1;
    }

    //playerを判定し、チームごとのグループに追加する。
    public void AddGroup1Players(bool is_player_attack)
    {
        // is_player_attack picks the sides. True makes the player team the attacker and the
        // opposing team the defender, and false swaps them.
        Team attacker;
        Team defencer;

        //どっちが攻撃だったかを判定する
        if( is_player_attack ) {
            attacker = TeamManager.GetInstance().mPlayerTeam; ;
            defencer = TeamManager.GetInstance().mOpposingTeam;
        } else {
            defencer = TeamManager.GetInstance().mPlayerTeam; ;
            attacker = TeamManager.GetInstance().mOpposingTeam;
        }

        //全員加算するならそれらの人を加算
        if (m_IsAddAllAttacker)
        {
            mGroupOffencePlayer.AddRange(attacker.mFieldPlayers);
            // Distinct after AddRange drops players already in the group, and any earlier
            // duplicates, so each player appears once.
            mGroupOffencePlayer = mGroupOffencePlayer.Distinct().ToList();
        }
        if (m_IsAddAllDefender)
        {
            mGroupDefencePlayer.AddRange(defencer.mFieldPlayers);
            mGroupDefencePlayer = mGroupDefencePlayer.Distinct().ToList();
        }
    }
}
