using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 監督のミッション（条件の一覧と達成状態）
/// </summary>
public class MissionPanel : MonoBehaviour
{
	/// <summary>
	/// 条件ひとつ
	/// </summary>
	public class MissionData
	{
		public string	mText = string.Empty;
		public bool		mIsClear = false;
	}

	public Text			eTitleText;
	public Text			eButtonText;
	public Text[]		eMissionText;		// 条件（行順）
	public GameObject[]	eClearMark;			// 達成済み（行順）

	/// <summary>
	/// Fills the rows in order; rows beyond the data are hidden.
	/// </summary>
	public void SetMissionData(MissionData[] data)
	{
		for (int i = 0; i < eMissionText.Length; i++)
		{
			bool active = i < data.Length;
			eMissionText[i].gameObject.SetActive(active);
			eClearMark[i].SetActive(active && data[i].mIsClear);
			if (active)
			{
				eMissionText[i].text = data[i].mText;
			}
		}
	}

	public void SetMissionTitle(string title)
	{
		eTitleText.text = title;
	}

	public void SetButtonText(string text)
	{
		eButtonText.text = text;
	}
}
