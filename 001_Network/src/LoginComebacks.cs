/*
 * Extracts the login_comebacks object from a packet dictionary into a present reason id and a list
 * of LoginItem entries. It returns null when the entry cannot be read or is null, or when either
 * inner field fails to parse. Callers therefore get either a complete object or nothing.
 */
using System.Collections;
using System.Collections.Generic;

[JsonSerializable]
public class LoginComebacks
{
    public int present_reason_id;
    public List<LoginItem> login_comeback_items = new List<LoginItem>();

    public LoginComebacks()
    {
        login_comeback_items = new List<LoginItem>();
    }

    public static LoginComebacks GetJsonLoginComebacks(IDictionary data)
    {
        object login_comebacksJsonData = null;
        LoginComebacks loginComebacks = new LoginComebacks();
        if (!Core.NetworkMessage.GetPacketParam(data, "login_comebacks", out login_comebacksJsonData))
        {
            return null;
        }
        if (login_comebacksJsonData != null)
        {
            IDictionary iDictionary_login_comebacks = login_comebacksJsonData as IDictionary;

            int present_reason_id = -1;
            if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_comebacks, "present_reason_id", out present_reason_id))
            {
                return null;
            }
            loginComebacks.present_reason_id = present_reason_id;
            // Passes the instance's own list by ref so LoginItem.JsonDeserializeArray can fill it
            // or assign a new one.
            if (!LoginItem.JsonDeserializeArray(iDictionary_login_comebacks, "login_comeback_items", ref loginComebacks.login_comeback_items))
            {
                return null;
            }

            return loginComebacks;
        }
        return null;
    }
}
