/*
 * Fills one set of a player's ability display. Rows are addressed by index into eNumbers or
 * eTexts, and an index out of range or a missing row is skipped without an error. SetNumber passes
 * the set's two formats down to the ParamNumber row, and SetView shows either the field or the
 * keeper view.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選手の能力値の表示の1組。能力値の行 (ParamNumber) と文字の行 (スキル名など) を番号で持ち、
/// フィールドプレイヤーとキーパーで表示を切り替える。
/// </summary>
public class ParamSet : MonoBehaviour
{
	public ParamNumber[] eNumbers;			///< 能力値の行 (番号順)
	public Text[] eTexts;					///< 文字の行 (番号順)
	public GameObject eFieldView;			///< フィールドプレイヤーの表示
	public GameObject eKeeperView;			///< キーパーの表示
	public string eBaseFormat = "{0}";		///< 能力値の書式
	public string eAddFormat = "+{0}";		///< ボーナスの書式

	/// <summary>
	/// 減少の矢印を出すようになったか (SetReverseArrow の最後の値)
	/// </summary>
	public bool StartEnd { get; private set; }

	/// <summary>
	/// フィールドプレイヤー/キーパーの表示に切り替える
	/// </summary>
	public void SetView(bool is_keeper)
	{
		if (eFieldView != null) eFieldView.SetActive(!is_keeper);
		if (eKeeperView != null) eKeeperView.SetActive(is_keeper);
	}

	public void SetText(int id, string text)
	{
		// A negative or too large id, or an empty slot, leaves the text as it was rather than
		// throwing.
		if (eTexts != null && id >= 0 && id < eTexts.Length && eTexts[id] != null)
		{
			eTexts[id].text = text;
		}
	}

	public ParamNumber GetParamNumber(int id)
	{
		if (eNumbers != null && id >= 0 && id < eNumbers.Length)
		{
			return eNumbers[id];
		}
		return null;
	}

	/// <summary>
	/// Every row in the set gets the same eBaseFormat and eAddFormat. An unknown id does nothing,
	/// because GetParamNumber returns null for it.
	/// </summary>
	public void SetNumber(int id, string base_text, string add_text, ParamNumber.Show show)
	{
		ParamNumber number = GetParamNumber(id);
		if (number != null)
		{
			number.SetNumber(base_text, add_text, eBaseFormat, eAddFormat, show);
		}
	}

	public void SetReverseArrow(bool reverse)
	{
		StartEnd = reverse;
	}
}
