/*
 * Sets the app to 60 frames per second, keeps this object across scene loads, and creates and
 * initialises the Android plugin object once with the current activity. The reset button clears
 * the report log list, the FPS button toggles between 30 and 60, and getBatteryLevel asks the
 * plugin for the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BatteryCheck : MonoBehaviour 
{

    public Text ReportText;
    public Text MemoryText;
    public Text FpsText;

    public GameObject e_CanvasObj;

    private AndroidJavaObject m_pluginObject = null;

    private List<string> mReportLogs = new List<string>();

    private void Awake()
    {
        Application.targetFrameRate = 60;

        DontDestroyOnLoad(this.gameObject);

        initBattery();
    }

    private void Start()
    {
        OnClickResetButton();
    }

    private void Update()
    {
        
    }

    private void initBattery()
    {
        if (m_pluginObject == null)
        {
            AndroidJavaObject activity = NativeUtility.GetUnityActivity();

            m_pluginObject = new AndroidJavaObject("jp.co.miladex.pluginproject.PluginProject");

            m_pluginObject.Call("Init", new object[] { activity });
        }
    }

    public void OnClickResetButton()
    {

        mReportLogs.Clear();
    }

    public void OnClickFpsButton()
    {
        // Only an exact 60 switches to 30; any other rate, such as 30 or 45 set elsewhere,
        // switches to 60.
        int targetFrameRate = (Application.targetFrameRate == 60)? 30 : 60;

        Application.targetFrameRate = targetFrameRate;
    }

    private float getBatteryLevel()
    {
        float ret = 1f;


        // The plugin's int result is widened to float; with no plugin object the result stays 1.
        if (m_pluginObject != null)
        {
           ret = m_pluginObject.Call<int>("GetLevel");
       
        }
        return ret;
    }
}
