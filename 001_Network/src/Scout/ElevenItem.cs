using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウト結果（まとめ）のアイテム．One item of a multi draw: count, and present-box mark.
	/// </summary>
	public class ElevenItem : ScoutBase
	{
		public Text			eNameText;		// アイテム名
		public Text			eCountText;		// 個数
		public GameObject	eItemImage;		// アイテム画像
		public GameObject	eMailbox;		// プレゼントボックスへ送られた

		/// <summary>
		/// Place of this result in the draw.
		/// </summary>
		public int			mIndex { get; private set; }

		/// <summary>
		/// Where the prize went (ScoutScene.AddFootballerToUserFootballer, AddItemToBox1, ...).
		/// </summary>
		public int			mGachaResult { get; private set; }

		public void Init(ref ItemData item, int cnt, int gacha_result, bool is_mailbox, int index)
		{
			eNameText.text = item.name;
			GameCommonManager.SetItemImage(eItemImage, item.id);
			eCountText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NUM"), cnt);
			// is_mailbox: the prize was sent to the present box.
			eMailbox.SetActive(is_mailbox);
			mGachaResult = gacha_result;
			mIndex = index;
		}
	}
}
