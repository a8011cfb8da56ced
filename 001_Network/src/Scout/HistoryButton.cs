using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウト履歴のボタン．The last panel of the scout top list; it opens the draw history.
	/// </summary>
	public class HistoryButton : PanelButton
	{
		/// <summary>
		/// Returns the button width for layout, or 0 when no texture was given.
		/// </summary>
		public float Init(ref Texture texture)
		{
			clear();
			base.Init();

			float width = 0.0f;
			m_Index = PanelButton.INDEX_HISTORIES;

			if (texture != null)
			{
				if (eThemeImage != null)
				{
					eThemeImage.texture = texture;
				}
				if (eRectTransform != null)
				{
					width = eRectTransform.sizeDelta.x;
				}
			}

			if (eLockButton != null)
			{
				eLockButton.mLocked = false;
			}
			if (eLockThemeImage != null)
			{
				eLockThemeImage.mLocked = false;
			}
			if (eTextScoutTitle != null)
			{
				eTextScoutTitle.text = TextDataManager.Change("MSG_GACHAHISTORY_T_01");
			}
			if (eInfoButton != null)
			{
				eInfoButton.gameObject.SetActive(false);
			}
			return width;
		}
	}
}
