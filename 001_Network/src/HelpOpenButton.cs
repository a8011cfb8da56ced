/*
 * Opens the help window at the integer help ID a button passes.
 */
using UnityEngine;

// ヘルプ開くボタン
public class HelpOpenButton : MonoBehaviour
{
    public void OnClick(int id)
    {
        StartCoroutine(HelpWindowManager.mInstance.Open((HelpDefine.HelpID)id));
    }
}
