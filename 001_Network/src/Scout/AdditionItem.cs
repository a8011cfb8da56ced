using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウトのおまけのアイテム．Shows a bonus item of a gacha step and its count.
	/// </summary>
	public class AdditionItem : ScoutBase
	{
		public Text			eNameText;		// アイテム名
		public Text			eCountText;		// 個数
		public GameObject	eItemImage;		// アイテム画像

		public void Init(ref ItemData item, int cnt)
		{
			eNameText.text = item.name;
			GameCommonManager.SetItemImage(eItemImage, item.id);
			eCountText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NUM"), cnt);
		}
	}
}
