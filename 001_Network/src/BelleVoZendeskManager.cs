/*
 * Supplies the settings, tags and user details that the generic ZendeskManager base passes to its
 * native calls. getUserInfo builds one labelled line per field through setFormatVal, printing
 * "null" for missing values. Most values come from GameStateManager user data and master-data
 * lookups, and each is null when that user data is absent. CreateTicket maps a ticket type to a
 * single tag and opens a ticket request, which the base class extends with the default tags.
 */
using UnityEngine;

public class BelleVoZendeskManager : ZendeskManager<BelleVoZendeskManager>
{
    /// <summary>
    /// Printed in place of any null or empty value in the user info text.
    /// </summary>
    private static string NULL_VALUE = "null";
    public static string ZENDESK_APP_ID = "YOUR_ZENDESK_APP_ID";
    public static string ZENDESK_URL = "https://support.example";
    public static string ZENDESK_OAUTH = "YOUR_ZENDESK_OAUTH_CLIENT_ID";

    private static string DEFAULT_TICKET_BILLING_TAG = "Purchase";
    private static string DEFAULT_TICKET_MIGRATE_TAG = "Transfer";
    private static string DEFAULT_TICKET_REVIEW_TAG = "Review";
    private static string DEFAULT_TICKET_OTHER_TAG = "Other";

    public enum TicketType
    {
        IAP,
        MIGRATE,
        REVIEW,
        OTHER,
    }

    /// <summary>
    /// Set by the bridge's ShowChoiceDialog to "Title" or "Game Menu"; until then it prints as
    /// "null".
    /// </summary>
    private static string s_displayTitle = null;

    public static void SetDiaplayState(string disp)
    {
        s_displayTitle = disp;
    }

    protected override void authenticate()
    {
        // Sends an empty mail address, the club name (null without user data) and the MD5-hashed
        // UUID.
        __updateUserIdentity(getUserMailAddress(), getUserName(), getUserID());
    }

    protected override string[] getDefaultTag()
    {
        // Spaces become underscores, e.g. "Android OS 11" gives "Android_OS_11". The tags are
        // always {"SP", os, language code}, and the language code can be null.
        string os = SystemInfo.operatingSystem;
        os = os.Replace(' ', '_');

        string deviceType = "SP";
        return new string[] { deviceType, os, getLanguage() };
    }

    protected override string getAppID()
    {
        return ZENDESK_APP_ID;
    }

    protected override string getOAuthToken()
    {
        return ZENDESK_OAUTH;
    }

    protected override string getHelpURL()
    {
        return ZENDESK_URL;
    }

    /// <summary>
    /// Lines are appended in a fixed order, each ending in a newline.
    /// </summary>
    protected override string getUserInfo()
    {
        string ret = string.Empty;

        // 表示画面
        setFormatVal("表示画面：{0}\n", s_displayTitle, ref ret);

        // 機種名 .e.g iPad mini 2G
        setFormatVal("機種名：{0}\n", getDeviceModel(), ref ret);

        // coachid e.g 120000011905131658
        setFormatVal("Coach ID：{0}\n", getCoachID(), ref ret);

        // 国 .e.g JP
        setFormatVal("国：{0}\n", getCountryCode(), ref ret);

        // 言語 .e.g ja
        setFormatVal("言語：{0}\n", getLanguage(), ref ret);

        // タイムゾーン .e.g GMT+09:00
        setFormatVal("タイムゾーン：{0}\n", getTimeZone(), ref ret);

        // 地方 .e.g Z000091
        setFormatVal("地方：{0}\n", getRegion(), ref ret);

        // 所属リーグ .e.g DIV_2
        setFormatVal("所属リーグ：{0}\n", getDivision(), ref ret);

        // パブリッシャー
        setFormatVal("パブリッシャー：{0}\n", getPublisher(), ref ret);

        // アプリバージョン .e.g 1.4.2
        setFormatVal("アプリバージョン：{0}\n", getAppVersion(), ref ret);

        // UUID
        setFormatVal("UUID：{0}\n", getUserID(true), ref ret);

        return ret;
    }

    /// <summary>
    /// Appends one formatted line, e.g. "Coach ID：{0}\n" with null gives "Coach ID：null\n" and with
    /// "123" gives "Coach ID：123\n".
    /// </summary>
    private void setFormatVal(string format, string val, ref string ret)
    {
        string tmp = val;

        if (string.IsNullOrEmpty(val))
        {
            tmp = NULL_VALUE;
        }

        ret += string.Format(format, tmp);
    }

    private string getDeviceModel()
    {
        return SystemInfo.deviceModel;
    }

    private string getCoachID()
    {
        if (GameStateManager.mUserData.mValue == null)
        {
            return null;
        }

        long tmp = GameStateManager.mUserData.mValue.invitation_id;

        // An invitation id of 0 counts as absent, so the line reads "null".
        if (tmp == 0)
        {
            return null;
        }

        return tmp.ToString();
    }

    private string getCountryCode()
    {
        if (GameStateManager.mUserData.mValue == null)
        {
            return null;
        }

        // An unset nationality_id becomes 0 through GetValueOrDefault; a failed lookup at any step
        // returns null.
        var nationality = NationalityDataManager.Get(GameStateManager.mUserData.mValue.nationality_id.GetValueOrDefault());
        if (nationality == null)
        {
            return null;
        }

        var region = DataBase.ManagerBase<RegionDataManager, RegionData>.Get(nationality.region_id);
        if (region == null)
        {
            return null;
        }

        return region.country_code;
    }

    private string getLanguage()
    {
        LanguageData data = LanguageDataManager.Get((int)SaveDataManager.Data.m_LanguageID);
        if (data == null)
        {
            return null;
        }

        string ret = data.language_code;
        return ret;
    }

    private string getTimeZone()
    {
        return LocalTimeZone.GetTimeZoneName();
    }

    private string getRegion()
    {
        if (GameStateManager.mUserData.mValue == null)
        {
            return null;
        }

        var nationality = NationalityDataManager.Get(GameStateManager.mUserData.mValue.nationality_id.GetValueOrDefault());
        if (nationality == null)
        {
            return null;
        }

        // Follows the same chain as getCountryCode but returns the region's numeric id as text.
        var region = DataBase.ManagerBase<RegionDataManager, RegionData>.Get(nationality.region_id);
        if (region == null)
        {
            return null;
        }

        return region.id.ToString();
    }

    private string getDivision()
    {
        if (GameStateManager.mUserData.mValue == null)
        {
            return null;
        }

        // Division 2 gives "DIV_2"; only missing user data yields null.
        return "DIV_" + GameStateManager.mUserData.mValue.division_id.ToString();
    }

    private string getPublisher()
    {
        string ret = "MILADEX";
        return ret;
    }

    private string getAppVersion()
    {
        return AppVersion.GetAppVersionName();
    }

    private string getUserID(bool encode)
    {
        return getUUID(encode);
    }

    /// <summary>
    /// The override always hashes, so both the identity and the UUID line carry the MD5 value,
    /// never the raw UUID.
    /// </summary>
    protected override string getUserID()
    {
        return getUserID(true);
    }

    protected override string getUserName()
    {
        if (GameStateManager.mUserData.mValue == null)
        {
            return null;
        }

        return GameStateManager.mUserData.mValue.club_name;
    }

    protected override string getUserMailAddress()
    {
        return string.Empty;
    }

    public void CreateTicket(TicketType type)
    {
        // The title is empty. The base getTag puts the type tag before the defaults, so IAP gives
        // {"Purchase", "SP", os, language}.
        OpenCreateTicketWindow(string.Empty, getTags(type));
    }

    private string[] getTags(TicketType type)
    {
        switch (type)
        {
            case TicketType.IAP:
                return new string[] { DEFAULT_TICKET_BILLING_TAG };

            case TicketType.MIGRATE:
                return new string[] { DEFAULT_TICKET_MIGRATE_TAG };

            case TicketType.REVIEW:
                return new string[] { DEFAULT_TICKET_REVIEW_TAG };

            case TicketType.OTHER:
                return new string[] { DEFAULT_TICKET_OTHER_TAG };
        }
        // Reached only by a value outside the four members, giving no type tag.
        return new string[0];
    }

    private string getUUID(bool encode)
    {
        string uuid = UUIDUtility.Get();

        // The hash comes from the Md5 extension on the UUID string; without encode the raw UUID is
        // returned.
        if (encode)
        {
            return uuid.Md5();
        }

        return uuid;
    }
}
