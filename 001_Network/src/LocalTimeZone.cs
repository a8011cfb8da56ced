/*
 * Shifts a DateTime by the machine's current UTC offset and gives the local zone's standard or
 * daylight name.
 */
using UnityEngine;
using System;
 
public class LocalTimeZone {
    //エポックローカルの時刻を取得
    public static DateTime ConvertToLocalTime (DateTime targetTime) {
        TimeZone localzone     = TimeZone.CurrentTimeZone;
        // Unspecified kind makes GetUtcOffset treat the value as local time; with a +9h offset,
        // 00:00 becomes 09:00.
        TimeSpan localzoneDiff = localzone.GetUtcOffset(DateTime.SpecifyKind(targetTime, DateTimeKind.Unspecified));
        return targetTime + localzoneDiff;
    }

    //タイムゾーン名を取得
    public static string GetTimeZoneName () {
        TimeZone localz   = TimeZone.CurrentTimeZone;
        // Daylight saving is checked for the current moment only.
        bool isSummerTime = localz.IsDaylightSavingTime(DateTime.Now);
 
        // 夏時刻ならデイライトセービング
        if (isSummerTime) {
            return localz.DaylightName;
        } else {
            return localz.StandardName; 
        }
    }
}
