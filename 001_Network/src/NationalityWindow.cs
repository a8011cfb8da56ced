/*
 * Picks the player's nationality from two country codes: the device locale read through an Android
 * plugin, and the country returned by an IP lookup request. Update calls Init while in INIT; Init
 * reads the locale, sends the request and moves to WAIT. The response callback builds the
 * candidate list. With no candidates an error dialog is shown, one valid candidate is saved
 * directly, and several open a selection dialog. Saving writes the nationality, its region and a
 * resolution tier, hides the window and sets mResult, which holds CLOSE or ERROR once the window
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

public class NationalityWindow : MonoBehaviour
{
    //-----------------------------------------------
    //  変数 
    //-----------------------------------------------
    public enum RESULT
    {
        NONE = 0,
        CLOSE = 1,
        ERROR = 2,
    }

    private enum STATE
    {
        INIT,
        WAIT,
        ERROR,
    }

    /// <summary>
    /// Selected nationality, where 0 counts as no selection for CheckNationality and
    /// OnButtonClickOk.
    /// </summary>
    public int                                      mSelectNationalityID;
    [HideInInspector]
    public RESULT                                   mResult;

    /// <summary>
    /// INIT makes the next Update run Init. WAIT and ERROR do nothing, so only SetInit starts a new
    /// lookup.
    /// </summary>
    private STATE                                   mState;
    private string                                  mDeviceCountry = string.Empty;
    private string                                  mAPICountry = string.Empty;
    private AndroidJavaObject                       pluginObject;

    void Awake()
    {
    }

    void InitPlugin()
    {
        // The plugin object is made once and reused on later Init calls.
        if (pluginObject == null)
        {
            AndroidJavaObject currentActivity = NativeUtility.GetUnityActivity();
            pluginObject = new AndroidJavaObject("jp.co.miladex.pluginproject.PluginProject");
            pluginObject.Call("Init", new object[] { currentActivity });
        }
    }

    RegionData[] GetRegion(string str)
    {
        return RegionDataManager.GetArrayFromCountryCode(str);
    }

    // Use this for initialization
    void Start()
    {
        // Entering INIT here makes the first Update start the lookup.
        mState = STATE.INIT;
	}

    public void SetInit()
    {
        // Sends the window back to INIT so the next Update repeats the whole lookup.
        mState = STATE.INIT;
    }

    void Init()
    {
        InitPlugin();

        // Stays empty when no plugin object exists, and then only the IP result can give
        // candidates.
        string country = string.Empty;
        if (pluginObject != null)
        {
            country = pluginObject.Call<string>("GetLocaleDefaultCountry");
        }

        mDeviceCountry = country;

        var req = new MessageGetIpCountry(CallbackMessage);
        req.Send();

        // WAIT keeps Update from calling Init again while the request is pending.
        mState = STATE.WAIT;
    }

    void CallSelectNationality()
    {
        List<SelectWindowDialog.DataParam> data = new List<SelectWindowDialog.DataParam>();

        // Device-locale candidates go in first and IP candidates after, with duplicates skipped.
        AddNationalList(mDeviceCountry, ref data);
        AddNationalList(mAPICountry, ref data);

        // 存在しない場合
        if (data.Count == 0)
        {
            CheckErrorDialog();
            mState = STATE.ERROR;
        }
        // 一つだけだったら選択ダイアログを出さずに確定
        else if (data.Count == 1)
        {
            mSelectNationalityID = data[0].id;

            // データチェック

            if (CheckNationality(mSelectNationalityID))
            {
                SaveDataManager.Data.nationality_id = mSelectNationalityID;
                // 国が正しく選択されていれば、地域と解像度設定を正しく取得し保存する。
                SaveDataManager.Data.region_id = NationalityDataManager.GetRegionId(mSelectNationalityID);

                if (RegionDataManager.IsHighSpecResolution(SaveDataManager.Data.region_id))
                {
                    SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.HIGH_SPEC;
                }
                else
                {
                    SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.NORMAL_SPEC;
                }
                SaveDataManager.Save();
                gameObject.SetActive(false);
                mResult = RESULT.CLOSE;
            }
            else
            {
                CheckErrorDialog();
                mState = STATE.ERROR;
            }
        }
        else
        {
            // Several candidates open a selection dialog. Closing it asks whether to quit the app,
            // Yes quits, and any other answer takes no further step here.
            DialogManager.mInstance.CallSelectDialog(data.ToArray(), 0, SelectWindowDialog.TitleType.Nationality, SelectWindowDialog.ButtonType.Ok, 
                (Dialog dialog, int result) => 
                {
                    if (result == (int)SelectWindowDialog.Result.CLOSE)
                    {
                        string title = TextDataManager.Change("MSG_TITLE_01_01");
                        DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_COMMON_D_CLOSE"), title), BaseDialog.ButtonType.YesNo, 
                            (Dialog dialog_2, int result_2) => {
                                if (result_2 == (int)BaseDialog.Result.Yes) 
                                {
                                    Application.Quit();
                                }
                            }
                            , true);
                    }
                    else
                    {
                        SelectWindowDialog window = (SelectWindowDialog)dialog;
                        // The toggled ID is saved as chosen, while the single-candidate path first
                        // passes CheckNationality.
                        mSelectNationalityID = window.GetToggleId();
                        SaveDataManager.Data.nationality_id = mSelectNationalityID;
                        
                        // リージョンセレクトが正しく選択されていればひとまず、地域を確定する。
                        SaveDataManager.Data.region_id = NationalityDataManager.GetRegionId(mSelectNationalityID);

                        if (RegionDataManager.IsHighSpecResolution(SaveDataManager.Data.region_id))
                        {
                            SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.HIGH_SPEC;
                        }
                        else
                        {
                            SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.NORMAL_SPEC;
                        }
                        SaveDataManager.Save();
                        gameObject.SetActive(false);
                        mResult = RESULT.CLOSE;
                    }
                }
                , false);
        }
    }

    void AddNationalList(string country_code, ref List<SelectWindowDialog.DataParam> list)
    {
        int publisher = 0;
        // publisher ends as 1. A region with publisher 0 matches any client, and any other value
        // must equal 1, so publisher 2 is skipped while 0 or 1 is kept.
        publisher = 1;

        RegionData[] data = RegionDataManager.GetArrayFromCountryCode(country_code);

        if (data != null && data.Length > 0)
        {
            foreach (RegionData r in data)
            {
                NationalityData[] nationality_data = NationalityDataManager.GetArrayFromRegionId(r.id);
                foreach (NationalityData nationality in nationality_data)
                {
                    bool ok = false;
                    // Scans the list so a nationality reached from both country codes appears only
                    // once. An empty list accepts the first one.
                    if (list.Count > 0)
                    {
                        ok = true;
                        foreach (SelectWindowDialog.DataParam p in list)
                        {
                            if (p.id == nationality.id)
                            {
                                ok = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        ok = true;
                    }

                    // クライアント不一致はスキップ
                    if (r.publisher != 0 && r.publisher != publisher)
                    {
                        ok = false;
                    }

                    if (ok)
                    {
                        SelectWindowDialog.DataParam param = new SelectWindowDialog.DataParam();
                        param.id = nationality.id;
                        // The shown name puts the nationality name into a localized format.
                        param.name = StringUtility.Format(TextDataManager.Change("MSG_REGIONSELECT_T_003"), nationality.name);
                        param.text = TextDataManager.Change("MSG_REGIONSELECT_T_001");
                        list.Add(param);
                    }
                }
            }
        }
    }


    bool CallbackMessage(Core.NetworkMessage message)
    {
        bool retVal = false;

        switch (message.Api)
        {
            case Common.ApiType.GetIpCountry:
            {
                Network.MessageGetIpCountry msg = (Network.MessageGetIpCountry)message;
                // On success the API country is kept. On IP_GEOLOCATION_ERROR the list is built
                // from the device country alone. Any other failure returns false without building
                // a list, and the state stays WAIT.
                if (msg.IsSuccess)
                {
                    mAPICountry = msg.mCountryCode;
                    CallSelectNationality();
                    retVal = true;
                }
                else
                {
                    if (msg.Status == StatusCode.IP_GEOLOCATION_ERROR) 
                    {
                        mAPICountry = string.Empty;
                        CallSelectNationality();
                        retVal = true;
                    }
                }
            }
            break;
        }

        // True means the response was handled.
        return retVal;
    }

	// Update is called once per frame
	void Update()
    {
        switch(mState)
        {
            case STATE.INIT:
                Init();
                break;
            case STATE.WAIT:
                break;
            case STATE.ERROR:
                break;
        }
    }

    void Destroy()
    {
    }

    void CheckErrorDialog()
    {
        string text = string.Empty;
        text = TextDataManager.Change("MSG_REGIONSELECTERROR_D_001");
        DialogManager.mInstance.CallAppliDialogBase(text, BaseDialog.ButtonType.Ok,
            (Dialog dialog, int result) => { 
                        gameObject.SetActive(false);
                        // Acknowledging the error hides the window and reports ERROR to callers.
                        mResult = RESULT.ERROR;
            }, true);
    }

    bool CheckNationality(int id)
    {
        bool retVal = false;

        // Any nonzero ID passes, including negative ones.
        if (id != 0)
        {
            retVal = true;
        }
        else
        {
            retVal = false;
        }

        return retVal;
    }

    public void OnButtonClickOk()
    {
        // Applies the same nationality, region and resolution steps, and an ID of 0 shows the
        // error dialog instead.
        if (mSelectNationalityID != 0 && CheckNationality(mSelectNationalityID))
        {
            SaveDataManager.Data.nationality_id = mSelectNationalityID;
            SaveDataManager.Data.region_id = NationalityDataManager.GetRegionId(mSelectNationalityID);

            if (RegionDataManager.IsHighSpecResolution(SaveDataManager.Data.region_id))
            {
                SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.HIGH_SPEC;
            }
            else
            {
                SaveDataManager.Data.m_Resolution = CommonParam.RESOLUTION.NORMAL_SPEC;
            }

            gameObject.SetActive(false);
            mResult = RESULT.CLOSE;
        }
        else
        {
            CheckErrorDialog();
        }
    }
}
