/*
 * Reads the login bonus block from a parsed packet dictionary into a LoginBonuses object holding a
 * list of LoginBonusDaily entries and a day value. GetTodayFirstPlay only checks that the
 * login_bonuses entry can be read and is non-null, while GetJsonLoginBonuses parses that same
 * entry in full. Any failed read or non-dictionary day entry makes the parse return null instead
 * of a partial object.
 */
using System.Collections;
using System.Collections.Generic;


[JsonSerializable]
public class LoginBonuses {
    public int get_login_bonus_day;
    public List<LoginBonusDaily> login_bonus_five_days= new List<LoginBonusDaily>();
    public LoginBonuses() {
        login_bonus_five_days= new List<LoginBonusDaily>();
    }
    /// <summary>
    /// Returns true only when login_bonuses is read successfully and holds a non-null value; its
    /// contents are not inspected.
    /// </summary>
    public static bool GetTodayFirstPlay(IDictionary data) {
        object login_bonusesJsonData;
        if (!Core.NetworkMessage.GetPacketParam<object>(data, "login_bonuses", out login_bonusesJsonData)) {
            return false;
        }
        if (login_bonusesJsonData == null) {
            return false;
        }

        return true;
    }
    public static LoginBonuses GetJsonLoginBonuses(IDictionary data) {
        object login_bonusesJsonData;
        if (!Core.NetworkMessage.GetPacketParam<object>(data, "login_bonuses", out login_bonusesJsonData)) {
            return null;
        }
        if (login_bonusesJsonData != null) { 
            LoginBonuses login_bonuses = new LoginBonuses();
            IDictionary iDictionary_login_bonuses = login_bonusesJsonData as IDictionary;

            List<object> login_bonus_five_days = null;
            // A failed read of login_bonus_five_days aborts the whole parse, but a null value
            // skips the loop and leaves the list empty.
            if (!Core.NetworkMessage.GetPacketParam<List<object>>(iDictionary_login_bonuses, "login_bonus_five_days", out login_bonus_five_days)) {
                return null;
            }
            if (login_bonus_five_days != null) {
                foreach (object login_bonus_five_daysJsonData in login_bonus_five_days) {
                    IDictionary iDictionary_login_bonus_five_days = login_bonus_five_daysJsonData as IDictionary;
                    // One malformed day entry discards every day parsed so far.
                    if (iDictionary_login_bonus_five_days == null) {
                        return null;
                    }
                    LoginBonusDaily login_bonus_daily = new LoginBonusDaily();
             
                    int login_day = -1;
                    if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_bonus_five_days, "login_day", out login_day)) {
                        return null;
                    }
                    login_bonus_daily.login_day = login_day;
                    
                    // Fills this day's login_bonus_item list in place through ref; a false return
                    // aborts the parse.
                    if (!LoginItem.JsonDeserializeArray(iDictionary_login_bonus_five_days, "login_bonus_items", ref login_bonus_daily.login_bonus_item)) {
                        return null;
                    }

                    login_bonuses.login_bonus_five_days.Add(login_bonus_daily);
                }
            }

            // Read after the day list, so a failure here still discards all parsed days; the -1
            // start value is overwritten by the out argument.
            int get_login_bonus_day = -1;
            if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_bonuses, "get_login_bonus_day", out get_login_bonus_day)) {
                return null;
            }
            login_bonuses.get_login_bonus_day = get_login_bonus_day;

            return login_bonuses;
        }
        return null;
    }
}
