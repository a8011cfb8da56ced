/*
 * Shared behavior for help menu toggles. On each value change it rotates an optional arrow, flips
 * an animator's Open flag or refreshes a label toggle, and reports the selected help ID through
 * the callback delegate. Subclasses call initArrow at start to hide the arrow when there is no
 * vertical child list or no children.
 */
using UnityEngine;
using UnityEngine.UI;

// トグルボタン
public class HelpToggleButton : MonoBehaviour
{
    private static float ARROW_ANIMATION_TIME;

    public Toggle eToggle;
    public LabelToggle eLabelToggle;
    public Text eText;
    public Animator eAnimator;
    public GameObject eActiveTexObj;
    public Color eWhiteColor;
    public Color eBlackColor;
    public AnimationControler eOpenAnimationController;
    public GameObject e_arrow;

    public HelpDefine.HelpID mHelpID;
    public GameObject mVerticalObj;

    public delegate void UpdateTextView(HelpDefine.HelpID mHelpID);
    public UpdateTextView callback;

    protected void initArrow(int childCount)
    {
        if (e_arrow == null)
        {
            return;
        }
        if (mVerticalObj == null)
        {
            e_arrow.SetActive(false);
            return;
        }
        e_arrow.SetActive((childCount == 0) ? false : true);
    }

    private void updateArrow()
    {
        if (e_arrow == null)
        {
            return;
        }
        // Open rotates the arrow 90 degrees around the z axis; closed returns it to zero.
        Vector3 aim = (eToggle.isOn == true) ? Vector3.forward * 90f : Vector3.zero;
        iTween.RotateTo(e_arrow, aim, 0.083f);
    }

    public void OnValueChanged()
    {
        this.updateArrow();
        
        if (eAnimator != null)
        {
            iTween.AnimatorBoolState(eAnimator.gameObject, "Open", !eAnimator.GetBool("Open"));
        }
        else if (eLabelToggle != null)
        {
            eLabelToggle.UpdateView();
        }

        if (callback != null &&
            eToggle.isOn == true)
        {
            callback(mHelpID);
        }
        else if (callback != null &&
            eToggle.isOn == false)
        {
            // Closing reports the top ID and then frees assets that are no longer referenced.
            callback(HelpDefine.HelpID.top);
            Resources.UnloadUnusedAssets();
        }
    }
}
