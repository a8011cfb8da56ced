using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウト候補の選手．Shows a footballer of the gacha lineup with the range it comes in.
	/// </summary>
	public class CandidateFootballer : ScoutBase
	{
		public Text			eNameText;		// 選手名
		public Text			eCountText;		// 個数の幅
		public GameObject	eRarity;		// レアリティ
		public GameObject	ePosition;		// ポジション

		public void Init(ref OwnedFootballerData footballer, int cnt_min, int cnt_max)
		{
			PcFootballerData pc_data = footballer.pcData;
			eNameText.text = pc_data.name;
			GameCommonManager.SetRarityShortImage(eRarity, pc_data.rarity_id);
			GameCommonManager.SetPositionImage(ePosition, (Player.category)pc_data.position_id);
			// Quantity range of the unit, e.g. "1～3"; a single value when min and max agree.
			eCountText.text = (cnt_min == cnt_max) ? cnt_min.ToString() : string.Format("{0}～{1}", cnt_min, cnt_max);
		}
	}
}
