/*
 * Shows a combo counter that Init sets and Add raises. Every change refreshes the text, and the
 * text is hidden while the count is 0 or below, so Reset hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGame
{
	/// <summary>
	/// コンボ数の表示
	/// </summary>
	public class Combo : MonoBehaviour
	{
		public Text eCount;		///< コンボ数

		public int mComboCount { get; private set; }

		public void Init(int count)
		{
			mComboCount = count;
			UpdateView();
		}

		public void Add(int count)
		{
			mComboCount += count;
			UpdateView();
		}

		public void Reset()
		{
			Init(0);
		}

		private void UpdateView()
		{
			if (eCount != null)
			{
				eCount.text = mComboCount.ToString();
				eCount.gameObject.SetActive(mComboCount > 0);
			}
		}
	}
}
