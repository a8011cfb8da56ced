using UnityEngine;
using UnityEngine.UI;

namespace PlayerSort
{
	/// <summary>
	/// ソート画面のリストボタン（ラベル付きトグル）
	/// </summary>
	public class ListButton : ToggleButton
	{
		/// <summary>
		/// _isLabel writes the text of key _label into the Text under the toggle; _fontSize above 0 sets its
		/// size. _enable makes the toggle usable.
		/// </summary>
		public void Init(int _id, string _label, bool _enable, bool _isOn, bool _isLabel, ValueChangeCallBack _cb, int _fontSize)
		{
			if (_isLabel)
			{
				Text text = GetComponentInChildren<Text>(true);
				if (text != null)
				{
					text.text = TextDataManager.Change(_label);
					if (_fontSize > 0)
					{
						text.fontSize = _fontSize;
					}
				}
			}
			m_toggle.interactable = _enable;
			Init(_id, _isOn, _cb);
		}

		public Toggle GetToggle()
		{
			return m_toggle;
		}

		/// <summary>
		/// Stops reporting changes; the toggle's listener stays for the next Init.
		/// </summary>
		public void Exit()
		{
			m_callback = null;
		}
	}
}
