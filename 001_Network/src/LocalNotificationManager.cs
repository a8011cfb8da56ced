/*
 * Schedules and cancels the game's local notifications: stamina recovery, comeback reminders,
 * abroad end times, and cup entry, opening, phase-end and cup-end notices. All of them go through
 * a BindLocalNotification that the constructor creates. The constructor loads message texts and
 * intervals from TextDataManager and GameConstantDataManager, and on first run it writes default
 * receive-window settings to SaveDataManager. registAll works out each delay and passes it through
 * calcFixSpan so that it lands inside the user's receive window, then hands the ID, the delay in
 * seconds and the text to regist. IDs are division_id * 100 plus a NotificationType value, or plus
 * 35 + slot for abroad entries, and cancelAll and abroadAllCancel walk the same ID scheme to
 * remove them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ローカル通知の管理クラスです。
/// </summary>
public class LocalNotificationManager
{
    /// <summary>
    /// Values stored in SaveDataManager.Data.m_LocalNotificationFlag. 0 means the defaults have not
    /// been applied yet, and initialize replaces it. registAll stops only on FLAG_OFF (2), so both
    /// 0 and 1 let notifications be registered.
    /// </summary>
    public static int FLAG_INITIALIZE { get { return 0; } }
    public static int FLAG_ON         { get { return 1; } }
    public static int FLAG_OFF        { get { return 2; } }
	/// <summary>
	/// Multiplier that puts the division in the hundreds of each notification ID: division 3 with
	/// MATCH_COST (1) gives 301. Abroad IDs 35 + slot stay below 100 only while there are at most
	/// 65 slots.
	/// </summary>
	private static int DIVISION_IDENTIFER  { get { return 100; } }
	/// <summary>
	/// Evaluates to 31, the last value of the CUP_ENTRY_END_BEFORE_1HOUR range.
	/// </summary>
	private static int CUP_ENTRY_TYPE_MAX  { get { return (int)LocalNotificationManager.NotificationType.CUP_ENTRY_END_BEFORE_1HOUR_10; } }
    /// <summary>
    /// Each value is the low part of a notification ID. The numbered ranges hold ten slots each:
    /// COMEBACK 2 to 11, CUP_ENTRY_START 12 to 21 and CUP_ENTRY_END_BEFORE_1HOUR 22 to 31. END (35)
    /// is the base that getAbroadIndex adds abroad slot numbers to.
    /// </summary>
    public enum NotificationType
    {
        TRAINING_COST                   = 0,
        MATCH_COST                      = 1,
        COMEBACK_1                      = 2,
        COMEBACK_2                      = 3,
        COMEBACK_3                      = 4,
        COMEBACK_4                      = 5,
        COMEBACK_5                      = 6,
        COMEBACK_6                      = 7,
        COMEBACK_7                      = 8,
        COMEBACK_8                      = 9,
        COMEBACK_9                      = 10,
        COMEBACK_10                     = 11,
        CUP_ENTRY_START_1               = 12,
        CUP_ENTRY_START_2               = 13,
        CUP_ENTRY_START_3               = 14,
        CUP_ENTRY_START_4               = 15,
        CUP_ENTRY_START_5               = 16,
        CUP_ENTRY_START_6               = 17,
        CUP_ENTRY_START_7               = 18,
        CUP_ENTRY_START_8               = 19,
        CUP_ENTRY_START_9               = 20,
        CUP_ENTRY_START_10              = 21,
        CUP_ENTRY_END_BEFORE_1HOUR_1    = 22,
        CUP_ENTRY_END_BEFORE_1HOUR_2    = 23,
        CUP_ENTRY_END_BEFORE_1HOUR_3    = 24,
        CUP_ENTRY_END_BEFORE_1HOUR_4    = 25,
        CUP_ENTRY_END_BEFORE_1HOUR_5    = 26,
        CUP_ENTRY_END_BEFORE_1HOUR_6    = 27,
        CUP_ENTRY_END_BEFORE_1HOUR_7    = 28,
        CUP_ENTRY_END_BEFORE_1HOUR_8    = 29,
        CUP_ENTRY_END_BEFORE_1HOUR_9    = 30,
        CUP_ENTRY_END_BEFORE_1HOUR_10   = 31,
        CUP_OPEN                        = 32,
        CUP_PHASE_END_BEFORE_1HOUR      = 33,
        CUP_END_BEFORE_1HOUR            = 34,
        END                             
    }

    /// <summary>
    /// Minutes subtracted from an entry close time to get its notice time. The value is also passed
    /// to the schedule managers when they list upcoming entry ends. With 60, a close at 20:00 is
    /// announced at 19:00.
    /// </summary>
    private static readonly int cupEntryEndBefore1HourNotificationTime = 60;   //大会エントリー締め切り1時間前通知の分時間（分表記）
    /// <summary>
    /// Minutes subtracted from a non-final phase's end_at in registPhaseEndBefore1HourCheck.
    /// </summary>
    private static readonly int cupPhaseEndBefore1HourNotificationTime = 60;    //大会フェーズ終了1時間前通知の分時間（分表記）
    /// <summary>
    /// Minutes subtracted from the final phase's end_at in registCupEndBefore1HourCheck.
    /// </summary>
    private static readonly int cupEndBefore1HourNotificationTime = 60;         //大会終了1時間前通知の分時間（分表記）

    /// <summary>
    /// Platform binding that every regist and cancel call goes through. It is created in the
    /// constructor with the notification title text.
    /// </summary>
    private BindLocalNotification bindLocalNotification;

    /// <summary>
    /// 練習不足の復帰通知回数
    /// </summary>
    private int comebackNotificationCount;

    /// <summary>
    /// 練習不足の復帰通知の待ち時間
    /// </summary>
    private int[] comebackNotificationInterval;



    /// <summary>
    /// 練習不足の復帰通知文言
    /// </summary>
    string[] comebackNotificationMessage;

    /// <summary>
    /// 練習コスト回復文言
    /// </summary>
    string trainingCostNotificationMessage = string.Empty;

    /// <summary>
    /// 試合コスト回復文言
    /// </summary>
    string matchCostNotificationMessage = string.Empty;

    /// <summary>
    /// 留学通知文言
    /// </summary>
    string abroadMessage = string.Empty;

    /// <summary>
    /// 大会エントリー開始通知文言
    /// </summary>
    string cupEntryStartNotificationMessage = string.Empty;

    /// <summary>
    /// 大会エントリー終了1時間前通知文言
    /// </summary>
    string cupEntryEndBefore1HourNotificationMessage = string.Empty;

    /// <summary>
    /// 大会開始（フェーズ開始）通知文言
    /// </summary>
    string cupOpenNotificationMessage = string.Empty;

    /// <summary>
    /// 大会フェーズ終了1時間前通知文言
    /// </summary>
    string cupPhaseEndBefore1HourNotificationMessage = string.Empty;

    /// <summary>
    /// 大会終了1時間前通知文言
    /// </summary>
    string cupEndBefore1HourNotificationMessage = string.Empty;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public LocalNotificationManager()
    {
        // The binding has to exist before initialize runs, because regist and cancel use it
        // without a null check.
        bindLocalNotification = new BindLocalNotification( TextDataManager.Change("MSG_TITLE_01_01") );
        // Loads texts, comeback intervals and first-run defaults. initialize catches every
        // exception itself, so construction finishes even when the game data is missing.
        initialize();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void initialize()
    {
        // An exception from any data manager call below sends control to the catch block. That
        // block falls back to empty texts and zero comebacks instead of letting construction fail.
        try
        {
            // Number of comeback reminders. It sizes both arrays below and bounds the comeback
            // loop in registAll.
            comebackNotificationCount = GameConstantDataManager.Get( "COMEBACK_NOTIFICATION_INTERVAL_COUNT" ).intValue;
            trainingCostNotificationMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL1" );
            matchCostNotificationMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL2" );

            // The arrays are parallel: entry i holds the delay in days and the text for the
            // (i+1)-th comeback notice.
            comebackNotificationInterval = new int[comebackNotificationCount];
            comebackNotificationMessage = new string[comebackNotificationCount];
            for( int i = 0; i < comebackNotificationCount; i++ )
            {
                // Constant keys are 1-based and message keys start at LOCAL3. So i = 0 reads
                // COMEBACK_NOTIFICATION_INTERVAL_1 and MSG_PUSH_T_LOCAL3, and i = 1 reads _2 and
                // LOCAL4.
                comebackNotificationInterval[i] = GameConstantDataManager.Get( "COMEBACK_NOTIFICATION_INTERVAL_" + ( i + 1 ) ).intValue;
                comebackNotificationMessage[i] = TextDataManager.Change( "MSG_PUSH_T_LOCAL" + ( i + 3 ) );
            }

            abroadMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL9" );

            cupEntryStartNotificationMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL10" );
            cupEntryEndBefore1HourNotificationMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL11" );
            cupOpenNotificationMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL12" );
            cupPhaseEndBefore1HourNotificationMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL13" );
            cupEndBefore1HourNotificationMessage = TextDataManager.Change( "MSG_PUSH_T_LOCAL14" );

            // Defaults are applied only while the flag still holds FLAG_INITIALIZE (0). Once they
            // are written and saved, later constructions leave the user's own settings alone.
            if( SaveDataManager.Data.m_LocalNotificationFlag == ( int )LocalNotificationManager.FLAG_INITIALIZE )
            {
                SaveDataManager.Data.m_LocalNotificationFlag            = GameConstantDataManager.Get( "LOCAL_NOTIFICATION_DEFAULT_FLAG" ).intValue;

                // Default times are encoded as HHMM integers, so 930 gives hour 9 and minute 30.
                // The hour is capped at 23 and the minute at 55, so 2460 becomes 23:55. The cap
                // keeps getDateTime from parsing an invalid time.
                int startTime                                           = GameConstantDataManager.Get( "LOCAL_NOTIFICATION_DEFAULT_START_TIME" ).intValue;
                SaveDataManager.Data.m_LocalNotificationStartHour       = Math.Min( startTime / 100, 23 );
                SaveDataManager.Data.m_LocalNotificationStartMinute     = Math.Min( startTime % 100, 55 );

                int endTime                                             = GameConstantDataManager.Get( "LOCAL_NOTIFICATION_DEFAULT_END_TIME" ).intValue;
                SaveDataManager.Data.m_LocalNotificationEndHour         = Math.Min( endTime / 100, 23 );
                SaveDataManager.Data.m_LocalNotificationEndMinute       = Math.Min( endTime % 100, 55 );

                // Saving here stops the defaults from being applied again on the next start.
                SaveDataManager.Save();
            }
        }
        catch (Exception)
        {
            // Fallback when any load fails. A comebackNotificationCount of 0 keeps registAll from
            // indexing the null arrays, and the empty texts make regist skip those notices.
            comebackNotificationCount               = 0;
            trainingCostNotificationMessage         = string.Empty;
            matchCostNotificationMessage            = string.Empty;
            comebackNotificationInterval            = null;
            comebackNotificationMessage             = null;
            cupEntryStartNotificationMessage        = string.Empty;
            cupEntryEndBefore1HourNotificationMessage = string.Empty;
            cupOpenNotificationMessage              = string.Empty;
            cupPhaseEndBefore1HourNotificationMessage = string.Empty;
            cupEndBefore1HourNotificationMessage    = string.Empty;

            // Flag 0 keeps registration enabled and makes the next construction try the defaults
            // again. These values are set in memory only; no Save call follows.
            SaveDataManager.Data.m_LocalNotificationFlag            = 0;
            // Start and end both at 9:00 make calcFixSpan leave almost every delay unchanged. Only
            // a target between 9:00:00 and 9:00:01 would be moved, because the start carries
            // second 1.
            SaveDataManager.Data.m_LocalNotificationStartHour       = 9;
            SaveDataManager.Data.m_LocalNotificationStartMinute     = 0;
            SaveDataManager.Data.m_LocalNotificationEndHour         = 9;
            SaveDataManager.Data.m_LocalNotificationEndMinute       = 0;
        }

    }

    /// <summary>
    /// 通知タイプの取得
    /// </summary>
    /// <param name="index">インデックス</param>
    /// <returns></returns>
    private int getCombackNotificationType(int index)
    {
        // Maps a 0-based comeback index onto COMEBACK_1 to COMEBACK_10, so index 3 gives 5
        // (COMEBACK_4). Any index outside 0 to 9, such as 10 or -1, falls back to COMEBACK_1's
        // value 2.
        int type = index + (int)LocalNotificationManager.NotificationType.COMEBACK_1;
        if( type < (int)LocalNotificationManager.NotificationType.COMEBACK_1 || type > (int)LocalNotificationManager.NotificationType.COMEBACK_10 )
        {
            return (int)LocalNotificationManager.NotificationType.COMEBACK_1;
        }

        return type;
    }

    /// <summary>
    /// 留学通知のインデックスを取得
    /// インデックスが0から始まるので、
    /// 他の通知と番号が重ならないよう
    /// LocalNotificationManager.NotificationTypeのENDを起点にした番号を使う。
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private int getAbroadIndex(int index)
    {
        // Index 0 gives 35 and index 2 gives 37. registAll and abroadAllCancel add division_id *
        // 100 on top of this.
        return (int)LocalNotificationManager.NotificationType.END + index;
    }

    /// <summary>
    /// Registers every notification that applies to userData in one pass: stamina recovery,
    /// comebacks, abroad end times, then cup notices. Each delay goes through calcFixSpan and is
    /// cut to whole seconds by the int cast. Nothing happens for null userData or when the flag is
    /// FLAG_OFF.
    /// </summary>
    public void registAll( UserData userData )
    {
        if (userData == null)
        {
            return;
        }

        if( SaveDataManager.Data.m_LocalNotificationFlag == LocalNotificationManager.FLAG_OFF )
        {
            return;
        }

        // Looked up only for the name suffix; the IDs use userData.division_id directly.
        DivisionData divisionData = DivisionDataManager.Get( userData.division_id );

        string divisionName = string.Empty;
        if (!GameStateManager.IsDisableDivision)
        {
            // Produces a suffix such as "(name)". It is appended to the stamina, comeback and
            // abroad texts but not to the cup texts.
            divisionName = "(" + divisionData.name + ")";
        }

        TimeSpan targetSpan = TimeSpan.Zero;
        TimeSpan fixSpan = TimeSpan.Zero;

        // A recovery notice is registered only while the point is below its maximum; a full gauge
        // schedules nothing new.
        if( userData.training_point < userData.training_point_max )
        {
            // Example: 1800 seconds to recover, with now + 30 minutes inside the receive window,
            // gives a 1800-second delay under ID division_id * 100 + 0.
            targetSpan = TimeSpan.FromSeconds( userData.seconds_to_recover_training_point );
            fixSpan = calcFixSpan( targetSpan );
            regist( userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + ( int )NotificationType.TRAINING_COST, ( int )fixSpan.TotalSeconds, trainingCostNotificationMessage + divisionName );
        }


        if( userData.match_point < userData.match_point_max )
        {
            targetSpan = TimeSpan.FromSeconds( userData.seconds_to_recover_match_point );
            fixSpan = calcFixSpan( targetSpan );
            regist( userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + ( int )NotificationType.MATCH_COST, ( int )fixSpan.TotalSeconds, matchCostNotificationMessage + divisionName );
        }

        // Each comeback notice is scheduled its configured number of days from now, each under its
        // own COMEBACK_n ID from getCombackNotificationType.
        for( int i = 0; i < comebackNotificationCount; i++ )
        {
            targetSpan = TimeSpan.FromDays( comebackNotificationInterval[i] );
            fixSpan = calcFixSpan( targetSpan );
            regist( userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + getCombackNotificationType( i ), ( int )fixSpan.TotalSeconds, comebackNotificationMessage[i] + divisionName );
        }

        // All abroad slots are cancelled before registering again, so an end time that has left
        // the list leaves no old notice behind.
        if( SaveDataManager.Data.m_AbroadEndList != null )
        {
            abroadAllCancel( userData );
            int i = 0;
            // i advances only for end times still in the future. Past entries therefore take no
            // slot, and the live ones get consecutive IDs from 35 upward. The stored times are
            // compared with DateTime.Now, which is local time.
            foreach (DateTime time in SaveDataManager.Data.m_AbroadEndList)
            {
                DateTime now = DateTime.Now;
                if (time > now)
                {
                    targetSpan = (time - now);
                    fixSpan = calcFixSpan(targetSpan);
                    regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + getAbroadIndex(i), (int)fixSpan.TotalSeconds, abroadMessage + divisionName);
                    i++;
                }
            }
        }

        // --- 大会通知 ------
        bool seenPhase2End = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_BEGINNERS_CUP_PHASE_2_END");

        // Cup notices are skipped entirely until the tutorial event flag for the end of beginners
        // cup phase 2 is set.
        if (seenPhase2End)  //チュートリアル必須イベントをクリアしているか
        {
            // List of cups the user has entered. A null list is treated the same as having no
            // entry.
            List<CurrentCup> cup_data = GameStateManager.GetEntryCupData();// カップが複数になっても、引数を変えるだけで対応可能

            bool opend_flag = false;
            if (cup_data != null)
            {
                foreach (CurrentCup waiwai in cup_data)
                {
                    // Any cup with cup_type 1 or 2 counts as an active entry. One such cup
                    // switches the whole cup section from entry reminders to opening, phase-end
                    // and cup-end notices.
                    if (waiwai.cup_type == 1 || waiwai.cup_type == 2)
                    {
                        //大会エントリー中である
                        opend_flag = true;
                    }
                }
            }

            // Without an entry, the user is told when entry opens or is about to close. With one,
            // the notices follow that cup's phases instead. The two groups never run in the same
            // call.
            if (!opend_flag)
            {
                registCupEntryStartCheck( userData ) ;
                registCupEntryEndBefore1HourCheck( userData );
            }
            else
            {
                registCupOpeningCheck(userData, cup_data);                 //予約エントリー中の大会が（１つでも）開催されるのを通知
                registPhaseEndBefore1HourCheck( userData, cup_data );       //予約エントリー中の大会が（１つでも）現在フェーズ終了1時間前以内になるのを通知
                registCupEndBefore1HourCheck( userData, cup_data );         //予約エントリー中の大会が（１つでも）終了1時間前以内になるのを通知
            }
        }
    }

    /// <summary>
    /// ローカル通知のチェック　大会エントリー開始を通知
    /// </summary>
    /// <param name="userData"></param>
    private void registCupEntryStartCheck( UserData userData )
    {
        int type_add = 0;                                                   // 複数通知の場合に加算すうちのtype ※必ずローカル通知をSaveDataManager上のLocalNotificationManager.NotificationTypeに準じた番号になるようにすること！ユーザーの変更により、重複しないよう注意！
        // Holds the name of the schedule registered last. Only a schedule with the same name as
        // the one just registered is skipped, so duplicates that are not next to each other are
        // still registered.
        string notification_ok_chk_flag = null;
        // Schedules are looked up by the division in GameStateManager.mUserData, while the IDs
        // below use the division of the userData argument.
        List<CupScheduleData> next_entry_start_list = CupScheduleDataManager.GetNextCupEntryStartList( GameStateManager.mUserData.mValue.division_id );
        foreach (CupScheduleData waiwai in next_entry_start_list)
        {
            if (notification_ok_chk_flag == waiwai.name)           //今回の大会スケジュールのnameがこれまで用意した予約と被らないか
            {
                //被った
            }
            else
            {
                DateTime current = GameStateManager.GetCurrentTime();

                // entry_start_at is parsed with DateTime.Parse and converted by time_zone_type
                // before it is compared with GameStateManager.GetCurrentTime().
                DateTime entry_start = DateTime.Parse(waiwai.entry_start_at);
                DateTime entry_start_utc = GameStateManager.ConvertTimeToUTCZero(waiwai.time_zone_type, entry_start);

                TimeSpan time_span = entry_start_utc - current;
                if (time_span.TotalSeconds >= 0)        //現在時刻以前（過去）じゃなく通知時間が可能かを調査
                {
                    // A schedule whose entry has already opened is skipped and does not advance
                    // type_add.
                    TimeSpan targetSpan = calcFixSpan(time_span);
                    string message = StringUtility.Format(cupEntryStartNotificationMessage, waiwai.name);
                    // The n-th notice registered (n from 1) gets division_id * 100 + 11 + n, so in
                    // division 2 the third one is 214.
                    regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_ENTRY_START_1 + type_add, (int)targetSpan.TotalSeconds, message);

                    type_add++;     //エントリー開始を続けて複数通知する場合、番号が被らないよう加算
                    notification_ok_chk_flag = waiwai.name;     //今回準備した通知済みの予約名を保持し、次に準備する通知の予約名のnameと比較するためのもの
                }
            }
        }

        // Regulation cups continue the same type_add counter and the same last-name check, so
        // their IDs follow straight after those of the regular cups.
        List<RegulationCupScheduleData> next_entry_start_list_2 = RegulationCupScheduleDataManager.GetNextCupEntryStartList( GameStateManager.mUserData.mValue.division_id );
        foreach (RegulationCupScheduleData waiwai in next_entry_start_list_2)
        {
            if (notification_ok_chk_flag == waiwai.name)           //今回の大会スケジュールのnameがこれまで用意した予約と被らないか
            {
                //被った
            }
            else
            {
                DateTime current = GameStateManager.GetCurrentTime();

                DateTime entry_start = DateTime.Parse(waiwai.entry_start_at);
                DateTime entry_start_utc = GameStateManager.ConvertTimeToUTCZero(waiwai.time_zone_type, entry_start);

                TimeSpan time_span = entry_start_utc - current;
                if (time_span.TotalSeconds >= 0)        //現在時刻以前（過去）じゃなく通知時間が可能かを調査
                {
                    TimeSpan targetSpan = calcFixSpan(time_span);
                    string message = StringUtility.Format(cupEntryStartNotificationMessage, waiwai.name);
                    regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_ENTRY_START_1 + type_add, (int)targetSpan.TotalSeconds, message);

                    type_add++;     //エントリー開始を続けて複数通知する場合、番号が被らないよう加算
                    notification_ok_chk_flag = waiwai.name;     //今回準備した通知済みの予約名を保持し、次に準備する通知の予約名のnameと比較するためのもの
                }
            }
        }
    }

    /// <summary>
    /// ローカル通知のチェック　大会エントリー終了1時間前を通知
    /// </summary>
    /// <param name="userData"></param>
    private void registCupEntryEndBefore1HourCheck( UserData userData )
    {
        int type_add = 0;                                                   // 複数通知の場合に加算すうちのtype
        // Same pattern as registCupEntryStartCheck, with a separate counter based on
        // CUP_ENTRY_END_BEFORE_1HOUR_1 (22).
        string notification_ok_chk_flag = null;
        List<CupScheduleData> next_entry_end_list = CupScheduleDataManager.GetNextCupEntryEndBeforeList( GameStateManager.mUserData.mValue.division_id, cupEntryEndBefore1HourNotificationTime );
        foreach (CupScheduleData waiwai in next_entry_end_list)
        {
            if (notification_ok_chk_flag == waiwai.name)           //今回の大会スケジュールのnameがこれまで用意した予約と被らないか
            {
                //被った
            }
            else
            {
                DateTime current = GameStateManager.GetCurrentTime();

                DateTime entry_end = DateTime.Parse(waiwai.entry_end_at);
                DateTime entry_end_utc = GameStateManager.ConvertTimeToUTCZero(waiwai.time_zone_type, entry_end);
                // The notice time is the entry close minus 60 minutes, so a close at 20:00 gives
                // 19:00. If that moment has already passed, the schedule is skipped even though
                // entry is still open.
                DateTime entry_end_utc_before = entry_end_utc.AddMinutes(-cupEntryEndBefore1HourNotificationTime);

                TimeSpan time_span = entry_end_utc_before - current;
                if (time_span.TotalSeconds >= 0)        //現在時刻以前（過去）じゃなく通知時間が可能かを調査
                {
                    TimeSpan targetSpan = calcFixSpan(time_span);
                    string message = StringUtility.Format(cupEntryEndBefore1HourNotificationMessage, waiwai.name);
                    // The first notice gets division_id * 100 + 22, the next + 23, and so on.
                    regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_ENTRY_END_BEFORE_1HOUR_1 + type_add, (int)targetSpan.TotalSeconds, message);

                    type_add++;     //通知を続けて複数通知する場合、番号が被らないよう加算
                    notification_ok_chk_flag = waiwai.name;     //今回準備した通知済みの予約名を保持し、次に準備する通知の予約名のnameと比較するためのもの
                }
            }
        }

        // Regulation cups share the counter, so a regular cup at 22 is followed by a regulation
        // cup at 23.
        List<RegulationCupScheduleData> next_entry_end_list_2 = RegulationCupScheduleDataManager.GetNextCupEntryEndBeforeList( GameStateManager.mUserData.mValue.division_id, cupEntryEndBefore1HourNotificationTime );
        foreach (RegulationCupScheduleData waiwai in next_entry_end_list_2)
        {
            if (notification_ok_chk_flag == waiwai.name)           //今回の大会スケジュールのnameがこれまで用意した予約と被らないか
            {
                //被った
            }
            else
            {
                DateTime current = GameStateManager.GetCurrentTime();

                DateTime entry_end = DateTime.Parse(waiwai.entry_end_at);
                DateTime entry_end_utc = GameStateManager.ConvertTimeToUTCZero(waiwai.time_zone_type, entry_end);
                DateTime entry_end_utc_before = entry_end_utc.AddMinutes(-cupEntryEndBefore1HourNotificationTime);

                TimeSpan time_span = entry_end_utc_before - current;
                if (time_span.TotalSeconds >= 0)        //現在時刻以前（過去）じゃなく通知時間が可能かを調査
                {
                    TimeSpan targetSpan = calcFixSpan(time_span);
                    string message = StringUtility.Format(cupEntryEndBefore1HourNotificationMessage, waiwai.name);
                    regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_ENTRY_END_BEFORE_1HOUR_1 + type_add, (int)targetSpan.TotalSeconds, message);

                    type_add++;     //通知を続けて複数通知する場合、番号が被らないよう加算
                    notification_ok_chk_flag = waiwai.name;     //今回準備した通知済みの予約名を保持し、次に準備する通知の予約名のnameと比較するためのもの
                }
            }
        }
    }

    /// <summary>
    /// ローカル通知のチェック　大会の開かれる通知
    /// </summary>
    /// <param name="userData"></param>
    /// <param name="_entry_cup_data"></param>
    private void registCupOpeningCheck(UserData userData, List<CurrentCup> _entry_cup_data)
    {
        // A null list registers nothing. Otherwise each entered cup may register an opening
        // notice, and all of them share the single CUP_OPEN ID of the division.
        if (_entry_cup_data != null)
        {
            foreach (CurrentCup w in _entry_cup_data)
            {
                // cup_type is cast to CupType, and the switch ignores any value matching neither
                // CUP nor REGULATION.
                CupType wc = (CupType)w.cup_type;
                switch (wc)
                {
                    case CupType.CUP:
                        //予約エントリー中が一般大会の場合

                        CupScheduleData waiwai = CupScheduleDataManager.Get(w.target_schedule_value.Value);
                        if (waiwai != null)
                        {
                            // target_phase_id is the phase the entry points at. Whether that phase
                            // has started decides if its own start or the next phase's start is
                            // announced.
                            CupPhaseData current_phase_data = CupPhaseDataManager.Get(w.target_phase_id.Value);
                            //現在のフェーズ開始前か後かを確認
                            if (current_phase_data != null)
                            {
                                // While the current phase has not started, the notice is set for
                                // its start_at. IsBeforeTime has already confirmed that this time
                                // is ahead, so no sign check follows here.
                                if (GameStateManager.IsBeforeTime(current_phase_data.time_zone_type, current_phase_data.start_at))
                                {
                                    //開始前ならば開始時刻
                                    DateTime open_time = DateTime.Parse(current_phase_data.start_at);
                                    DateTime open_time_utc = GameStateManager.ConvertTimeToUTCZero(current_phase_data.time_zone_type, open_time);

                                    DateTime current = GameStateManager.GetCurrentTime();

                                    TimeSpan time_span = open_time_utc - current;
                                    TimeSpan fixSpan = calcFixSpan(time_span);

                                    string message = StringUtility.Format(cupOpenNotificationMessage, waiwai.name);
                                    regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_OPEN, (int)fixSpan.TotalSeconds, message);
                                }
                                else
                                {
                                    //開始後ならば次のフェーズの開始時刻
                                    int next_phase_number = current_phase_data.phase_number + 1;
                                    // The final phase number depends on world_cup_type: 1 uses
                                    // CupScene.FINAL_PHASE_IN_COUNTRY, and any other value uses
                                    // FINAL_PHASE_CONTINENT.
                                    int max_phase = 0;
                                    if (waiwai.world_cup_type == 1)
                                    {
                                        //国内大会タイプ
                                        max_phase = CupScene.FINAL_PHASE_IN_COUNTRY;
                                    }
                                    else
                                    {
                                        //大陸大会タイプ
                                        max_phase = CupScene.FINAL_PHASE_CONTINENT;
                                    }
                                    // Once the final phase has started there is no next phase, so
                                    // no opening notice is registered.
                                    if (next_phase_number <= max_phase)
                                    {
                                        // The next phase is fetched by schedule value and phase
                                        // number, so current phase 2 looks up phase 3 of the same
                                        // schedule.
                                        CupPhaseData nextPhaseData = CupPhaseDataManager.GetData(w.target_schedule_value.Value, next_phase_number);
                                        if (nextPhaseData != null)
                                        {
                                            DateTime open_time = DateTime.Parse(nextPhaseData.start_at);
                                            DateTime open_time_utc = GameStateManager.ConvertTimeToUTCZero(nextPhaseData.time_zone_type, open_time);

                                            DateTime current = GameStateManager.GetCurrentTime();

                                            TimeSpan time_span = open_time_utc - current;
                                            // A next phase whose start has already passed is
                                            // skipped.
                                            if (time_span >= TimeSpan.Zero)
                                            {
                                                TimeSpan fixSpan = calcFixSpan(time_span);

                                                string message = StringUtility.Format(cupOpenNotificationMessage, waiwai.name);
                                                regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_OPEN, (int)fixSpan.TotalSeconds, message);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    // Regulation cups follow the same steps with their own data managers, and
                    // CupScene.FINAL_PHASE_REGULATION is always their last phase.
                    case CupType.REGULATION:
                        //予約エントリー中がレギュレーション大会の場合

                        RegulationCupScheduleData r_waiwai = RegulationCupScheduleDataManager.Get(w.target_schedule_value.Value);
                        if (r_waiwai != null)
                        {
                            RegulationCupPhaseData r_current_phase_data = RegulationCupPhaseDataManager.Get(w.target_phase_id.Value);
                            //現在のフェーズ開始前か後かを確認
                            if (r_current_phase_data != null)
                            {
                                if (GameStateManager.IsBeforeTime(r_current_phase_data.time_zone_type, r_current_phase_data.start_at))
                                {
                                    //開始前ならば開始時刻
                                    DateTime open_time = DateTime.Parse(r_current_phase_data.start_at);
                                    DateTime open_time_utc = GameStateManager.ConvertTimeToUTCZero(r_current_phase_data.time_zone_type, open_time);

                                    DateTime current = GameStateManager.GetCurrentTime();

                                    TimeSpan time_span = open_time_utc - current;
                                    TimeSpan fixSpan = calcFixSpan(time_span);

                                    string message = StringUtility.Format(cupOpenNotificationMessage, r_waiwai.name);
                                    regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_OPEN, (int)fixSpan.TotalSeconds, message);
                                }
                                else
                                {
                                    //開始後ならば次のフェーズの開始時刻
                                    int next_phase_number = r_current_phase_data.phase_number + 1;
                                    int max_phase = 0;
                                    max_phase = CupScene.FINAL_PHASE_REGULATION;
                                    if (next_phase_number <= max_phase)
                                    {
                                        RegulationCupPhaseData r_nextPhaseData = RegulationCupPhaseDataManager.GetData(w.target_schedule_value.Value, next_phase_number);
                                        if (r_nextPhaseData != null)
                                        {
                                            DateTime open_time = DateTime.Parse(r_nextPhaseData.start_at);
                                            DateTime open_time_utc = GameStateManager.ConvertTimeToUTCZero(r_nextPhaseData.time_zone_type, open_time);

                                            DateTime current = GameStateManager.GetCurrentTime();

                                            TimeSpan time_span = open_time_utc - current;
                                            if (time_span >= TimeSpan.Zero)
                                            {
                                                TimeSpan fixSpan = calcFixSpan(time_span);

                                                string message = StringUtility.Format(cupOpenNotificationMessage, r_waiwai.name);
                                                regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_OPEN, (int)fixSpan.TotalSeconds, message);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        break;
                }
            }
        }
    }

    /// <summary>
    /// ローカル通知のチェック　大会のフェーズ終了1時間前を通知
    /// </summary>
    /// <param name="userData"></param>
    /// <param name="_entry_cup_data"></param>
    private void registPhaseEndBefore1HourCheck(UserData userData, List<CurrentCup> _entry_cup_data)
    {
        // Only phases before the final one get a phase-end notice here. The final phase's end is
        // handled by registCupEndBefore1HourCheck, which tests phase_number == max_phase instead.
        if (_entry_cup_data != null)
        {
            foreach (CurrentCup w in _entry_cup_data)
            {
                CupType wc = (CupType)w.cup_type;
                switch (wc)
                {
                    case CupType.CUP:
                        //予約エントリー中が一般大会の場合
                   
                        CupScheduleData waiwai = CupScheduleDataManager.Get(w.target_schedule_value.Value);
                        if (waiwai != null)
                        {
                            CupPhaseData current_phase_data = CupPhaseDataManager.Get(w.target_phase_id.Value);
                            if (current_phase_data != null)
                            {
                                int max_phase = 0;
                                // Same world_cup_type rule as in registCupOpeningCheck for
                                // choosing the final phase number.
                                if (waiwai.world_cup_type == 1)
                                {
                                    //国内大会タイプ
                                    max_phase = CupScene.FINAL_PHASE_IN_COUNTRY;
                                }
                                else
                                {
                                    //大陸大会タイプ
                                    max_phase = CupScene.FINAL_PHASE_CONTINENT;
                                }

                                //最終ラウンド以前のフェーズで終了時間以内なら通知したい　＝　最終ラウンド以外のフェーズはフェーズ終了時間の指定あり
                                if (current_phase_data.phase_number < max_phase)
                                {
                                    // end_at is parsed as written, and the 60-minute shift is
                                    // applied before the time-zone conversion below.
                                    DateTime end_time = DateTime.Parse(current_phase_data.end_at);
                                    DateTime end_time_before = end_time.AddMinutes(-cupPhaseEndBefore1HourNotificationTime);            //設定分の時間を前にずらす

                                    // IsBeforeTime gets the shifted time as text from
                                    // DateTime.ToString. The notice is registered only while the
                                    // moment 60 minutes before the phase end is still ahead: an
                                    // end at 18:00 gives a notice at 17:00, and nothing once 17:00
                                    // has passed.
                                    if (GameStateManager.IsBeforeTime(current_phase_data.time_zone_type, end_time_before.ToString()))      //今のフェーズが終了1時間以内の判定
                                    {
                                        DateTime current = GameStateManager.GetCurrentTime();

                                        DateTime time_utc = GameStateManager.ConvertTimeToUTCZero(current_phase_data.time_zone_type, end_time_before);

                                        TimeSpan time_span = time_utc - current;

                                        TimeSpan fixSpan = calcFixSpan(time_span);

                                        // The message takes two arguments: the cup name and the
                                        // current phase number.
                                        string message = StringUtility.Format(cupPhaseEndBefore1HourNotificationMessage, waiwai.name, current_phase_data.phase_number);
                                        // All entered cups share one CUP_PHASE_END_BEFORE_1HOUR ID
                                        // per division.
                                        regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_PHASE_END_BEFORE_1HOUR, (int)fixSpan.TotalSeconds, message);
                                    }
                                }
                            }
                        }

                        break;
                    case CupType.REGULATION:
                        //予約エントリー中がレギュレーション大会の場合

                        RegulationCupScheduleData r_waiwai = RegulationCupScheduleDataManager.Get(w.target_schedule_value.Value);
                        if (r_waiwai != null)
                        {
                            RegulationCupPhaseData r_current_phase_data = RegulationCupPhaseDataManager.Get(w.target_phase_id.Value);
                            if (r_current_phase_data != null)
                            {
                                int max_phase = 0;
                                // Regulation cups always compare against
                                // CupScene.FINAL_PHASE_REGULATION.
                                max_phase = CupScene.FINAL_PHASE_REGULATION;

                                //最終ラウンド以前のフェーズで終了時間以内なら通知したい　＝　最終ラウンド以外のフェーズはフェーズ終了時間の指定あり
                                if (r_current_phase_data.phase_number < max_phase)
                                {
                                    DateTime end_time = DateTime.Parse(r_current_phase_data.end_at);
                                    DateTime end_time_before = end_time.AddMinutes(-cupPhaseEndBefore1HourNotificationTime);            //設定分の時間を前にずらす

                                    if (GameStateManager.IsBeforeTime(r_current_phase_data.time_zone_type, end_time_before.ToString()))      //今のフェーズが終了1時間以内の判定
                                    {
                                        DateTime current = GameStateManager.GetCurrentTime();

                                        DateTime time_utc = GameStateManager.ConvertTimeToUTCZero(r_current_phase_data.time_zone_type, end_time_before);

                                        TimeSpan time_span = time_utc - current;

                                        TimeSpan fixSpan = calcFixSpan(time_span);

                                        string message = StringUtility.Format(cupPhaseEndBefore1HourNotificationMessage, r_waiwai.name, r_current_phase_data.phase_number);
                                        regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_PHASE_END_BEFORE_1HOUR, (int)fixSpan.TotalSeconds, message);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// ローカル通知のチェック　大会の終了1時間前を通知
    /// </summary>
    /// <param name="userData"></param>
    /// <param name="_entry_cup_data"></param>
    private void registCupEndBefore1HourCheck( UserData userData, List<CurrentCup> _entry_cup_data )
    {
        // Final-phase counterpart of the phase-end notice. It uses the same 60-minute timing, the
        // CUP_END_BEFORE_1HOUR ID and a message with only the cup name.
        if (_entry_cup_data != null)
        {
            foreach (CurrentCup w in _entry_cup_data)
            {
                CupType wc = (CupType)w.cup_type;
                switch (wc)
                {
                    case CupType.CUP:
                        //予約エントリー中が一般大会の場合

                        CupScheduleData waiwai = CupScheduleDataManager.Get(w.target_schedule_value.Value);
                        if (waiwai != null)
                        {
                            CupPhaseData current_phase_data = CupPhaseDataManager.Get(w.target_phase_id.Value);
                            if (current_phase_data != null)
                            {
                                int max_phase = 0;
                                if (waiwai.world_cup_type == 1)
                                {
                                    //国内大会タイプ
                                    max_phase = CupScene.FINAL_PHASE_IN_COUNTRY;
                                }
                                else
                                {
                                    //大陸大会タイプ
                                    max_phase = CupScene.FINAL_PHASE_CONTINENT;
                                }

                                //最終ラウンドフェーズならば大会終了時間以内なら通知したい
                                if (current_phase_data.phase_number == max_phase)
                                {
                                    // Phases before the final one get nothing here, so each cup
                                    // produces at most one of the phase-end and cup-end notices
                                    // per call.
                                    DateTime end_time = DateTime.Parse(current_phase_data.end_at);
                                    DateTime end_time_before = end_time.AddMinutes(-cupEndBefore1HourNotificationTime);              //設定分の時間を前にずらす

                                    // Registered only while the moment 60 minutes before the final
                                    // phase ends is still in the future.
                                    if (GameStateManager.IsBeforeTime(current_phase_data.time_zone_type, end_time_before.ToString()))      //今のフェーズが終了1時間以内の判定
                                    {
                                        DateTime current = GameStateManager.GetCurrentTime();

                                        DateTime time_utc = GameStateManager.ConvertTimeToUTCZero(current_phase_data.time_zone_type, end_time_before);

                                        TimeSpan time_span = time_utc - current;

                                        TimeSpan fixSpan = calcFixSpan(time_span);

                                        string message = StringUtility.Format(cupEndBefore1HourNotificationMessage, waiwai.name);
                                        regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_END_BEFORE_1HOUR, (int)fixSpan.TotalSeconds, message);
                                    }
                                }
                            }
                        }
                        break;

                    case CupType.REGULATION:
                        //予約エントリー中がレギュレーション大会の場合

                        RegulationCupScheduleData r_waiwai = RegulationCupScheduleDataManager.Get(w.target_schedule_value.Value);
                        if (r_waiwai != null)
                        {
                            RegulationCupPhaseData r_current_phase_data = RegulationCupPhaseDataManager.Get(w.target_phase_id.Value);
                            if (r_current_phase_data != null)
                            {
                                int max_phase = 0;
                                // Regulation cups use CupScene.FINAL_PHASE_REGULATION as their
                                // final phase.
                                max_phase = CupScene.FINAL_PHASE_REGULATION;

                                //最終ラウンドフェーズならば大会終了時間以内なら通知したい
                                if (r_current_phase_data.phase_number == max_phase)
                                {
                                    DateTime end_time = DateTime.Parse(r_current_phase_data.end_at);
                                    DateTime end_time_before = end_time.AddMinutes(-cupEndBefore1HourNotificationTime);              //設定分の時間を前にずらす

                                    if (GameStateManager.IsBeforeTime(r_current_phase_data.time_zone_type, end_time_before.ToString()))      //今のフェーズが終了1時間以内の判定
                                    {
                                        DateTime current = GameStateManager.GetCurrentTime();

                                        DateTime time_utc = GameStateManager.ConvertTimeToUTCZero(r_current_phase_data.time_zone_type, end_time_before);

                                        TimeSpan time_span = time_utc - current;

                                        TimeSpan fixSpan = calcFixSpan(time_span);

                                        string message = StringUtility.Format(cupEndBefore1HourNotificationMessage, r_waiwai.name);
                                        regist(userData.division_id * LocalNotificationManager.DIVISION_IDENTIFER + (int)NotificationType.CUP_END_BEFORE_1HOUR, (int)fixSpan.TotalSeconds, message);
                                    }
                                }
                            }
                        }

                        break;
                }
            }
        }
    }

    /// <summary>
    /// 予約を登録します。
    /// </summary>
    /// <param name="notificationID">通知ID</param>
    /// <param name="span">期間</param>
    /// <param name="message">メッセージ</param>
    public void regist( int notificationID, int span, string message )
    {
        // An empty text, such as one left by a failed initialize, makes this return without
        // registering. span is passed on unchanged, in seconds.
        if( message.Length == 0 )
        {
            return;
        }
        bindLocalNotification.registerLocalNotification( notificationID, span, message );
    }

    /// <summary>
    /// 予約をキャンセルします。
    /// </summary>
    /// <param name="userData">すべてのNotificationTypeの予約をキャンセルします。</param>
    public void cancelAll( UserData userData )
    {
        // Null userData cancels nothing, not even the IDs without a division prefix.
        if (userData == null)
        {
            return;
        }

        // --- 各ディビジョンの通知をキャンセル ---
        foreach( LocalNotificationManager.NotificationType notificationType in Enum.GetValues( typeof( LocalNotificationManager.NotificationType ) ) )
        {
            // Each type is cancelled both as the bare value and with the division prefix, so
            // MATCH_COST in division 3 cancels 1 and 301. Only the current division's prefix is
            // covered.
            if( notificationType != NotificationType.END )
            {
                cancel( (int)notificationType );
                cancel( userData.division_id * DIVISION_IDENTIFER + (int)notificationType );
            }
            else
            {
                // END appears once in the enum, so the abroad slots are cleared exactly once per
                // call.
                abroadAllCancel( userData );
            }
        }
    }

    public void cancel( int notificationID )
    {
        // Cancels by the full ID, so callers have to add the division prefix themselves.
        bindLocalNotification.cancelLocalNotification( notificationID );
    }

    public void abroadAllCancel( UserData userData )
    {
        if (userData == null)
        {
            return;
        }

        string abroadSlot = StringUtility.Format("ABROAD_RELEASE_LEVEL_SLOT_NUM");
        // The slot count comes from a game constant and sets how many abroad IDs are cleared.
        int abroadSlotCount = GameConstantDataManager.Get( abroadSlot ).intValue;
        for( int i = 0; i < abroadSlotCount; i++ )
        {
            // Clears both 35 + i and division_id * 100 + 35 + i, which covers the two forms of ID
            // used in this class.
            int abroadIndex = getAbroadIndex( i );
            cancel( abroadIndex );
            cancel( userData.division_id * DIVISION_IDENTIFER + abroadIndex );
        }
    }

    /// <summary>
    /// 補正した予約までの時間を取得
    /// </summary>
    /// <param name="targetSpan"></param>
    /// <returns></returns>
    private TimeSpan calcFixSpan( TimeSpan targetSpan )
    {
        // 指定した時間後の実時間を求める。
        DateTime target = DateTime.Now.Add( targetSpan );
        // 指定した時間の時間範囲時間を取得する。
        DateTime receiveStart = getDateTime( target, SaveDataManager.Data.m_LocalNotificationStartHour, SaveDataManager.Data.m_LocalNotificationStartMinute, 1 );
        // Both bounds are built on the target's own calendar date. The start gets second 1 and the
        // end second 0, so equal hour and minute settings still give start > end, which
        // calcReviseReceiveSpan reads as an almost all-day window.
        DateTime receiveEnd = getDateTime( target, SaveDataManager.Data.m_LocalNotificationEndHour, SaveDataManager.Data.m_LocalNotificationEndMinute, 0 );
        // The shift is zero inside the window. Outside it, the shift moves the target forward to
        // the next window start.
        TimeSpan sub = calcReviseReceiveSpan( receiveStart, receiveEnd, target );

        // Example: with a 9:00 to 21:00 window and a target of 23:00, receiveStart is 9:00:01 and
        // receiveEnd is 21:00:00 that day. The target is after the end, so the shift is 10:00:01
        // and the notice lands at 9:00:01 the next day.
        return targetSpan + sub;
    }

    /// <summary>
    /// Returns how far target has to move forward to reach the receive window, or zero when it is
    /// already inside. When start is before end the window is a daytime range; otherwise it wraps
    /// past midnight.
    /// </summary>
    public TimeSpan calcReviseReceiveSpan( DateTime receiveStart, DateTime receiveEnd, DateTime target )
    {
        if( receiveStart < receiveEnd )
        {
            // Before the window opens: a target of 7:00 against a 9:00:01 start returns 2:00:01.
            if( target < receiveStart )
            {
                return receiveStart - target;
            }
            else if( receiveEnd < target )
            {
                // After the window has closed, the target moves to the next day's start.
                return receiveStart.AddDays( 1 ) - target;
            }
        }
        else if( receiveEnd < target && target < receiveStart )
        {
            // Wrapping window, for example 22:00 to 6:00. A target of 12:00 lies in the gap and
            // moves to 22:00:01 that day, while 23:00 or 3:00 returns zero.
            return receiveStart - target;
        }
        // A target exactly at receiveEnd, or at or after receiveStart, counts as inside the
        // window.
        return TimeSpan.Zero;
    }

    /// <summary>
    /// True when calcReviseReceiveSpan needs no shift. It uses the same saved window and
    /// date-building as calcFixSpan.
    /// </summary>
    public bool isInReceiveTime( DateTime target )
    {
        DateTime receiveStart = getDateTime( target, SaveDataManager.Data.m_LocalNotificationStartHour, SaveDataManager.Data.m_LocalNotificationStartMinute, 1 );
        DateTime receiveEnd = getDateTime( target, SaveDataManager.Data.m_LocalNotificationEndHour, SaveDataManager.Data.m_LocalNotificationEndMinute, 0 );

        return calcReviseReceiveSpan( receiveStart, receiveEnd, target ) == TimeSpan.Zero;
    }

    /// <summary>
    /// Rebuilds the date as "year/month/day hour:minute:second" text and parses it with
    /// DateTime.Parse, which follows the current culture. The time of day of dateTime is dropped,
    /// and an hour or minute out of range makes Parse throw a FormatException.
    /// </summary>
    public DateTime getDateTime( DateTime dateTime, int hour = 0, int minute = 0, int second = 0 )
    {
        return DateTime.Parse( dateTime.Year + "/" + dateTime.Month + "/" + dateTime.Day + " " + hour + ":" + minute + ":" + second );
    }
    /// <summary>
    /// Same text-and-parse approach built from separate parts. With no arguments it returns
    /// midnight of 1970/1/1.
    /// </summary>
    public DateTime getDateTime( int year = 1970, int month = 1, int day = 1, int hour = 0, int minute = 0, int second = 0 )
    {
        return DateTime.Parse( year + "/" + month + "/" + day + " " + hour + ":" + minute + ":" + second );
    }
}
