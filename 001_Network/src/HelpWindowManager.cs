/*
 * Lazily builds one help window from a Resources prefab and drives its lifetime. Open registers
 * the window with the back-button handler, shows the loading indicator, loads menu and text data,
 * and fills the title and menu labels when text data exists. It then waits for the category
 * manager's Open before hiding the indicator. Close undoes the registration and data loads and
 * destroys the object, and Update routes the back button to Close.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HelpWindowManager : MonoBehaviour
{
    static readonly string PREFAB_NAME = "Scene/Help/prefab/HelpWindow";
    private static HelpWindowManager m_instance;
    public static HelpWindowManager mInstance { get { return GetInstance(); } }

    public HelpCategoryManager eHelp;

    public Text eTitle;
    public Text eMenu;

    public static HelpWindowManager GetInstance()
    {
        // After Close destroys the object, Unity's overloaded null check makes the next access
        // instantiate a new window from the prefab.
        if (m_instance == null)
        {
            GameObject prefab = Instantiate(Resources.Load(PREFAB_NAME)) as GameObject;
            m_instance = prefab.GetComponent<HelpWindowManager>();
        }

        return m_instance;
    }

    public IEnumerator Open(HelpDefine.HelpID help_id)
    {
        BackButtonManager.Instance.AddList(gameObject,false);
        GameStateManager.GetInstance().SetLoadingCircle(true, true);
        DataBase.ManagerBase<HelpMenuDataManager, HelpMenuData>.GetInstance().Load(-1);
        DataBase.ManagerBase<HelpTextDataManager, HelpTextData>.GetInstance().Load(-1);
        if (TextDataManager.IsExistInstance == true)
        {
            if (this.eTitle != null)
            {
                this.eTitle.text = TextDataManager.Get("MSG_HELPCONTENTS_T_TITLE").text;
            }
            if (this.eMenu != null)
            {
                this.eMenu.text = TextDataManager.Get("MSG_HELPCONTENTS_T_MENU").text;
            }
        }

        yield return StartCoroutine(HelpWindowManager.m_instance.eHelp.Open(help_id));

        GameStateManager.GetInstance().SetLoadingCircle(false, true);
    }

    public void Close()
    {
        BackButtonManager.Instance.DeleteList(gameObject);
        GameStateManager.GetInstance().SetLoadingCircle(false,true);
        HelpMenuDataManager.GetInstance().Reset();
        HelpTextDataManager.GetInstance().Reset();
        Sound.PlayCancelSE();
        Destroy(gameObject);
    }

    public void Update()
    {
        BackButtonManager.Instance.BackButtonProc(gameObject, Close);
    }
}
