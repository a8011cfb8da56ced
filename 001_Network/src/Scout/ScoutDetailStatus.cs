/*
 * Puts the name of a gacha pickup into eNameText, choosing the lookup by the pickup's target type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// ガチャのピックアップ（選手・アイテム）の情報を表示するUI
	/// </summary>
	public class ScoutDetailStatus : ScoutBase
	{
		public Text		eNameText;		// 名前

		/// <summary>
		/// ピックアップを表示する
		/// </summary>
		public void Init(PickupUnits pickup)
		{
			if (pickup.target_type == ScoutScene.TargetTypePcFootballer)
			{
				eNameText.text = PcFootballerDataManager.Get(pickup.target_value).name;
			}
			else if (pickup.target_type == ScoutScene.TargetTypeMaxFootballer)
			{
				// A max footballer entry holds no name itself, so its pc_footballer_id is resolved
				// first and then that footballer's name is used.
				eNameText.text = PcFootballerDataManager.Get(MaxFootballerDataManager.Get(pickup.target_value).pc_footballer_id).name;
			}
			else
			{
				eNameText.text = GameCommonManager.GetItemName(pickup.target_value);
			}
		}
	}
}
