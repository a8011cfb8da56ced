using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Textのローカライズ．
/// Shows the text of e_TextId from TextDataManager in the Text on this object. The looked-up text
/// is kept until ClearLanguage, so a language change needs ClearLanguage then TextUpdate.
/// </summary>
[RequireComponent(typeof(Text))]
public class CustomText : MonoBehaviour
{
	/// <summary>
	/// テキストID
	/// </summary>
	public string e_TextId;

	// 変換済みの文字列（null で未変換）
	private string m_text = null;

	public string TextId
	{
		get
		{
			return e_TextId;
		}
		set
		{
			e_TextId = value;
			m_text = null;
		}
	}

	void Start()
	{
		TextUpdate();
	}

	/// <summary>
	/// テキストを更新する
	/// </summary>
	public void TextUpdate()
	{
		if (string.IsNullOrEmpty(e_TextId))
		{
			return;
		}
		if (m_text == null)
		{
			m_text = TextDataManager.Change(e_TextId);
		}
		GetComponent<Text>().text = m_text;
	}

	/// <summary>
	/// 変換済みの文字列を捨てる（言語変更時）
	/// </summary>
	public void ClearLanguage()
	{
		m_text = null;
	}
}
