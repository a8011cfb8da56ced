using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウト候補のアイテム．Shows an item of the gacha lineup with the range it comes in.
	/// </summary>
	public class CandidateItem : ScoutBase
	{
		public Text			eNameText;		// アイテム名
		public Text			eCountText;		// 個数の幅
		public GameObject	eItemImage;		// アイテム画像

		public void Init(ref ItemData item, int cnt_min, int cnt_max)
		{
			eNameText.text = item.name;
			GameCommonManager.SetItemImage(eItemImage, item.id);
			// Quantity range of the unit, e.g. "1～3"; a single value when min and max agree.
			eCountText.text = (cnt_min == cnt_max) ? cnt_min.ToString() : string.Format("{0}～{1}", cnt_min, cnt_max);
		}
	}
}
