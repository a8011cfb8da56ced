/*
 * Turns the login_continues array of a packet dictionary into a LoginContinues object, with one
 * LoginBonusContinue per element holding a continue day and its item list. Each element must be a
 * dictionary whose two fields both read successfully. Any failure returns null and drops the
 * entries already built. A null array value also yields null, while an empty array yields an
 * object with an empty list.
 */
using System.Collections;
using System.Collections.Generic;

[JsonSerializable]
public class LoginBonusContinue
{
    public int continue_day;
    public List<LoginItem> login_continue_items = new List<LoginItem>();

    public LoginBonusContinue()
    {
        login_continue_items = new List<LoginItem>();
    }
}

public class LoginContinues
{
    public List<LoginBonusContinue> login_continues = new List<LoginBonusContinue>();

    public LoginContinues()
    {
        login_continues = new List<LoginBonusContinue>();
    }

    public static LoginContinues GetJsonLoginContinues(IDictionary data)
    {
        List<object> login_continuesJsonData = null;
        if (!Core.NetworkMessage.GetPacketParam(data, "login_continues", out login_continuesJsonData))
        {
            return null;
        }
        if (login_continuesJsonData != null)
        {
            LoginContinues loginContinues = new LoginContinues();
            foreach (object continesJsonData in login_continuesJsonData)
            {
                IDictionary iDictionary_login_continues = continesJsonData as IDictionary;
                if (iDictionary_login_continues == null)
                {
                    return null;
                }
                LoginBonusContinue loginBonusContinue = new LoginBonusContinue();

                // The -1 start value is overwritten by the out argument, so it is not a default
                // for a failed read, which returns null instead.
                int continue_day = -1;
                if (!Core.NetworkMessage.GetPacketParam(iDictionary_login_continues, "continue_day", out continue_day))
                {
                    return null;
                }
                loginBonusContinue.continue_day = continue_day;

                // Fills the new entry's item list in place through ref; a false return discards
                // the whole result.
                if (!LoginItem.JsonDeserializeArray(iDictionary_login_continues, "login_continue_items", ref loginBonusContinue.login_continue_items))
                {
                    return null;
                }
                // Entries are appended in array order.
                loginContinues.login_continues.Add(loginBonusContinue);
            }
            return loginContinues;
        }
        return null;
    }

}
