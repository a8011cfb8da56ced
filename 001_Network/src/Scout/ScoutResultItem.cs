using UnityEngine;

namespace Scout
{
	/// <summary>
	/// スカウト結果のアイテム表示．Its labels are localised texts; Refresh looks them up again.
	/// </summary>
	public class ScoutResultItem : ScoutBase
	{
		/// <summary>
		/// 表示を更新する
		/// </summary>
		public void Refresh()
		{
			foreach (CustomText text in GetComponentsInChildren<CustomText>(true))
			{
				text.ClearLanguage();
				text.TextUpdate();
			}
		}
	}
}
