/*
 * Holds a field player's twelve match stats, their per-position bonuses and totals, and computes
 * those bonuses from PositionBonusData rates and the player's 18 position aptitudes. Stats arrive
 * through SetParameter, SetNPCParameter or AddAbility. Positioning then resolves the bonus type
 * for the current mPositionID through the formation table, fills the bonus fields through
 * setBonus, and sums everything in CalcTotal. Back positions add a goalkeeper-coaching share,
 * taken from mHisTeam's goalkeeper in a match or from the edit team's keeper when mIsNoGame is
 * set. The static Get*Bonus methods compute the same sums from OwnedFootballerData without
 * touching any instance, and four static tuning values are shared by every instance.
 */
using PlayerAvatar;
using System;
using UnityEngine;

public class FieldPlayer : Player
{
    /// <summary>
    /// Row index into Formation.mInstance.mPositionBonus; together with the slot id it selects the
    /// candidate bonus key in GetPositionBonusID.
    /// </summary>
    public int mFormationID;

    /// <summary>
    /// mTotal is mPlayerPower plus mBonusTotal, and mBonusTotal is the sum of the twelve bonus
    /// fields; apart from ReuseReset zeroing them, both are recomputed only by CalcTotal, so they
    /// go stale after stats change until Positioning runs again.
    /// </summary>
    public int mTotal;
    public int mBonusTotal;
    /// <summary>
    /// False after Awake or ReuseReset and while Positioning runs; set true once Positioning(bool)
    /// finishes, and read through mIsPositioningEnd.
    /// </summary>
    private bool m_isPositioningEnd;

    /// <summary>
    /// Each stat has a live position bonus and a FirstHalf copy; the bonus is filled by
    /// defenseBonus or SetPosBonus, the copy only by SaveParametersAndTacticalPointsInFirstHalf.
    /// </summary>
    public int mShotPower;
    public int mShotBonus;
    public int mShotBonusFirstHalf;

    public int mShotAccuracy;
    public int mShotAccuracyBonus;
    public int mShotAccuracyBonusFirstHalf;

    public int mHeader;
    public int mHeaderBonus;
    public int mHeaderBonusFirstHalf;

    /// <summary>
    /// Loaded from the finish ability and paired with the finish rate column.
    /// </summary>
    public int mAgility;
    public int mAgilityBonus;
    public int mAgilityBonusFirstHalf;

    public int mAssist;
    public int mAssistBonus;
    public int mAssistBonusFirstHalf;

    public int mVision;
    public int mVisionBonus;
    public int mVisionBonusFirstHalf;

    public int mControl;
    public int mControlBonus;
    public int mControlBonusFirstHalf;

    /// <summary>
    /// For the three back positions its bonus goes through GetDefenseLineBonus, which adds
    /// goalkeeper coaching; everywhere else it uses plain GetBonusPoint.
    /// </summary>
    public int mDefense;
    public int mDefenseBonus;
    public int mDefenseBonusFirstHalf;

    public int mTackle;
    public int mTackleBonus;
    public int mTackleBonusFirstHalf;

    public int mSpeed;
    public int mSpeedBonus;
    public int mSpeedBonusFirstHalf;

    public int mToughness;
    public int mToughnessBonus;
    public int mToughnessBonusFirstHalf;

    public int mStamina;
    public int mStaminaBonus;
    public int mStaminaBonusFirstHalf;

    /// <summary>
    /// Copied from the talent values but not counted in mPlayerPower or in any bonus here.
    /// </summary>
    public int mMental;
    public int mCaptaincy;

    /// <summary>
    /// One aptitude per PositionBonus value, indexed 0 to 17; SetBonus rejects ids outside that
    /// range, so Aptitude never indexes past it.
    /// </summary>
    public int[] mAptitude = new int[18];

    /// <summary>
    /// Set by setBonus before any rate lookup, because Aptitude and Formation.GetPositionBonusID
    /// both read it.
    /// </summary>
    public Formation.PositionBonus mPositionType;

    /// <summary>
    /// These four statics are shared by every FieldPlayer: each Awake sets them to 1, ReuseReset
    /// sets them to 0, and GetBonusTotalPoint reloads any that are 0 from MatchConstantDataManager,
    /// so whichever of these ran last decides the value all instances see.
    /// </summary>
    public static float mBonusRate;

    /// <summary>
    /// Multiplier for the cap in the static GetDefenseLineBonus: its result may not exceed
    /// parameter * mThreshold.
    /// </summary>
    public static float mThreshold;

    public static float mGkBonusFactor;

    public static float mTacticalBonusDenomi;

    /// <summary>
    /// When true, defenseBonus takes the keeper's coaching from the edit team's owned footballer
    /// data instead of from mHisTeam.
    /// </summary>
    public bool mIsNoGame;

    /// <summary>
    /// Sum of the twelve raw stats without bonuses; for example twelve stats of 50 give 600.
    /// </summary>
    public int mPlayerPower
    {
        get { return mVision + mTackle + mShotPower + mShotAccuracy + mHeader + mAgility + mAssist + mControl + mDefense + mSpeed + mStamina + mToughness; }
    }

    /// <summary> 配置が終わったか </summary>
    public bool mIsPositioningEnd
    {
        get { return m_isPositioningEnd; }
    }

    /// <summary>
    /// Aptitude for the bonus type last applied by setBonus, so its value changes during the trial
    /// loop in GetPositionBonusID.
    /// </summary>
    public int Aptitude
    {
        get
        {
            return mAptitude[(int)mPositionType];
        }
    }

    public enum parameterIDs
    {
        Level,
        Exp,
        ShotPower,
        Header,
        Speed,
        Toughness,
        Agility,
        Assist,
        Control,
        Defense,
        Tactics,
        Stamina,
        ShotAccuracy,
        Vision
    }

    /// <summary>
    /// Runs on every instance's Awake and overwrites the shared statics with 1, replacing anything
    /// an earlier GetBonusTotalPoint call loaded.
    /// </summary>
    private void Awake()
    {
        mBonusRate = 1.0f;
        mThreshold = 1.0f;
        mGkBonusFactor = 1.0f;
        mTacticalBonusDenomi = 1.0f;

        m_isPositioningEnd = false;
    }

    /// <summary>
    /// The number sent is the position id plus 2, so id 0 gives 2; it is sent only when an
    /// AvatarController exists in the children and IsClean(Normal) reports false.
    /// </summary>
    public void UpdateUniformNumber(int i)
    {
        i += 2;
        var component = this.gameObject.GetComponentInChildren<AvatarController>();
        if (component != null)
        {
            if (!component.IsClean(AvatarController.AccessFlag.Normal))
            {
                component.UpdateUniformNumber(i);
            }
        }
    }

    /// <summary>
    /// Swaps slot ids, starting list indexes and world positions with another player, then reruns
    /// Positioning on both with uniform updates; a null partner changes nothing.
    /// </summary>
    public void ExchangeThePosition(FieldPlayer player)
    {
        if (player == null)
        {
            return;
        }

        var _pos_id = mPositionID;
        mPositionID = player.mPositionID;
        player.mPositionID = _pos_id;

        var _starting_list_index = mStartingListIndex;
        mStartingListIndex = player.mStartingListIndex;
        player.mStartingListIndex = _starting_list_index;

        var _pos = this.transform.position;
        this.transform.position = player.gameObject.transform.position;
        player.gameObject.transform.position = _pos;

        // Both recalculations must come after the swap so that each player's bonuses match the
        // slot it now holds.
        Positioning(true);
        player.Positioning(true);
    }

    /// <summary>
    /// 選手の位置の力を測る。下記のメソッド呼び出しの前後の処理も含む。
    /// </summary>
    public void Positioning(bool _tex_update = true)
    {
        // The flag stays false for the whole recalculation and becomes true even when the inner
        // call returns early for a bench slot or an unresolved bonus type.
        m_isPositioningEnd = false;

        Positioning(mPositionID, _tex_update);

        m_isPositioningEnd = true;
    }

    /// <summary>
    /// 選手の位置の力を測る
    /// </summary>
    /// <param name="_id"> ポジション ID </param>
    /// <param name="_update"> 背番号を更新するかどうか </param>
    public void Positioning(int _id, bool _update)
    {
        // Ids above 9 are not field slots, so every bonus becomes zero and mTotal equals
        // mPlayerPower; for example id 12 with power 600 gives mTotal 600, and the uniform number
        // is left alone.
        if (_id > 9)
        {
            // 控え選手
            Reset_Bonus();
            CalcTotal();
            return;
        }

        if (_update)
        {
            // 背番号を更新
            UpdateUniformNumber(_id);
        }

        // SetBonus must run before CalcTotal, which only sums the bonus fields as they stand.
        SetBonus(_id);

        CalcTotal();
    }

    private void CalcTotal()
    {
        mBonusTotal = mVisionBonus + mTackleBonus + mShotBonus + mShotAccuracyBonus + mHeaderBonus + mAgilityBonus + mAssistBonus + mControlBonus + mDefenseBonus + mSpeedBonus + mStaminaBonus + mToughnessBonus;
        mTotal = mPlayerPower + mBonusTotal;
    }

    /// <summary>
    /// GetPositionBonusID may already overwrite mPositionType and the bonus fields while it tests
    /// candidates, so setBonus is applied again with the winner. A result of -1 or above 17 returns
    /// early and leaves the bonus fields as that search left them: zeroed after a multi-candidate
    /// trial, otherwise unchanged.
    /// </summary>
    private void SetBonus(int _id)
    {
        var _bonus_type = GetPositionBonusID(_id);
        if (_bonus_type < 0 || _bonus_type >= 18)
        {
            return;
        }
        setBonus(_bonus_type);
    }

    /// <summary>
    /// Stores the type first, then chooses defenseBonus for the three back positions and
    /// SetPosBonus for the other listed types; a value not listed updates only mPositionType and
    /// leaves the bonuses as they were.
    /// </summary>
    private void setBonus(int _id)
    {
        mPositionType = (Formation.PositionBonus)_id;
        switch (mPositionType)
        {
            case Formation.PositionBonus.CenterBack:
            case Formation.PositionBonus.LeftSideBack:
            case Formation.PositionBonus.RightSideBack:
                defenseBonus();
                break;
            case Formation.PositionBonus.DeffensiveHalf:
            case Formation.PositionBonus.CenterHalf:
            case Formation.PositionBonus.LeftMidFielder:
            case Formation.PositionBonus.RightMidFielder:
            case Formation.PositionBonus.LeftSideHalf:
            case Formation.PositionBonus.RightSideHalf:
            case Formation.PositionBonus.LeftSideAttacker:
            case Formation.PositionBonus.RightSideAttacker:
            case Formation.PositionBonus.OffensiveHalf:
            case Formation.PositionBonus.ShadowStriker:
            case Formation.PositionBonus.Forward:
            case Formation.PositionBonus.LeftWing:
            case Formation.PositionBonus.RightWing:
            case Formation.PositionBonus.CenterForward:
            case Formation.PositionBonus.Striker:
                SetPosBonus();
                break;
        }
    }

    /// <summary>
    /// Same as SetPosBonus except for the defense bonus, which adds the goalkeeper coaching share
    /// through GetDefenseLineBonus.
    /// </summary>
    private void defenseBonus()
    {
        // Every stat looks up the same PositionBonusData row by this key and applies its own rate
        // column together with the current Aptitude.
        int _position_id = Formation.GetPositionBonusID((int) mPositionType);
        mVisionBonus = GetBonusPoint(mVision, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).vision);
        mTackleBonus = GetBonusPoint(mTackle, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).tackle);
        mHeaderBonus = GetBonusPoint(mHeader, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).heading);
        mShotBonus = GetBonusPoint(mShotPower, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_power);
        mShotAccuracyBonus = GetBonusPoint(mShotAccuracy, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_accuracy);
        mSpeedBonus = GetBonusPoint(mSpeed, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).speed);
        mToughnessBonus = GetBonusPoint(mToughness, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).toughness);
        mAssistBonus = GetBonusPoint(mAssist, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).assist);
        mControlBonus = GetBonusPoint(mControl, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).control);

        // In a match the instance overload reads coaching from mHisTeam's goalkeeper; with
        // mIsNoGame the owned footballers are searched for the edit team's keeper id, and that
        // keeper's coaching is passed in, or 0 if none matches.
        if (!mIsNoGame)
        {
            mDefenseBonus = GetDefenseLineBonus(mDefense, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).defense);
        }
        else
        {
            var _edit_team = TeamManager.mInstance.mEditTeam.m_CurrentTeamData;
            OwnedFootballerData _data = null;
            foreach (var _ownedData in GameStateManager.mOwnedFootballerData.mValue.Values)
            {
                if (_ownedData.id == _edit_team.user_footballer_id_keeper)
                {
                    _data = _ownedData;
                    break;
                }
            }

            mDefenseBonus = GetDefenseLineBonus(mDefense, Aptitude,
                DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).defense,
                _edit_team, _data != null ? _data.dynamicData.coarching : 0);
        }

        mAgilityBonus = GetBonusPoint(mAgility, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).finish);
        mStaminaBonus = GetBonusPoint(mStamina, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).stamina);
    }

    /// <summary>
    /// Zeroes only the twelve live bonus fields; the FirstHalf copies, mTotal and mBonusTotal are
    /// untouched, so CalcTotal has to follow to keep the totals consistent.
    /// </summary>
    private void Reset_Bonus()
    {
        mVisionBonus = 0;
        mTackleBonus = 0;
        mHeaderBonus = 0;
        mShotBonus = 0;
        mShotAccuracyBonus = 0;
        mSpeedBonus = 0;
        mToughnessBonus = 0;
        mAssistBonus = 0;
        mControlBonus = 0;
        mDefenseBonus = 0;
        mAgilityBonus = 0;
        mStaminaBonus = 0;
    }

    /// <summary>
    /// 各ポジションで使用するポジションボーナスIDを取得する
    /// </summary>
    public int GetPositionBonusID(int _position_id)
    {
        // -1 means no bonus type; it stays -1 when the key has no data, when the data array is
        // empty, or when no candidate yields an mTotal above 0.
        int _bonus_id = -1;

        // The table entry for this formation and slot is a key that can map to several
        // PositionBonusData rows.
        var _key = Formation.mInstance.mPositionBonus[mFormationID][_position_id];
        PositionBonusData[] _data = PositionBonusDataManager.GetBonusData(_key);

        if (_data == null)
        {
            return _bonus_id;
        }

        int bonus = 0;
        int max_total = 0;

        // The row id minus one is used as the PositionBonus value; a single candidate is taken
        // without being tried.
        if (_data.Length == 1)
        {
            _bonus_id = _data[0].id - 1;
        }
        else
        {
            // Each candidate is applied for real and scored by mTotal; only a strictly higher
            // total replaces the best one, so ties keep the earlier row. For example, totals 700,
            // 720 and 720 pick the second candidate.
            for (int i = 0; i < _data.Length; ++i)
            {
                bonus = _data[i].id - 1;
                setBonus(bonus);
                CalcTotal();
                if (mTotal > max_total)
                {
                    _bonus_id = bonus;
                    max_total = mTotal;
                }
            }

            // Clears the trial bonuses, but mPositionType, mTotal and mBonusTotal keep the last
            // candidate's values until the caller applies the winner.
            Reset_Bonus();
        }

        return _bonus_id;
    }

    /// <summary>
    /// Returns 0 when the rate is 0; otherwise it returns parameter*rate*aptitude/100 +
    /// parameter/10 + 1, capped at 100 and truncated to an int. For example parameter 60, rate 0.5
    /// and aptitude 80 give 24 + 6 + 1 = 31.
    /// </summary>
    private static int GetBonusPoint(int parameter, int aptitude, float rate)
    {
        if (rate == 0)
        {
            return 0;
        }

        float bonus = parameter * rate * aptitude * 0.01f + parameter * 0.1f + 1;

        if (bonus > 100)
        {
            return 100;
        }
        else
        {
            return (int) bonus;
        }
    }

    /// <summary>
    /// 前半の間に発動したポジションボーナスを各パラメータ、戦術値ごとに保存する。
    /// </summary>
    public void SaveParametersAndTacticalPointsInFirstHalf()
    {
        // Copies whatever the live bonus fields hold, so the copy reflects the last Positioning;
        // later Positioning calls do not update it.
        mVisionBonusFirstHalf = mVisionBonus;
        mTackleBonusFirstHalf = mTackleBonus;
        mShotBonusFirstHalf = mShotBonus;
        mShotAccuracyBonusFirstHalf = mShotAccuracyBonus;
        mHeaderBonusFirstHalf = mHeaderBonus;
        mSpeedBonusFirstHalf = mSpeedBonus;
        mToughnessBonusFirstHalf = mToughnessBonus;
        mAgilityBonusFirstHalf = mAgilityBonus;
        mAssistBonusFirstHalf = mAssistBonus;
        mControlBonusFirstHalf = mControlBonus;
        mDefenseBonusFirstHalf = mDefenseBonus;
        mStaminaBonusFirstHalf = mStaminaBonus;
    }

    /// <summary>
    /// Takes the keeper's coaching times DEFENSE_LINE_COACHING_FACTOR, divides it by the length of
    /// mHisTeam.mRoleIndex[13] (or by 1 when mRoleIndex is null), adds it to the normal bonus and
    /// caps the sum at 100; without mHisTeam the bonus is 0. For example coaching 50, factor 0.2
    /// and four entries give 2.5, which is truncated to +2. The share is added even when the rate
    /// is 0.
    /// </summary>
    private int GetDefenseLineBonus(int parameter, int aptitude, float rate)
    {
        if (mHisTeam == null)
        {
            return 0;
        }

        var _gk = mHisTeam.mGoalKeeper;
        var _gk_data = _gk.GetComponent<GoalKeeper>();

        var _factor = MatchConstantDataManager.Get("DEFENSE_LINE_COACHING_FACTOR").floatValue;
        var _guard_coarching = _gk_data.mCoarching;
        int _defense_num = 1;
        if (mHisTeam.mRoleIndex != null)
        {
            _defense_num = mHisTeam.mRoleIndex[13].Length;
        }

        var _director_adjustment = (_guard_coarching * _factor) / _defense_num;

        int bonus = GetBonusPoint(parameter, aptitude, rate);
        bonus += (int)_director_adjustment;

        if (bonus > 100)
        {
            bonus = 100;
        }

        return bonus;
    }

    /// <summary>
    /// 「守備ラインコーチングボーナス」と「レシピ」を用いたポジションボーナス計算のメソッド。
    /// </summary>
    private static int GetDefenseLineBonus(int parameter, int aptitude, float rate, TeamData _team, int _gk_coarching)
    {
        // Uses the same coaching share, but the keeper's coaching is passed in and the divisor
        // comes from Formation.GetLastLineNum for the team's one-based formation_id. The result is
        // capped at parameter * mThreshold rather than 100, so parameter 70 with threshold 1.0
        // caps it at 70.
        var _factor = MatchConstantDataManager.Get("DEFENSE_LINE_COACHING_FACTOR").floatValue;
        var _guard_coarching = (float)_gk_coarching;
        var _back_num = Formation.GetLastLineNum(_team.formation_id - 1);

        var _director_adjustment = _guard_coarching * _factor / _back_num;

        int bonus = GetBonusPoint(parameter, aptitude, rate);
        bonus += (int) _director_adjustment;

        if (bonus > (int)(parameter * mThreshold))
        {
            bonus = (int)(parameter * mThreshold);
        }

        return bonus;
    }

    /// <summary>
    /// ポジション別のボーナス計算　(DF選手以外)
    /// </summary>
    private void SetPosBonus()
    {
        // Applies plain GetBonusPoint to all twelve stats, with kick_power feeding mShotPower,
        // heading mHeader and finish mAgility.
        int _position_id = Formation.GetPositionBonusID((int)mPositionType);
        mVisionBonus   = GetBonusPoint(mVision, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).vision);
        mTackleBonus   = GetBonusPoint(mTackle, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).tackle);
        mHeaderBonus   = GetBonusPoint(mHeader, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).heading);
        mShotBonus     = GetBonusPoint(mShotPower, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_power);
        mShotAccuracyBonus = GetBonusPoint(mShotAccuracy, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_accuracy);
        mSpeedBonus    = GetBonusPoint(mSpeed, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).speed);
        mToughnessBonus= GetBonusPoint(mToughness, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).toughness);
        mAssistBonus   = GetBonusPoint(mAssist, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).assist);
        mControlBonus  = GetBonusPoint(mControl, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).control);
        mDefenseBonus  = GetBonusPoint(mDefense, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).defense);
        mAgilityBonus  = GetBonusPoint(mAgility, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).finish);
        mStaminaBonus  = GetBonusPoint(mStamina, Aptitude, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).stamina);
    }

    /// <summary>
    /// この選手のポジションボーナスの合計値を算出する
    /// </summary>
    /// <param name="_data"> 実際の選手の情報 </param>
    /// <param name="bonusIndex"> ポジションボーナス ID </param>
    static public int GetThisPlayersTotalBonus(OwnedFootballerData _data, int bonusIndex)
    {
        // Static counterpart of SetPosBonus for owned data: fieldPlayerIndex holds the aptitude
        // from commonData.GetPositionBonus, stats come from dynamicData, and the twelve bonuses
        // are summed; null data gives 0.
        if (_data == null)
        {
            return 0;
        }

        int _total_bonus = 0;
        int fieldPlayerIndex = 0;
        var _position_id = Formation.GetPositionBonusID(bonusIndex);
        fieldPlayerIndex = _data.commonData.GetPositionBonus(bonusIndex);
        _total_bonus += GetBonusPoint(_data.dynamicData.vision, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).vision);
        _total_bonus += GetBonusPoint(_data.dynamicData.tackle, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).tackle);
        _total_bonus += GetBonusPoint(_data.dynamicData.heading, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).heading);
        _total_bonus += GetBonusPoint(_data.dynamicData.kick_power, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_power);
        _total_bonus += GetBonusPoint(_data.dynamicData.kick_accuracy, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_accuracy);
        _total_bonus += GetBonusPoint(_data.dynamicData.speed, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).speed);
        _total_bonus += GetBonusPoint(_data.dynamicData.toughness, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).toughness);
        _total_bonus += GetBonusPoint(_data.dynamicData.assist, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).assist);
        _total_bonus += GetBonusPoint(_data.dynamicData.control, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).control);
        _total_bonus += GetBonusPoint(_data.dynamicData.defense, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).defense);
        _total_bonus += GetBonusPoint(_data.dynamicData.finish, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).finish);
        _total_bonus += GetBonusPoint(_data.dynamicData.stamina, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).stamina);
        return _total_bonus;
    }

    /// <summary>
    /// ディフェンダーのポジションボーナス値を求める。
    /// </summary>
    /// <param name="_gk_coarching">キーパーのコーチングの値</param>
    static public int GetThisDefendersTotalBonus(OwnedFootballerData _data, int bonusIndex, TeamData _team, int _gk_coarching)
    {
        // Same sum as GetThisPlayersTotalBonus except for the defense term, which uses the static
        // GetDefenseLineBonus with the team's formation and the given keeper coaching; null data
        // or a null team gives 0.
        if(_data == null)
        {
            return 0;
        }
        if(_team == null)
        {
            return 0;
        }

        int _total_bonus = 0;
        int fieldPlayerIndex = 0;
        var _position_id = Formation.GetPositionBonusID(bonusIndex);
        fieldPlayerIndex = _data.commonData.GetPositionBonus(bonusIndex);
        _total_bonus += GetBonusPoint(_data.dynamicData.vision, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).vision);
        _total_bonus += GetBonusPoint(_data.dynamicData.tackle, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).tackle);
        _total_bonus += GetBonusPoint(_data.dynamicData.heading, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).heading);
        _total_bonus += GetBonusPoint(_data.dynamicData.kick_power, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_power);
        _total_bonus += GetBonusPoint(_data.dynamicData.kick_accuracy, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).kick_accuracy);
        _total_bonus += GetBonusPoint(_data.dynamicData.speed, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).speed);
        _total_bonus += GetBonusPoint(_data.dynamicData.toughness, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).toughness);
        _total_bonus += GetBonusPoint(_data.dynamicData.assist, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).assist);
        _total_bonus += GetBonusPoint(_data.dynamicData.control, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).control);
        _total_bonus += GetDefenseLineBonus(_data.dynamicData.defense, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).defense,_team,_gk_coarching);
        _total_bonus += GetBonusPoint(_data.dynamicData.finish, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).finish);
        _total_bonus += GetBonusPoint(_data.dynamicData.stamina, fieldPlayerIndex, DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>.Get(_position_id).stamina);

        return _total_bonus;
    }

    /// <summary>
    /// 各ポジションボーナスの合計値を決める。
    /// </summary>
    static public int GetBonusTotalPoint(OwnedFootballerData _data ,TeamData _team , int _position_id , int _gk_coarching)
    {
        // Returns 0 without a team or with formation_id 0, because formation ids are one-based and
        // formID indexes the position bonus table.
        if (_team == null)
        {
            return 0;
        }

        if (_team.formation_id == 0)
        {
            return 0;
        }

        int bonus = 0;
        var formID = _team.formation_id - 1;

        // Each shared constant is loaded when it is 0, which is its value after ReuseReset; values
        // of 1 left by Awake are kept as they are.
        if (mTacticalBonusDenomi == 0.0)
        {
            mTacticalBonusDenomi = MatchConstantDataManager.Get("BASE_TACTICAL_BONUS_DENOMI").floatValue;
        }

        if (FieldPlayer.mBonusRate == 0.0)
        {
            FieldPlayer.mBonusRate = MatchConstantDataManager.Get("BASE_TACTICAL_BONUS_FACTOR").floatValue;
        }

        if (FieldPlayer.mThreshold == 0.0)
        {
            FieldPlayer.mThreshold = MatchConstantDataManager.Get("MAX_TACTICAL_BONUS_RATE").floatValue;
        }

        // ゴールキーパーのコーチングと「守備ボーナス」の計算割合係数
        if (FieldPlayer.mGkBonusFactor == 0.0)
        {
            FieldPlayer.mGkBonusFactor = MatchConstantDataManager.Get("GK_DEFENSE_BONUS_DENOMI").floatValue;
        }

        // The table entry is cast straight to a PositionBonus without the candidate search that
        // GetPositionBonusID does; back positions go to the defender sum and every other value,
        // listed or not, to the general sum. Null data returns 0 after the constants are loaded.
        if (_data != null)
        {
            var _bonus_id = Formation.mInstance.mPositionBonus[formID][_position_id];

            switch ((Formation.PositionBonus)_bonus_id)
            {
                case Formation.PositionBonus.CenterBack:
                case Formation.PositionBonus.LeftSideBack:
                case Formation.PositionBonus.RightSideBack:
                    bonus = GetThisDefendersTotalBonus(_data, _bonus_id, _team, _gk_coarching);
                    break;
                case Formation.PositionBonus.LeftSideHalf:
                case Formation.PositionBonus.RightSideHalf:
                case Formation.PositionBonus.OffensiveHalf:
                case Formation.PositionBonus.ShadowStriker:
                case Formation.PositionBonus.Striker:
                default:
                    bonus = GetThisPlayersTotalBonus(_data, _bonus_id);
                    break;
            }
        }
        return bonus;
    }

    /// <summary>
    /// Clears this player for reuse after the base reset, including the shared statics, so every
    /// instance sees 0 there until GetBonusTotalPoint or an Awake sets them again.
    /// </summary>
    public override void ReuseReset()
    {
        base.ReuseReset();

        mMental = 0;
        mCaptaincy = 0;
        Array.Clear(mAptitude, 0, mAptitude.Length);
        mFormationID = 0;
        mTotal = 0;
        mBonusTotal = 0;
        m_isPositioningEnd = false;
        mPositionType = Formation.PositionBonus.CenterBack;
        mBonusRate = 0f;
        mThreshold = 0f;
        mGkBonusFactor = 0f;
        mTacticalBonusDenomi = 0f;

        mIsNoGame = false;

        Reset_Bonus();

        mShotBonusFirstHalf = 0;
        mShotAccuracyBonusFirstHalf = 0;
        mHeaderBonusFirstHalf = 0;
        mAgilityBonusFirstHalf = 0;
        mAssistBonusFirstHalf = 0;
        mControlBonusFirstHalf = 0;
        mDefenseBonusFirstHalf = 0;
        mSpeedBonusFirstHalf = 0;
        mToughnessBonusFirstHalf = 0;
        mStaminaBonusFirstHalf = 0;
        mVisionBonusFirstHalf = 0;
        mTackleBonusFirstHalf = 0;
    }

    /// <summary>
    /// 選手のパラメータをセットする
    /// </summary>
    public override void SetParameter(OwnedFootballerData data)
    {
        // Null data is ignored entirely, base call included. Stats are copied but mTotal is not
        // recomputed, so Positioning has to follow for the totals to match.
        if (data != null)
        {
            base.SetParameter(data);

            mShotPower = data.dynamicData.kick_power;
            mShotAccuracy = data.dynamicData.kick_accuracy;
            mHeader = data.dynamicData.heading;
            mAgility = data.dynamicData.finish;
            mAssist = data.dynamicData.assist;
            mControl = data.dynamicData.control;
            mDefense = data.dynamicData.defense;
            mSpeed = data.dynamicData.speed;
            mToughness = data.dynamicData.toughness;
            mStamina = data.dynamicData.stamina;
            mVision = data.dynamicData.vision;
            mTackle = data.dynamicData.tackle;

            mMental = data.commonData.talent_mental_toughness;
            mCaptaincy = data.commonData.talent_captaincy;

            // All 18 aptitudes are loaded so that whichever bonus type is chosen later can read
            // its entry.
            for (int i = 0; i < 18; ++i)
            {
                mAptitude[i] = data.commonData.GetPositionBonus(i);
            }
        }
    }

    /// <summary>
    /// 選手のパラメータをセットする
    /// </summary>
    public override void SetParameter(CommonFootballerData data)
    {
        // Same mapping as the owned-data overload, but read from the ability_ fields of
        // CommonFootballerData, with ability_deffense feeding mDefense.
        if (data != null)
        {
            base.SetParameter(data);

            mShotPower = data.ability_kick_power;
            mShotAccuracy = data.ability_kick_accuracy;
            mHeader = data.ability_heading;
            mAgility = data.ability_finish;
            mAssist = data.ability_assist;
            mControl = data.ability_control;
            mDefense = data.ability_deffense;
            mSpeed = data.ability_speed;
            mToughness = data.ability_toughness;
            mStamina = data.ability_stamina;
            mVision = data.ability_vision;
            mTackle = data.ability_tackle;

            mMental = data.talent_mental_toughness;
            mCaptaincy = data.talent_captaincy;

            for (int i = 0; i < 18; ++i)
            {
                mAptitude[i] = data.GetPositionBonus(i);
            }
        }
    }

    /// <summary>
    /// Base NPC stats plus per-stat offsets from correction.FieldPlayerParam[index]; the Param
    /// slots map as 0 finish, 1 heading, 2 control, 3 assist, 4 vision, 5 defense, 6 tackle, 7 kick
    /// power, 8 kick accuracy, 9 speed, 10 toughness and 11 stamina. Nothing changes if either
    /// argument is null.
    /// </summary>
    public void SetNPCParameter(PcFootballerData data, NpcParamCorrection.NpcParamCorrectionData correction, int index)
    {
        if (data != null && correction != null)
        {
            base.SetNPCParameter(data, correction);

            mShotPower = data.ability_kick_power + correction.FieldPlayerParam[index].Param[7];
            mShotAccuracy = data.ability_kick_accuracy + correction.FieldPlayerParam[index].Param[8];
            mHeader = data.ability_heading + correction.FieldPlayerParam[index].Param[1];
            mAgility = data.ability_finish + correction.FieldPlayerParam[index].Param[0];
            mAssist = data.ability_assist + correction.FieldPlayerParam[index].Param[3];
            mControl = data.ability_control + correction.FieldPlayerParam[index].Param[2];
            mDefense = data.ability_deffense + correction.FieldPlayerParam[index].Param[5];
            mSpeed = data.ability_speed + correction.FieldPlayerParam[index].Param[9];
            mToughness = data.ability_toughness + correction.FieldPlayerParam[index].Param[10];
            mStamina = data.ability_stamina + correction.FieldPlayerParam[index].Param[11];
            mVision = data.ability_vision + correction.FieldPlayerParam[index].Param[4];
            mTackle = data.ability_tackle + correction.FieldPlayerParam[index].Param[6];

            mMental = data.talent_mental_toughness;
            mCaptaincy = data.talent_captaincy;

            for (int i = 0; i < 18; ++i)
            {
                mAptitude[i] = data.GetPositionBonus(i);
            }
        }
    }
    
    /// <summary>
    /// 選手パラメータにマックス能力を加える
    /// </summary>
    public void AddAbility(MaxFootballerData max_footballer_data)
    {
        // Adds to the current stats, so calling it twice adds the values twice; totals are not
        // recomputed here.
        if (max_footballer_data != null)
        {
            mAgility += max_footballer_data.ability_finish;
            mHeader += max_footballer_data.ability_heading;
            mControl += max_footballer_data.ability_control;
            mAssist += max_footballer_data.ability_assist;
            mVision += max_footballer_data.ability_vision;
            mDefense += max_footballer_data.ability_deffense;
            mTackle += max_footballer_data.ability_tackle;
            mShotPower += max_footballer_data.ability_kick_power;
            mShotAccuracy += max_footballer_data.ability_kick_accuracy;
            mSpeed += max_footballer_data.ability_speed;
            mToughness += max_footballer_data.ability_toughness;
            mStamina += max_footballer_data.ability_stamina;
        }
    }

    /// <summary>
    /// インターセプトしたボールを収める (モデルの状態をコントロールにする)
    /// </summary>
    public void makeControlSkilled()
    {
        // Expects a PlayerModelHandler on the same GameObject and switches its moving state to
        // Control.
        GetComponent<PlayerModelHandler>().mPlayerState.mMovingState = PlayerState.MovingState.Control;
    }
}
