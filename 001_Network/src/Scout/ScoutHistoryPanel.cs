/*
 * Fills one history row from a GachaHistory record, looking up the schedule, the prize name and
 * the cost icon in the master data managers; a missing schedule or footballer leaves that text
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウト履歴の1行．One draw: the scout's name, what it gave and how many, its cost (the cost's
	/// icon, as the scout panels show it) and its date.
	/// </summary>
	public class ScoutHistoryPanel : MonoBehaviour
	{
		public Text			eScoutNameText;	// スカウト名
		public Text			eNameText;		// 選手名・アイテム名
		public Text			eCountText;		// 個数
		public RawImage		eCostIcon;		// 消費通貨
		public Text			eCostText;		// 利用額
		public Text			eDateText;		// 実行日時

		public void Init(GachaHistory history)
		{
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(history.gacha_schedule_id);
			eScoutNameText.text = (schedule != null) ? StringUtility.Format(TextDataManager.Change("MSG_GACHAHISTORY_T_10"), schedule.name) : string.Empty;
			// Only pc footballer targets are looked up as footballers; every other target type,
			// max footballers included, is named as an item.
			if (history.target_type == ScoutScene.TargetTypePcFootballer)
			{
				PcFootballerData pc_data = PcFootballerDataManager.Get(history.target_value);
				eNameText.text = (pc_data != null) ? pc_data.name : string.Empty;
			}
			else
			{
				eNameText.text = GameCommonManager.GetItemName(history.target_value);
			}
			eCountText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NUM"), history.cnt);
			ItemData cost = null;
			// Game points, paid money and medals map to fixed item categories, and any other cost
			// type uses the schedule's ticket category, so when there is no schedule the icon is
			// left empty.
			if (history.cost_type == ScoutScene.CostTypeGamePoint) cost = ScoutScene.GetCostItemData(ScoutScene.ItemCategoryGamePoint);
			else if (history.cost_type == ScoutScene.CostTypeMoney) cost = ScoutScene.GetCostItemData(ScoutScene.ItemCategoryTollMoney);
			else if (history.cost_type == ScoutScene.CostTypeMedal) cost = ScoutScene.GetCostItemData(ScoutScene.ItemCategoryMedal);
			else if (schedule != null) cost = ScoutScene.GetCostItemData(schedule.ticket_item_category);
			eCostIcon.texture = (cost != null) ? cost.LoadIcon() : null;
			eCostText.text = history.cost_value.ToString();
			eDateText.text = history.created;
		}
	}
}
