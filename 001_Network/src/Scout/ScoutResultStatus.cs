using UnityEngine;

namespace Scout
{
	/// <summary>
	/// スカウト結果のステータス表示．Its labels are localised texts; Refresh looks them up again.
	/// </summary>
	public class ScoutResultStatus : ScoutBase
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
