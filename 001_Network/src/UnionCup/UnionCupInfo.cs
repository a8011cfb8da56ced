using UnityEngine;
using UnityEngine.UI;
using System;

namespace UnionCup
{
	/// <summary>
	/// ユニオン杯の開催情報．
	/// Shows the cup of the schedule (name, period); the header's back button and the close
	/// button go back to the cup menu through the callback.
	/// </summary>
	public class UnionCupInfo : MonoBehaviour
	{
		public Text		eTitleText;
		public Text		eNameText;
		public Text		ePeriodText;

		private Action	m_backCallback = null;

		public void Init(int schedule_id, Action back_callback)
		{
			m_backCallback = back_callback;
			GuildCupSchedulesData data = GuildCupSchedulesDataManager.Get(schedule_id);
			if (data != null)
			{
				eNameText.text = data.name;
				ePeriodText.text = string.Format("{0} - {1}", data.day_1_start_at, data.day_7_end_at);
			}
			MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickBack);
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void Exit()
		{
			m_backCallback = null;
		}

		/// <summary>
		/// 戻る
		/// </summary>
		public void OnButtonClickBack()
		{
			if (m_backCallback == null)
			{
				return;
			}
			Sound.PlayCancelSE();
			Action callback = m_backCallback;
			m_backCallback = null;
			callback();
		}
	}
}
