using UnityEngine;
using UnityEngine.UI;

namespace MiniGame
{
	/// <summary>
	/// ミニゲームの操作ボタン．
	/// One button per Type; the game sets what a button does, which one shows and whether it
	/// reacts. The labels are text ids set per button, looked up when the game changes.
	/// </summary>
	public class ButtonManager : MonoBehaviour
	{
		public enum Type
		{
			LIFT,		// リフティング
			NUM,
		}

		public delegate void OnClickCallback();

		public Button[]		eButtons;			// Type 順
		public Text[]		eButtonTexts;		// Type 順
		public string[]		eButtonTextIds;		// Type 順

		private OnClickCallback[]	m_callbacks = new OnClickCallback[(int)Type.NUM];

		public void SetBtnListener(Type type, OnClickCallback callback)
		{
			m_callbacks[(int)type] = callback;
			Button button = eButtons[(int)type];
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => {
				OnClickCallback click = m_callbacks[(int)type];
				if (click != null)
				{
					click();
				}
			});
		}

		/// <summary>
		/// そのボタンだけを表示する
		/// </summary>
		public void ChangeShowBtn(Type type)
		{
			gameObject.SetActive(true);
			for (int i = 0; i < eButtons.Length; i++)
			{
				eButtons[i].gameObject.SetActive(i == (int)type);
			}
		}

		public void SetEnableBtn(Type type, bool enable)
		{
			eButtons[(int)type].interactable = enable;
		}

		/// <summary>
		/// ゲームが変わった時：ボタンの文言を読み直す
		/// </summary>
		public void ChangeBtnText(MenuType menu_type)
		{
			for (int i = 0; i < eButtonTexts.Length && i < eButtonTextIds.Length; i++)
			{
				eButtonTexts[i].text = TextDataManager.Change(eButtonTextIds[i]);
			}
		}

		/// <summary>
		/// すべて非表示
		/// </summary>
		public void AllNonVisible()
		{
			foreach (Button button in eButtons)
			{
				button.gameObject.SetActive(false);
			}
		}
	}
}
