namespace Login
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ログインボーナスのアイテム1つ
	/// Shows one reward: an item's icon and name, or a footballer's name, with its count and the
	/// received / today marks.
	/// </summary>
	public class BonusItem : MonoBehaviour
	{
		// ◆ [Member]

		/// <summary>アイテムアイコン</summary>
		public RawImage eIcon;

		/// <summary>名前</summary>
		public Text eName;

		/// <summary>個数</summary>
		public Text eNum;

		/// <summary>取得済マーク</summary>
		public GameObject eGetMark;

		/// <summary>本日のマーク</summary>
		public GameObject eTodayMark;


		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			if (eIcon != null)
			{
				eIcon.texture = null;
			}
		}


		/// <summary>
		/// 初期化
		/// The marks appear at once; immediate is kept for the callers, which pass it on to every
		/// row.
		/// </summary>
		public void Init(LoginItem item, bool get_check, bool today_check, bool immediate)
		{
			Clear();

			if (eGetMark != null)
			{
				eGetMark.SetActive(get_check);
			}
			if (eTodayMark != null)
			{
				eTodayMark.SetActive(today_check);
			}
			if (item == null)
			{
				return;
			}

			string name = string.Empty;
			if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				ItemData item_data = ItemDataManager.Get(item.target_value);
				if (item_data != null)
				{
					name = item_data.name;
					if (eIcon != null)
					{
						eIcon.texture = item_data.LoadIcon();
					}
				}
			}
			else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
			{
				PcFootballerData footballer = PcFootballerDataManager.Get(item.target_value);
				if (footballer != null)
				{
					name = footballer.name;
				}
			}
			else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
			{
				MaxFootballerData max = MaxFootballerDataManager.Get(item.target_value);
				if (max != null)
				{
					PcFootballerData footballer = PcFootballerDataManager.Get(max.pc_footballer_id);
					if (footballer != null)
					{
						name = footballer.name;
					}
				}
			}

			if (eIcon != null)
			{
				eIcon.enabled = (eIcon.texture != null);
			}
			if (eName != null)
			{
				eName.text = name;
			}
			if (eNum != null)
			{
				eNum.text = item.cnt.ToString();
			}
		}
	}
}
