using UnityEngine;

/// <summary>
/// タイトルの端末引き継ぎ. The title's device-change button opens the account-link dialog (SNSSelect)
/// here, as the others menu's device transfer does; on the title its password choice leads to the
/// title's transfer view (PassSetting).
/// </summary>
public class SNSDeviceSelect : MonoBehaviour
{
	/// <summary>
	/// 引き継ぎ方法の選択を開く
	/// </summary>
	public void SNSSelectButtonClick()
	{
		SNSSelect.CreateInstance();
		if (SNSSelect.IsInstance)
		{
			SNSSelect.Instance.gameObject.SetActive(true);
		}
	}
}
