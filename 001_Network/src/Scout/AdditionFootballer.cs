using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウトのおまけの選手．Shows a bonus footballer of a gacha step at its level.
	/// </summary>
	public class AdditionFootballer : ScoutBase
	{
		public Text			eNameText;		// 選手名
		public Text			eCountText;		// レベル
		public GameObject	eRarity;		// レアリティ
		public GameObject	ePosition;		// ポジション

		public void Init(ref OwnedFootballerData footballer, int level)
		{
			PcFootballerData pc_data = footballer.pcData;
			eNameText.text = pc_data.name;
			GameCommonManager.SetRarityShortImage(eRarity, pc_data.rarity_id);
			GameCommonManager.SetPositionImage(ePosition, (Player.category)pc_data.position_id);
			eCountText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), level);
		}
	}
}
