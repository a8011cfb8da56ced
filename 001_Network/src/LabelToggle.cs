using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ラベル付きトグル．UpdateView colours the label by the toggle's state.
/// </summary>
[RequireComponent(typeof(Toggle))]
public class LabelToggle : MonoBehaviour
{
	// ラベル
	public Text		view;

	// ラベルの色（オン／オフ）
	public Color	eOnColor = Color.white;
	public Color	eOffColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	void Start()
	{
		UpdateView();
	}

	/// <summary>
	/// 表示を更新する
	/// </summary>
	public void UpdateView()
	{
		if (view == null)
		{
			return;
		}
		view.color = GetComponent<Toggle>().isOn ? eOnColor : eOffColor;
	}
}
