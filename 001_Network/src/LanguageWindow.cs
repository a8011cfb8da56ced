using UnityEngine;

/// <summary>
/// 言語選択ウィンドウ．
/// The title shows it on a first boot, when no language is saved; a language button saves the
/// chosen language and closes it, and the title goes on once the window is inactive.
/// </summary>
public class LanguageWindow : MonoBehaviour
{
	/// <summary>
	/// 言語ボタン押下（引数はボタンの言語ID）
	/// </summary>
	public void OnButtonClickLanguage(int languageId)
	{
		Sound.PlayDecideSE();
		SaveDataManager.Data.m_LanguageID = (DataBase.Language)languageId;
		SaveDataManager.Save();
		gameObject.SetActive(false);
	}
}
