/*
 * Parses the login_specials array from a packet dictionary into a LoginSpecials object, building
 * one LoginBonusSpecial per element. Each element must be a dictionary whose name, login_day,
 * last_day, start_at and end_at fields read successfully, followed by three item lists, all read
 * in that fixed order. The first failed read at any level returns null and discards the specials
 * already collected, so the result is all or nothing. A null array gives null too, whereas an
 * empty array gives an object with no specials.
 */
using System.Collections;
using System.Collections.Generic;

[JsonSerializable]
public class LoginSpecials
{
    public List<LoginBonusSpecial> login_specials = new List<LoginBonusSpecial>();

    public LoginSpecials()
    {
        login_specials = new List<LoginBonusSpecial>();
    }

    public static LoginSpecials GetJsonLoginSpecials(IDictionary data)
    {
        List<object> login_specialsJsonData = null;
        if (!Core.NetworkMessage.GetPacketParam(data, "login_specials", out login_specialsJsonData))
        {
            return null;
        }
        if (login_specialsJsonData != null)
        {
            LoginSpecials loginSpecials = new LoginSpecials();
            foreach (object login_specialJsonData in login_specialsJsonData)
            {
                IDictionary iDictionary_login_special = login_specialJsonData as IDictionary;
                if (iDictionary_login_special == null)
                {
                    return null;
                }
                LoginBonusSpecial loginBonusSpecial = new LoginBonusSpecial();

                // Start values like this are replaced by the out arguments; they do not serve as
                // defaults, since a failed read returns null.
                string name = string.Empty;
                if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_special, "name", out name))
                {
                    return null;
                }
                loginBonusSpecial.name = name;

                int login_day = -1;
                if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_special, "login_day", out login_day))
                {
                    return null;
                }
                loginBonusSpecial.login_day = login_day;

                int last_day = -1;
                if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_special, "last_day", out last_day))
                {
                    return null;
                }
                loginBonusSpecial.last_day = last_day;

                // start_at and end_at are kept as raw strings; no date parsing happens here.
                string start_at = null;
                if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_special, "start_at", out start_at))
                {
                    return null;
                }
                loginBonusSpecial.start_at = start_at;

                string end_at = null;
                if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_special, "end_at", out end_at))
                {
                    return null;
                }
                loginBonusSpecial.end_at = end_at;
                // The three lists are filled in place through ref on the new instance's fields,
                // which start as the empty lists made by its constructor.
                if (!LoginItem.JsonDeserializeArray(iDictionary_login_special, "login_special_items", ref loginBonusSpecial.login_special_items))
                {
                    return null;
                }
                if (!LoginItem.JsonDeserializeArray(iDictionary_login_special, "login_special_next_items", ref loginBonusSpecial.login_special_next_items))
                {
                    return null;
                }
                if (!LoginItem.JsonDeserializeArray(iDictionary_login_special, "login_special_last_items", ref loginBonusSpecial.login_special_last_items))
                {
                    return null;
                }
                // Only specials that passed every read reach the list, and they keep their array
                // order.
                loginSpecials.login_specials.Add(loginBonusSpecial);
            }
            return loginSpecials;
        }
        return null;
    }
}
