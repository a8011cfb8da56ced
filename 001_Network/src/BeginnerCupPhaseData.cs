/*
 * Holds one phase row of a beginner cup, filled through SerializeHelper in the serialization
 * constructor. GetPhaseName fills a "$phase_name" placeholder in the stored name, using the
 * current user's hometown and the phase tables. GetBeginnerCupStartEndTime turns the stored start
 * and end clock times into today's window, in the phase's time zone type.
 */
using System;

// data
[Serializable]
public class BeginnerCupPhaseData : DataBase.DataBasis {
    // フィールド
    public readonly int id = 0;									//id: @ID,
    public readonly int beginner_cup_schedule_id = 0;			//beginner_cup_schedule_id: @BeginnerCupScheduleID,
    public readonly int phase_number = 0;						//phase_number: @PhaseNumber,
    public readonly string name = default(string);				//name: @Name,
    public readonly int max_games = 0;							//max_games: @MaxGames,
    public readonly int group_user_count = 0;					//group_user_count: @GroupUserCount,
    public readonly int stadium_type = 0;						//stadium_type: @StadiumType,
    public readonly int upper_user_count = 0;					//upper_user_count: @UpperUserCount,
    public readonly int beginner_cup_phase_award_group = 0;		//beginner_cup_phase_award_group: @BeginnerCupPhaseAwardGroup,
    public readonly int match_point_cost = 0;					//match_point_cost: @MatchPointCost,
    public readonly int award_win_footballer_exp = 0;			//award_win_footballer_exp: @AwardWinFootballerExp,
    public readonly int award_lose_footballer_exp = 0;			//award_lose_footballer_exp: @AwardLoseFootballerExp,
    public readonly int award_draw_footballer_exp = 0;			//award_draw_footballer_exp: @AwardDrawFootballerExp,
    public readonly int time_zone_type = 0;						//time_zone_type: @TimeZoneType,
    public readonly string start_time = default(string);			//start_time: @StartTime,
    public readonly string end_time = default(string);			//end_time: @EndTime,

    // コンストラクタ
    private BeginnerCupPhaseData() { }

    /// <summary>
    /// This is the only way rows are built, since the parameterless constructor is private;
    /// SerializeHelper fills the readonly fields.
    /// </summary>
    protected BeginnerCupPhaseData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        SerializeHelper.Constructor(this, info, context);
    }

    /// <summary>
    /// Returns name unchanged when it is null or empty, or when no user data is loaded. Otherwise
    /// it maps phase_number plus the user's hometown_id to a phase id, and puts that phase's name
    /// in place of "$phase_name".
    /// </summary>
    public string GetPhaseName() {
        string phase_name = name;
        if (!string.IsNullOrEmpty(phase_name)) {
            UserData userData = GameStateManager.mUserData.mValue;
            if (userData != null) {
                int phase_id = PhaseGroupsDataManager.GetPhaseId(phase_number, userData.hometown_id);
                var phase_data = PhasesDataManager.Get(phase_id);
                phase_name = phase_name.Replace("$phase_name", phase_data.name);
            }
        }
        return phase_name;
    }

    public void GetBeginnerCupStartEndTime(out string start_date_str, out string end_date_str) {
        // Only the hour, minute and second of start_time and end_time are used; whatever date they
        // carry is dropped.
        DateTime start_time_date = DateTime.Parse(start_time);
        DateTime end_time_date = DateTime.Parse(end_time);
        DateTime nowDateTime = GameStateManager.GetTimeZoneTypeTime(time_zone_type);
        // The date part comes from the current time in this phase's time zone type, so both ends
        // are placed on that day.
        DateTime start_date = new DateTime(nowDateTime.Year, nowDateTime.Month, nowDateTime.Day, start_time_date.Hour, start_time_date.Minute, start_time_date.Second);
        DateTime end_date = new DateTime(nowDateTime.Year, nowDateTime.Month, nowDateTime.Day, end_time_date.Hour, end_time_date.Minute, end_time_date.Second);
        // An end clock time earlier than the start means the window crosses midnight, so the end
        // moves to the next day. Example: start 22:00 and end 02:00 give today 22:00 to tomorrow
        // 02:00. Equal times give zero seconds and stay on the same day.
        if ((end_date - start_date).TotalSeconds < 0) {
            end_date = end_date.AddDays(1);
        }

        // DateTime.ToString() with no format uses the current culture's default date and time
        // pattern.
        start_date_str = start_date.ToString();
        end_date_str = end_date.ToString();
    }
}
