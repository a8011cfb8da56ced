using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウト結果（まとめ）の選手．One footballer of a multi draw: level, and present-box mark.
	/// </summary>
	public class ElevenFootballer : ScoutBase
	{
		public Text			eNameText;		// 選手名
		public Text			eCountText;		// レベル
		public GameObject	eRarity;		// レアリティ
		public GameObject	ePosition;		// ポジション
		public GameObject	eMailbox;		// プレゼントボックスへ送られた

		/// <summary>
		/// Place of this result in the draw.
		/// </summary>
		public int			mIndex { get; private set; }

		/// <summary>
		/// Where the prize went (ScoutScene.AddFootballerToUserFootballer, AddItemToBox1, ...).
		/// </summary>
		public int			mGachaResult { get; private set; }

		public void Init(ref OwnedFootballerData footballer, int level, int gacha_result, bool is_mailbox, int index)
		{
			PcFootballerData pc_data = footballer.pcData;
			eNameText.text = pc_data.name;
			GameCommonManager.SetRarityShortImage(eRarity, pc_data.rarity_id);
			GameCommonManager.SetPositionImage(ePosition, (Player.category)pc_data.position_id);
			eCountText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), level);
			// is_mailbox: the prize was sent to the present box.
			eMailbox.SetActive(is_mailbox);
			mGachaResult = gacha_result;
			mIndex = index;
		}
	}
}
