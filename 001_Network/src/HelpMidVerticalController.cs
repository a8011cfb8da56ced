/*
 * Resizes the bottom padding of two vertical layout groups when a mid-level help toggle is
 * clicked. While it is open, the space grows to fit its child toggles; when it is closed, the
 * padding returns to its defaults. It extends HelpToggleButton, reusing that class's arrow setup
 * at Start and its OnValueChanged handling on click.
 */
using UnityEngine;
using UnityEngine.UI;

// 中ディレクトリ
public class HelpMidVerticalController : HelpToggleButton
{
    public GameObject eToggleChildObj;
    public int eToggleSize = 113;
    public int eBottomDefault;
    public int mPadding = 30;
    public VerticalLayoutGroup eLayout;
    public VerticalLayoutGroup eCollapseLayout;
    public int mLS_Padding;

    // Use this for initialization
    void Start ()
    {
        initArrow(eToggleChildObj.transform.childCount);
    }
	
    // Update is called once per frame
    void Update ()
    {
		
    }

    public void OnClick()
    {
        if (eToggle != null && eToggleChildObj != null && eLayout != null)
        {
            OnValueChanged();
            if (eToggle.isOn == true)
            {
                Toggle[] childList = eToggleChildObj.GetComponentsInChildren<Toggle>();
                if (childList.Length > 0)
                {
                    // Example: three child toggles with size 113 and padding 30 give 369. The
                    // collapse layout gets the negated row height plus both paddings.
                    eLayout.padding.bottom = (eToggleSize * childList.Length) + mPadding;
                    eCollapseLayout.padding.bottom = -(eToggleSize * childList.Length) + mPadding + mLS_Padding;
                }
                else
                {
                    eLayout.padding.bottom = eBottomDefault;
                    eCollapseLayout.padding.bottom = 0;
                }
            }
            else
            {
                eLayout.padding.bottom = eBottomDefault;
                eCollapseLayout.padding.bottom = 0;
            }
        }
    }
}
