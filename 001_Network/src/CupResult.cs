/// <summary>
/// Holds one user's result record for a cup and answers display and progress questions from it,
/// with per-phase points, goal difference, ranking, win/lose/draw counts and a result-viewed flag
/// for up to four phases. Each lookup branches on cup_type, which must be non-null because every
/// switch reads cup_type.Value, then fetches master data by target_schedule_value or
/// target_phase_id through DataBase.ManagerBase or the per-type managers. GetCurrentPhase works out
/// which phase the record is in, and each GetCurrentX method passes that phase number to the
/// matching per-phase getter. IsLost combines rankings, result-viewed flags and each phase's
/// upper_user_count to decide elimination for the cup types that have it.
/// </summary>
[JsonSerializable]
public class CupResult
{
	/// <summary>
	/// The per-phase fields are nullable, so a deserialized record can carry null. The per-phase
	/// getters below read a null as 0, while IsResultView reads a null flag as true. When an object
	/// is constructed directly, every field starts at 0.
	/// </summary>
	public int? cup_type                = 0;
	public int? target_schedule_value   = 0;
	public int? target_phase_id         = 0;
    public int target_rank_group      = 0;
	public int? phase_1_point           = 0;
	public int? phase_1_goal_diff       = 0;
	public int? phase_1_ranking         = 0;
	public int? phase_1_win             = 0;
	public int? phase_1_lose            = 0;
	public int? phase_1_draw            = 0;
	public int? phase_1_result_viewed   = 0;
	public int? phase_2_point           = 0;
	public int? phase_2_goal_diff       = 0;
	public int? phase_2_ranking         = 0;
	public int? phase_2_win             = 0;
	public int? phase_2_lose            = 0;
	public int? phase_2_draw            = 0;
	public int? phase_2_result_viewed   = 0;
	public int? phase_3_point           = 0;
	public int? phase_3_goal_diff       = 0;
	public int? phase_3_ranking         = 0;
	public int? phase_3_win             = 0;
	public int? phase_3_lose            = 0;
	public int? phase_3_draw            = 0;
	public int? phase_3_result_viewed   = 0;
	public int? phase_4_point           = 0;
	public int? phase_4_goal_diff       = 0;
	public int? phase_4_ranking         = 0;
	public int? phase_4_win             = 0;
	public int? phase_4_lose            = 0;
	public int? phase_4_draw            = 0;
	public int? phase_4_result_viewed   = 0;

	public enum PASSED
	{
		LOSE              = 1,
		WIN               = 2,
		WIN_BY_DEFAULT    = 3
	}

	/// <summary>
	/// カップ名を取得する
	/// </summary>
	public string GetCupName()
	{
		// An unmatched cup_type or an absent master row leaves the result as the empty string.
		string ret = string.Empty;

		// Reading cup_type.Value throws InvalidOperationException when cup_type is null. The int
		// is cast to CupType with no range check, and a value outside the listed cases falls
		// through to the empty default.
		switch( ( CupType )cup_type.Value )
		{
		//.ノーマルカップ
		case CupType.CUP:
			// For the schedule-based types the key is target_schedule_value, not target_phase_id,
			// and the name comes from the schedule row.
			CupScheduleData normal_cup_n_data = DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>.Get( target_schedule_value.Value );
			if( normal_cup_n_data != null )
			{
				// If no schedule row exists for the key, no exception is raised and the name stays
				// empty.
				ret = normal_cup_n_data.name;
			}
			break;
		//.レギュレーションカップ
		case CupType.REGULATION:
			// Regulation names come from their own schedule master, looked up with the same
			// schedule key.
			RegulationCupScheduleData regulation_cup_n_data = DataBase.ManagerBase<RegulationCupScheduleDataManager, RegulationCupScheduleData>.Get( target_schedule_value.Value );
			if( regulation_cup_n_data != null )
			{
				ret = regulation_cup_n_data.name;
			}
			break;
		case CupType.CHALLENGE:
			ChallengeCupScheduleData ccup_n_data = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get(target_schedule_value.Value);
			if(ccup_n_data != null)
            {
				ret = ccup_n_data.name;
			}
			break;
		case CupType.TUTORIAL:
			// The tutorial has no schedule row, so its name is a fixed text entry resolved through
			// TextDataManager.
			ret = TextDataManager.Change( "MSG_CUPMENU_T_TITLE" );
			break;
        case CupType.BEGINNER:
            BeginnerCupScheduleData beginner_cup_n_data = DataBase.ManagerBase<BeginnerCupScheduleDataManager, BeginnerCupScheduleData>.Get(target_schedule_value.Value);
            if (beginner_cup_n_data != null)
            {
                ret = beginner_cup_n_data.name;
            }
            break;
        }

		return ret;
	}

    /// <summary>
    /// フェーズ名を取得する
    /// </summary>
    public string GetCupPhaseName()
    {
        // The result stays empty unless a case below finds a name.
        string ret = string.Empty;

        // The same non-null precondition on cup_type applies as in GetCupName.
        switch ((CupType)cup_type.Value)
        {
        //.ノーマルカップ
        case CupType.CUP:
            // Phase names come from the phase master keyed by target_phase_id, unlike GetCupName,
            // which keys on the schedule.
            CupPhaseData normal_cup_n_data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(target_phase_id.Value);
            if (normal_cup_n_data != null)
            {
                ret = normal_cup_n_data.GetPhaseName();
            }
            break;
        //.レギュレーションカップ
        case CupType.REGULATION:
            RegulationCupPhaseData regulation_cup_n_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(target_phase_id.Value);
            if (regulation_cup_n_data != null)
            {
                ret = regulation_cup_n_data.GetPhaseName();
            }
            break;
        //.チャレンジカップ
        case CupType.CHALLENGE:
            // The challenge type does no phase lookup here, so its phase name is the cup name
            // returned by GetCupName.
            ret = this.GetCupName();
            break;
        //.チュートリアル
        case CupType.TUTORIAL:
            // The tutorial text is used as a format string, with the raw target_phase_id passed as
            // its first format argument.
            ret = string.Format( TextDataManager.Change( "MSG_PHASERESULT_T_TUTORIAL" ), target_phase_id.Value );
            break;
        case CupType.BEGINNER:
            BeginnerCupPhaseData beginner_cup_n_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(target_phase_id.Value);
            if (beginner_cup_n_data != null)
            {
                ret = beginner_cup_n_data.GetPhaseName();
            }
            break;
        }

        return ret;
    }

	/// <summary>
	/// フェーズ情報から「順位(同順位があった場合の順位)」を取得
	/// </summary>
	public int GetRanking(int phase_num)
    {
		// The result is 0 both when the phase's ranking is null and when phase_num matches none of
		// the four PhaseNum cases, so callers cannot tell the two apart.
		int ret = 0;

		// phase_num is cast to BestRecord.PhaseNum without validation, and the four cases map to
		// the four groups of phase_N fields.
		switch( ( BestRecord.PhaseNum)phase_num)
		{
		case BestRecord.PhaseNum.ONE:
			if( this.phase_1_ranking != null ) { ret = phase_1_ranking.Value;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( this.phase_2_ranking != null ) { ret = phase_2_ranking.Value;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( this.phase_3_ranking != null ) { ret = phase_3_ranking.Value;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( this.phase_4_ranking != null ) { ret = phase_4_ranking.Value;}
			break;
		}

		return ret;
	}

    /// <summary>
    /// 現在のフェーズから「順位(同順位があった場合の順位)」を取得
    /// </summary>
    public int GetCurrentRanking()
    {
        // The current phase is derived from master data on every call; see GetCurrentPhase.
        int current_phase = this.GetCurrentPhase();

        return this.GetRanking(current_phase);
    }

    /// <summary>
    /// 勝敗総数を取得する
    /// </summary>
    public int GetGames(int phase_num)
	{
		// The total is computed only when all three counts for the phase are non-null. If any one
		// is null the result is 0, not a partial sum.
		int ret = 0;

		switch( ( BestRecord.PhaseNum)phase_num)
		{
		case BestRecord.PhaseNum.ONE:
			// Example: win 3, lose 1, draw 2 gives 6 games played.
			if( this.phase_1_win != null && this.phase_1_lose != null && this.phase_1_draw != null ) { ret = phase_1_win.Value + phase_1_lose.Value + phase_1_draw.Value;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( this.phase_2_win != null && this.phase_2_lose != null && this.phase_2_draw != null ) { ret = phase_2_win.Value + phase_2_lose.Value + phase_2_draw.Value;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( this.phase_3_win != null && this.phase_3_lose != null && this.phase_3_draw != null ) { ret = phase_3_win.Value + phase_3_lose.Value + phase_3_draw.Value;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( this.phase_4_win != null && this.phase_4_lose != null && this.phase_4_draw != null ) { ret = phase_4_win.Value + phase_4_lose.Value + phase_4_draw.Value;}
			break;
		}

		return ret;
	}

    /// <summary>
    /// 表示用の試合数を取得
    /// 進行度＋１で算出する
    /// 上限時は上限にしている
    /// </summary>
    public int GetDispGameCount(int pahse_num, int max_game_num)
    {
        // This gives the number of the next game to play, which is games played plus one. Example:
        // 3 played with max 5 gives 4. With 5 played and max 5 it gives 6, which the clamp below
        // reduces to 5.
        int ret = this.GetGames(pahse_num) + 1;

        // The clamp makes a finished phase show the last game number rather than one past the
        // maximum.
        if( ret > max_game_num)
        {
            ret = max_game_num;
        }

        return ret;
    }

    /// <summary>
    /// 現在のフェーズの勝敗総数を取得する
    /// </summary>
    public int GetCurrentGames()
    {
        int current_phase = this.GetCurrentPhase();

        return this.GetGames(current_phase);
    }

    /// <summary>
    /// 得点を取得する
    /// </summary>
    public int GetPoints(int phase_num)
	{
		// A null point field and an unrecognised phase number both yield 0.
		int ret = 0;

		switch( ( BestRecord.PhaseNum)phase_num)
		{
		case BestRecord.PhaseNum.ONE:
			if( this.phase_1_point != null ) { ret = phase_1_point.Value;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( this.phase_2_point != null ) { ret = phase_2_point.Value;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( this.phase_3_point != null ) { ret = phase_3_point.Value;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( this.phase_4_point != null ) { ret = phase_4_point.Value;}
			break;
		}

		return ret;
	}

    /// <summary>
    /// 現在のフェーズの得点を取得する
    /// </summary>
    public int GetCurrentPoints()
    {
        int current_phase = this.GetCurrentPhase();

        return this.GetPoints(current_phase);
    }

    /// <summary>
    /// 得失点差を取得する
    /// </summary>
    public int GetGoalDiff(int phase_num)
	{
		// A goal difference can be negative. A null field yields 0, the same as a genuine zero
		// difference.
		int ret = 0;

		switch( ( BestRecord.PhaseNum)phase_num)
		{
		case BestRecord.PhaseNum.ONE:
			if( this.phase_1_goal_diff != null ) { ret = phase_1_goal_diff.Value;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( this.phase_2_goal_diff != null ) { ret = phase_2_goal_diff.Value;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( this.phase_3_goal_diff != null ) { ret = phase_3_goal_diff.Value;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( this.phase_4_goal_diff != null ) { ret = phase_4_goal_diff.Value;}
			break;
		}

		return ret;
	}

    /// <summary>
    /// 現在のフェーズの得失点差を取得する
    /// </summary>
    public int GetCurrentGoalDiff()
    {
        int current_phase = this.GetCurrentPhase();

        return this.GetGoalDiff(current_phase);
    }

    /// <summary>
    /// 勝ち試合数を取得する
    /// </summary>
    public int GetWin(int phase_num)
	{
		// This follows the same pattern as GetPoints: a null field or an unrecognised phase gives
		// 0.
		int ret = 0;

		switch( ( BestRecord.PhaseNum)phase_num)
		{
		case BestRecord.PhaseNum.ONE:
			if( this.phase_1_win != null ) { ret = phase_1_win.Value;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( this.phase_2_win != null ) { ret = phase_2_win.Value;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( this.phase_3_win != null ) { ret = phase_3_win.Value;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( this.phase_4_win != null ) { ret = phase_4_win.Value;}
			break;
		}

		return ret;
	}

    /// <summary>
    /// 現在のフェーズの勝ち試合数を取得する
    /// </summary>
    public int GetCurrentWin()
    {
        int current_phase = this.GetCurrentPhase();

        return this.GetWin(current_phase);
    }

    /// <summary>
    /// 負け試合数を取得する
    /// </summary>
    public int GetLose(int phase_num)
	{
		int ret = 0;

		switch( ( BestRecord.PhaseNum)phase_num)
		{
		case BestRecord.PhaseNum.ONE:
			if( this.phase_1_lose != null ) { ret = phase_1_lose.Value;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( this.phase_2_lose != null ) { ret = phase_2_lose.Value;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( this.phase_3_lose != null ) { ret = phase_3_lose.Value;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( this.phase_4_lose != null ) { ret = phase_4_lose.Value;}
			break;
		}

		return ret;
	}

    /// <summary>
    /// 現在のフェーズで負けた試合数を取得する
    /// </summary>
    public int GetCurrentLose()
    {
        int current_phase = this.GetCurrentPhase();

        return this.GetLose(current_phase);
    }

    /// <summary>
    /// 引き分け試合数を取得する
    /// </summary>
    public int GetDraw(int phase_num)
	{
		int ret = 0;

		switch( ( BestRecord.PhaseNum)phase_num)
		{
		case BestRecord.PhaseNum.ONE:
			if( this.phase_1_draw != null ) { ret = phase_1_draw.Value;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( this.phase_2_draw != null ) { ret = phase_2_draw.Value;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( this.phase_3_draw != null ) { ret = phase_3_draw.Value;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( this.phase_4_draw != null ) { ret = phase_4_draw.Value;}
			break;
		}

		return ret;
	}

    /// <summary>
    /// 現在のフェーズで引き分け試合数を取得する
    /// </summary>
    public int GetCurrentDraw()
    {
        int current_phase = this.GetCurrentPhase();

        return this.GetDraw(current_phase);
    }

    /// <summary>
    /// 結果画面が見られたかどうかを取得する
    /// </summary>
    public int GetResultViewed(int phase_num)
    {
        // This returns the raw stored flag rather than a bool, and null or an unknown phase gives
        // 0. IsResultView instead treats null as viewed, so the two methods disagree on a null
        // flag.
        int ret = 0;

        switch ((BestRecord.PhaseNum)phase_num)
        {
        case BestRecord.PhaseNum.ONE:
            if (this.phase_1_result_viewed != null) { ret = phase_1_result_viewed.Value; }
            break;
        case BestRecord.PhaseNum.TWO:
            if (this.phase_2_result_viewed != null) { ret = phase_2_result_viewed.Value; }
            break;
        case BestRecord.PhaseNum.THREE:
            if (this.phase_3_result_viewed != null) { ret = phase_3_result_viewed.Value; }
            break;
        case BestRecord.PhaseNum.FOUR:
            if (this.phase_4_result_viewed != null) { ret = phase_4_result_viewed.Value; }
            break;
        }

        return ret;
    }

    /// <summary>
    /// 現在のフェーズで結果画面が見られたかどうかを取得する
    /// </summary>
    public int GetCurrentResultViewed()
    {
        int current_phase = this.GetCurrentPhase();

        return this.GetResultViewed(current_phase);
    }

    /// <summary>
	/// 現在のフェーズの消費マッチポイントを取得する
	/// </summary>
	public int GetCurrentMatchPointCost()
	{
		// The cost is 0 when the master row is absent, when the type is tutorial, or when cup_type
		// is none of the listed cases.
		int ret = 0;

		switch( ( CupType)cup_type.Value )
		{
		//.ノーマルカップ
		case CupType.CUP:
			CupPhaseData normal_cup_n_data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(target_phase_id.Value);
			if( normal_cup_n_data != null )
			{
				ret = normal_cup_n_data.match_point_cost;
			}
			break;
		//.レギュレーションカップ
		case CupType.REGULATION:
			RegulationCupPhaseData regulation_cup_n_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(target_phase_id.Value);
			if( regulation_cup_n_data != null )
			{
				ret = regulation_cup_n_data.match_point_cost;
			}
			break;
		//.チャレンジカップ
		case CupType.CHALLENGE:
			// For the challenge type, the cost comes from the schedule row keyed by
			// target_schedule_value. The time zone, end time and game limit methods below read the
			// same row, since none of them looks up a phase row for this type.
			ChallengeCupScheduleData ccup_n_data = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get(target_schedule_value.Value);
			if(ccup_n_data != null)
            {
				ret = ccup_n_data.match_point_cost;
			}
			break;
		case CupType.TUTORIAL :
			ret = 0;
			break;
		case CupType.BEGINNER:
            BeginnerCupPhaseData beginner_cup_n_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(target_phase_id.Value);
            if (beginner_cup_n_data != null)
            {
                ret = beginner_cup_n_data.match_point_cost;
            }
            break;
        }

		return ret;
	}
	
    /// <summary>
    /// 現在のフェーズの時間帯タイプを取得する
    /// </summary>
    public int GetCurrentTimeZoneType()
    {
        // 0 is returned for the tutorial, for an absent master row and for unlisted types, and
        // callers cannot tell these apart from a real time_zone_type of 0.
        int ret = 0;

        switch ((CupType)cup_type.Value)
        {
        //.ノーマルカップ
        case CupType.CUP:
            CupPhaseData normal_cup_n_data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(target_phase_id.Value);
            if (normal_cup_n_data != null)
            {
                ret = normal_cup_n_data.time_zone_type;
            }
            break;
        //.レギュレーションカップ
        case CupType.REGULATION:
            RegulationCupPhaseData regulation_cup_n_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(target_phase_id.Value);
            if (regulation_cup_n_data != null)
            {
                ret = regulation_cup_n_data.time_zone_type;
            }
            break;
        //.チャレンジカップ
        case CupType.CHALLENGE:
            ChallengeCupScheduleData ccup_n_data = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get(target_schedule_value.Value);
            if(ccup_n_data != null)
            {
				ret = ccup_n_data.time_zone_type;
			}
			break;
		case CupType.TUTORIAL:
			break;
        case CupType.BEGINNER:
            BeginnerCupPhaseData beginner_cup_n_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(target_phase_id.Value);
            if (beginner_cup_n_data != null)
            {
                ret = beginner_cup_n_data.time_zone_type;
            }
            break;
        }

        return ret;
    }

	/// <summary>
	/// 現在のフェーズの終了日時を取得する
	/// </summary>
	public string GetCurrentPhaseEndTimeStr()
	{
		// The result starts as null, not empty, so the tutorial and absent-row cases return null
		// and callers must check before using it.
		string ret = null;

		switch( ( CupType)cup_type.Value )
		{
		//.ノーマルカップ
		case CupType.CUP:
			CupPhaseData normal_cup_n_data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(target_phase_id.Value);
			if( normal_cup_n_data != null )
			{
				// end_at is handed back as the raw string from master data, without parsing.
				ret = normal_cup_n_data.end_at;
			}
			break;
		//.レギュレーションカップ
		case CupType.REGULATION:
			RegulationCupPhaseData regulation_cup_n_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(target_phase_id.Value);
			if( regulation_cup_n_data != null )
			{
				ret = regulation_cup_n_data.end_at;
			}
			break;
		//.チャレンジカップ
		case CupType.CHALLENGE:
			ChallengeCupScheduleData ccup_n_data = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get(target_schedule_value.Value);
			if(ccup_n_data != null)
            {
				ret = ccup_n_data.end_at;
			}
			break;
		case CupType.TUTORIAL:
			break;
		case CupType.BEGINNER:
            BeginnerCupPhaseData beginner_cup_n_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(target_phase_id.Value);
            if (beginner_cup_n_data != null)
            {
                // The beginner phase row gives its times through GetBeginnerCupStartEndTime rather
                // than an end_at field. Only the end value is kept here, and the start value is
                // discarded.
                string start_time;
                string end_time;
                beginner_cup_n_data.GetBeginnerCupStartEndTime(out start_time, out end_time);
                ret = end_time;
            }
            break;
        }

		return ret;
	}

    /// <summary>
    /// 現在のフェーズの最大試合数を取得する
    /// </summary>
    public int GetMatchMax()
    {
        // The limit stays 0 when the master row is absent or the type is unlisted.
        int max = 0;

        switch( ( CupType)cup_type.Value )
        {
        //.ノーマルカップ
        case CupType.CUP:
            CupPhaseData normal_cup_n_data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(target_phase_id.Value);
            if( normal_cup_n_data != null )
            {
                max = normal_cup_n_data.max_games;
            }
            break;
        //.レギュレーションカップ
        case CupType.REGULATION:
            RegulationCupPhaseData regulation_cup_n_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(target_phase_id.Value);
            if( regulation_cup_n_data != null )
            {
                max = regulation_cup_n_data.max_games;
            }
            break;
        //.チャレンジカップ
        case CupType.CHALLENGE:
            ChallengeCupScheduleData ccup_n_data = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get(target_schedule_value.Value);
            if(ccup_n_data != null)
            {
                max = ccup_n_data.max_games;
            }
            break;
		case CupType.TUTORIAL :
			// The tutorial limit is a constant on CupScene rather than master data.
			max = CupScene.TUTORIAL_CUP_PHASE_MAX_GAMES;
			break;
		case CupType.BEGINNER:
            BeginnerCupPhaseData beginner_cup_n_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(target_phase_id.Value);
            if (beginner_cup_n_data != null)
            {
                max = beginner_cup_n_data.max_games;
            }
            break;
        }

        return max;
    }

    /// <summary>
    /// 現在のフェーズの最大試合数以上かどうか
    /// </summary>
    public bool IsMatchMax()
    {
        bool ret = false;

        int current_phase = this.GetCurrentPhase();

        // Games played in the current phase are counted through GetGames. If any of the win, lose
        // or draw fields is null this count is 0, so the phase reads as not full.
        int current_game_max = this.GetGames(current_phase);

        switch( ( CupType)cup_type.Value )
        {
        //.ノーマルカップ
        case CupType.CUP:
            CupPhaseData normal_cup_n_data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(target_phase_id.Value);
            if( normal_cup_n_data != null )
            {
                int max = normal_cup_n_data.max_games;
                // >= is used rather than == so that a count already past the limit still reports
                // full. Example: 5 games with max_games 5 gives true, and 4 gives false.
                ret = current_game_max >= max;
            }
            break;
        //.レギュレーションカップ
        case CupType.REGULATION:
            RegulationCupPhaseData regulation_cup_n_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(target_phase_id.Value);
            if( regulation_cup_n_data != null )
            {
                int max = regulation_cup_n_data.max_games;
                ret = current_game_max >= max;
            }
            break;
        //.チャレンジカップ
        case CupType.CHALLENGE:
            ChallengeCupScheduleData ccup_n_data = DataBase.ManagerBase<ChallengeCupScheduleDataManager, ChallengeCupScheduleData>.Get(target_schedule_value.Value);
            if(ccup_n_data != null)
            {
                int max = ccup_n_data.max_games;
                ret = current_game_max >= max;
            }
            break;
        //.チュートリアル
        case CupType.TUTORIAL:
            // For the tutorial this returns false whatever the games played, and GetMatchMax's
            // tutorial constant is not consulted here.
            break;
        //.ビギナーズカップ
        case CupType.BEGINNER:
            BeginnerCupPhaseData beginner_cup_n_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(target_phase_id.Value);
            if (beginner_cup_n_data != null)
            {
                int max = beginner_cup_n_data.max_games;
                ret = current_game_max >= max;
            }
            break;
        }

        return ret;
    }

	/// <summary>
	/// 終了済フェーズのいずれかで脱落していたらtrue
	/// </summary>
	public bool IsLost()
	{
		// This dispatches to a per-type elimination check. The challenge type, the tutorial and
		// any unlisted type all return false.
		bool ret = false;

			switch ((CupType)cup_type.Value)
            {
            //.ノーマルカップ
            case CupType.CUP:
				ret = isLostNormalCup();
				break;
			//.レギュレーションカップ
			case CupType.REGULATION:
				ret = isLostRegulationCup();
				break;
			//.チャレンジカップ
			case CupType.CHALLENGE:
				//.敗退判定はないのでfalse
				break;
			case CupType.TUTORIAL:
				ret = false;
				break;
			case CupType.BEGINNER:
				ret = isLostBeginnerCup();
				break;
			}
		return ret;
	}

	/// <summary>
	/// ノーマルカップ敗退判定
	/// </summary>
	bool isLostNormalCup()
	{
		bool ret = false;
		// The result stays false unless both ids are set, the schedule row exists with
		// world_cup_type equal to 1, and the phase row exists.
		if(target_schedule_value != null && target_phase_id != null)
        {
			int schedle       = target_schedule_value.Value;
			int phase         = target_phase_id.Value;
			CupScheduleData cup_data = DataBase.ManagerBase<CupScheduleDataManager, CupScheduleData>.Get(schedle);
			//.ワールドカップの場合敗退はない
			if(cup_data == null || cup_data.world_cup_type != 1)
            {
				// A schedule whose world_cup_type is not 1, or an absent schedule row, exits with
				// false before any phase data is read.
				return ret;
			}

			// The current phase number comes from this phase row. Earlier phases are then checked
			// against their own rows, fetched by schedule and phase number through
			// CupPhaseDataManager.GetData.
			CupPhaseData cup_phase_data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(phase);
			if(cup_phase_data != null)
			{
				CupPhaseData data_1st_cup  = null;
				CupPhaseData data_2nd_cup  = null;
				CupPhaseData data_3rd_cup  = null;
				CupPhaseData data_4th_cup  = null;

				// In every branch, a ranking of exactly 0 or a ranking above that phase's
				// upper_user_count means eliminated. The ranking fields are int?, so a null
				// ranking compares false in both tests and never counts as eliminated. Earlier
				// phases are checked without looking at their viewed flag, while the current phase
				// is judged only once its result has been viewed.
				switch( ( BestRecord.PhaseNum)cup_phase_data.phase_number )
				{
				case BestRecord.PhaseNum.ONE :
						// Phase one has no earlier phase, so nothing is decided until the phase 1
						// result has been viewed.
						if (IsResultView( 1 ) == true)
						{
							//.1PHの進出数超え値
							data_1st_cup = CupPhaseDataManager.GetData( schedle, 1 );
							//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
							if (phase_1_ranking == 0 || phase_1_ranking > data_1st_cup.upper_user_count)
							{
								ret = true;
							}
						}                        
						break;
				// Example: in phase two with phase_1_ranking 12 and a phase 1 upper_user_count of
				// 10, ret becomes true at once and phase 2 is not examined. With a ranking of 8,
				// the phase 2 ranking is checked only if its result was viewed.
				case BestRecord.PhaseNum.TWO :

					//.1PHの進出数超え値
					data_1st_cup = CupPhaseDataManager.GetData( schedle, 1 );
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					if( phase_1_ranking == 0 ||  phase_1_ranking > data_1st_cup.upper_user_count)
					{
						ret = true;
					}
				            
					if (ret == false && IsResultView(2) == true )
					{
						//.2PHの進出数超え値
						data_2nd_cup = CupPhaseDataManager.GetData( schedle, 2 );
						//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
						if( phase_2_ranking == 0 || phase_2_ranking > data_2nd_cup.upper_user_count)
						{
							ret = true;
						}
					}
					break;
					// The else-if chain stops at the first earlier phase that eliminates. The
					// current phase 3 is checked only if none did and its result has been viewed.
					case BestRecord.PhaseNum.THREE :
					//.3PH
					data_1st_cup = CupPhaseDataManager.GetData( schedle, 1 );
					data_2nd_cup = CupPhaseDataManager.GetData( schedle, 2 );
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					if( phase_1_ranking == 0 || phase_1_ranking > data_1st_cup.upper_user_count)
					{
						ret = true;
					}
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					else if( phase_2_ranking == 0 ||  phase_2_ranking > data_2nd_cup.upper_user_count)
					{
						ret = true;
					}
				            
					if (ret == false && IsResultView(3) == true )
					{
						//.3PHの
						data_3rd_cup = CupPhaseDataManager.GetData( schedle, 3 );
						//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
						if( phase_3_ranking == 0 || phase_3_ranking > data_3rd_cup.upper_user_count)
						{
							ret = true;
						}
					}
					break;
					// Phase four follows the same shape: phases one to three are checked without
					// their viewed flags, and phase four is gated by its own flag.
					case BestRecord.PhaseNum.FOUR :
					//.4PH
					data_1st_cup = CupPhaseDataManager.GetData( schedle, 1 );
					data_2nd_cup = CupPhaseDataManager.GetData( schedle, 2 );
					data_3rd_cup = CupPhaseDataManager.GetData( schedle, 3 );

					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					if( phase_1_ranking == 0 || phase_1_ranking > data_1st_cup.upper_user_count)
					{
						ret = true;
					}
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					else if( phase_2_ranking == 0 ||  phase_2_ranking > data_2nd_cup.upper_user_count)
					{
						ret = true;
					}

					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					else if( phase_3_ranking == 0 || phase_3_ranking > data_3rd_cup.upper_user_count)
					{
						ret = true;
					}

					if (ret == false && IsResultView(4) == true )
					{
						//.4PHの進出数超え値
						data_4th_cup = CupPhaseDataManager.GetData( schedle, 4 );
						//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
						if( phase_4_ranking == 0 || phase_4_ranking > data_4th_cup.upper_user_count)
						{
							ret = true;
						}
					}
				break;
                }
			}
        }

		return ret;
	}

	/// <summary>
	/// レギュレーションカップ敗退判定
	/// </summary>
	bool isLostRegulationCup()
	{
		// This follows the same rules as the normal cup check but uses
		// RegulationCupPhaseDataManager and has no schedule-level gate. Any regulation record with
		// both ids and a phase row can therefore be judged eliminated.
		bool ret = false;
		if(target_schedule_value != null && target_phase_id != null)
        {
			int schedle       = target_schedule_value.Value;
			int phase         = target_phase_id.Value;
			// The current phase row is looked up by target_phase_id, while earlier phases are
			// fetched by schedule and phase number.
			RegulationCupPhaseData cup_phase_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(phase);
			if(cup_phase_data != null)
			{
				RegulationCupPhaseData data_1st_cup  = null;
				RegulationCupPhaseData data_2nd_cup  = null;
				RegulationCupPhaseData data_3rd_cup  = null;
				RegulationCupPhaseData data_4th_cup  = null;

				// The ranking tests handle values the same way as the normal cup: a ranking of 0
				// eliminates, and a null ranking does not.
				switch( ( BestRecord.PhaseNum)cup_phase_data.phase_number )
				{
				case BestRecord.PhaseNum.ONE :
						if (IsResultView( 1 ) == true)
						{
							//.1PHの進出数超え値
							data_1st_cup = RegulationCupPhaseDataManager.GetData( schedle, 1 );
							//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
							if (phase_1_ranking == 0 || phase_1_ranking > data_1st_cup.upper_user_count)
							{
								ret = true;
							}
						}                        
						break;
				case BestRecord.PhaseNum.TWO :

					//.1PHの進出数超え値
					data_1st_cup = RegulationCupPhaseDataManager.GetData( schedle, 1 );
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					if( phase_1_ranking == 0 ||  phase_1_ranking > data_1st_cup.upper_user_count)
					{
						ret = true;
					}
				            
					// The current phase two is judged only if phase one did not already eliminate
					// and the phase 2 result has been viewed.
					if (ret == false && IsResultView(2) == true )
					{
						//.2PHの進出数超え値
						data_2nd_cup = RegulationCupPhaseDataManager.GetData( schedle, 2 );
						//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
						if( phase_2_ranking == 0 || phase_2_ranking > data_2nd_cup.upper_user_count)
						{
							ret = true;
						}
					}
					break;
					case BestRecord.PhaseNum.THREE :
					//.3PH
					data_1st_cup = RegulationCupPhaseDataManager.GetData( schedle, 1 );
					data_2nd_cup = RegulationCupPhaseDataManager.GetData( schedle, 2 );
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					if( phase_1_ranking == 0 || phase_1_ranking > data_1st_cup.upper_user_count)
					{
						ret = true;
					}
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					else if( phase_2_ranking == 0 ||  phase_2_ranking > data_2nd_cup.upper_user_count)
					{
						ret = true;
					}
				            
					if (ret == false && IsResultView(3) == true )
					{
						//.3PHの
						data_3rd_cup = RegulationCupPhaseDataManager.GetData( schedle, 3 );
						//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
						if( phase_3_ranking == 0 || phase_3_ranking > data_3rd_cup.upper_user_count)
						{
							ret = true;
						}
					}
					break;
					case BestRecord.PhaseNum.FOUR :
					//.4PH
					data_1st_cup = RegulationCupPhaseDataManager.GetData( schedle, 1 );
					data_2nd_cup = RegulationCupPhaseDataManager.GetData( schedle, 2 );
					data_3rd_cup = RegulationCupPhaseDataManager.GetData( schedle, 3 );

					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					if( phase_1_ranking == 0 || phase_1_ranking > data_1st_cup.upper_user_count)
					{
						ret = true;
					}
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					else if( phase_2_ranking == 0 ||  phase_2_ranking > data_2nd_cup.upper_user_count)
					{
						ret = true;
					}

					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					else if( phase_3_ranking == 0 || phase_3_ranking > data_3rd_cup.upper_user_count)
					{
						ret = true;
					}

					if (ret == false && IsResultView(4) == true )
					{
						//.4PHの進出数超え値
						data_4th_cup = RegulationCupPhaseDataManager.GetData( schedle, 4 );
						//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
						if( phase_4_ranking == 0 || phase_4_ranking > data_4th_cup.upper_user_count)
						{
							ret = true;
						}
					}
				break;
                }
			}
		}


		return ret;
	}

	/// <summary>
	/// ビギナーズカップ
	/// </summary>
	bool isLostBeginnerCup()
	{
		// This uses BeginnerCupPhaseDataManager with the same ranking rules, but only phases one
		// and two have branches. A current phase of three or four leaves the result false.
		bool ret = false;
		if(target_schedule_value != null && target_phase_id != null)
        {
			int schedle       = target_schedule_value.Value;
			int phase         = target_phase_id.Value;
			BeginnerCupPhaseData cup_phase_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(phase);
			if(cup_phase_data != null)
			{
				BeginnerCupPhaseData data_1st_cup  = null;
				BeginnerCupPhaseData data_2nd_cup  = null;
				switch( ( BestRecord.PhaseNum)cup_phase_data.phase_number )
				{
				case BestRecord.PhaseNum.ONE :
						if (IsResultView( 1 ) == true)
						{
							//.1PHの進出数超え値
							data_1st_cup = BeginnerCupPhaseDataManager.GetData( schedle, 1 );
							//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
							if (phase_1_ranking == 0 || phase_1_ranking > data_1st_cup.upper_user_count)
							{
								ret = true;
							}
						}                        
						break;
				case BestRecord.PhaseNum.TWO :

					//.1PHの進出数超え値
					data_1st_cup = BeginnerCupPhaseDataManager.GetData( schedle, 1 );
					//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
					if( phase_1_ranking == 0 ||  phase_1_ranking > data_1st_cup.upper_user_count)
					{
						ret = true;
					}
				            
					// As in the other cups, phase two is judged only after phase one passes and
					// its own result has been viewed.
					if (ret == false && IsResultView(2) == true )
					{
						//.2PHの進出数超え値
						data_2nd_cup = BeginnerCupPhaseDataManager.GetData( schedle, 2 );
						//.順位項目がない、もしくは進出数を超えた順位いたら敗退確定
						if( phase_2_ranking == 0 || phase_2_ranking > data_2nd_cup.upper_user_count)
						{
							ret = true;
						}
					}
					break;				
                }
			}
        }

		return ret;
	}
	
	/// <summary>
	/// 現在のフェーズを取得
	/// </summary>
	public int GetCurrentPhase()
	{
		// The phase defaults to one, which is what the challenge type, an absent phase row and
		// unlisted types return.
		int phase_num = ( int)BestRecord.PhaseNum.ONE;

		switch( ( CupType)cup_type.Value )
		{
		case CupType.CUP:

			CupPhaseData data = DataBase.ManagerBase<CupPhaseDataManager, CupPhaseData>.Get(target_phase_id.Value);
			if( data != null )
			{
				// phase_number from the master row is returned as is, without being checked
				// against the four PhaseNum values. The per-phase getters return 0 for any other
				// value.
				phase_num = data.phase_number;
			}
			break;
            case CupType.REGULATION:
                RegulationCupPhaseData regulation_cup_phase_data = DataBase.ManagerBase<RegulationCupPhaseDataManager, RegulationCupPhaseData>.Get(target_phase_id.Value);
			if( regulation_cup_phase_data != null )
			{
				phase_num = regulation_cup_phase_data.phase_number;
			}
			break;
            case CupType.CHALLENGE:
                break;
            case CupType.TUTORIAL:
                phase_num = (int)BestRecord.PhaseNum.ONE;
                // The tutorial phase comes from the user's global tutorial progress rather than
                // from this record. At or past CupScene.TUTORIAL_STATUS_CUP_2_1 it is phase two,
                // and below it phase one.
                if (GameStateManager.mUserData.mValue.tutorial_status >= CupScene.TUTORIAL_STATUS_CUP_2_1)
                {
                    phase_num = (int)BestRecord.PhaseNum.TWO;
                }
                break;
            case CupType.BEGINNER:
                BeginnerCupPhaseData beginner_cup_phase_data = DataBase.ManagerBase<BeginnerCupPhaseDataManager, BeginnerCupPhaseData>.Get(target_phase_id.Value);
                if (beginner_cup_phase_data != null)
                {
                    phase_num = beginner_cup_phase_data.phase_number;
                }
                break;
        }

		return phase_num;
	}

	/// <summary>
	/// 結果画面が見られているかどうか
	/// </summary>
	public bool IsResultView( int phase_num )
	{
		// The default is true, so a null flag or an unlisted phase number counts as viewed, and
		// the elimination checks then go on to judge that phase.
		bool ret = true;
		switch( ( BestRecord.PhaseNum)phase_num )
		{
		case BestRecord.PhaseNum.ONE:
			// Only the exact value 1 means viewed; 0 or any other stored value means not viewed.
			if( phase_1_result_viewed != null) { ret = phase_1_result_viewed.Value == 1;}
			break;
		case BestRecord.PhaseNum.TWO:
			if( phase_2_result_viewed != null) { ret = phase_2_result_viewed.Value == 1;}
			break;
		case BestRecord.PhaseNum.THREE:
			if( phase_3_result_viewed != null) { ret = phase_3_result_viewed.Value == 1;}
			break;
		case BestRecord.PhaseNum.FOUR:
			if( phase_4_result_viewed != null) { ret = phase_4_result_viewed.Value == 1;}
			break;
		}
		return ret;
	}
}
