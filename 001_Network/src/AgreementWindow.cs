using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 利用規約への同意ウィンドウ．
/// Shown by the title before the game starts; agreeing or declining closes it and leaves the
/// answer in mResult, which the title reads once the window is inactive.
/// </summary>
public class AgreementWindow : MonoBehaviour
{
	public enum RESULT
	{
		NONE = 0,
		OK = 1,		// 同意した
		CLOSE = 2,	// 同意しなかった
	}

	// 規約の本文（ローカライズ済みの文言を更新する）
	public CustomText[]		e_Texts;

	[HideInInspector]
	public RESULT			mResult;

	/// <summary>
	/// 表示の初期化
	/// </summary>
	public void SetInit()
	{
		mResult = RESULT.NONE;
		foreach (CustomText text in e_Texts)
		{
			text.ClearLanguage();
			text.TextUpdate();
		}
	}

	/// <summary>
	/// 同意する
	/// </summary>
	public void OnButtonClickAgree()
	{
		if (mResult != RESULT.NONE)
		{
			return;
		}
		Sound.PlayDecideSE();
		mResult = RESULT.OK;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 同意しない
	/// </summary>
	public void OnButtonClickDisagree()
	{
		if (mResult != RESULT.NONE)
		{
			return;
		}
		Sound.PlayCancelSE();
		mResult = RESULT.CLOSE;
		gameObject.SetActive(false);
	}
}
