using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace UnionCup
{
	/// <summary>
	/// ユニオン杯の順位表．
	/// One row per union of the last ranking request (rank, union, points); the back button
	/// returns to the cup menu through the callback.
	/// </summary>
	public class UnionCupRanking : MonoBehaviour
	{
		public GameObject	ePanelPrefab;	// Text（順位、ユニオン名、ポイント）
		public Transform	eContent;
		public Text			eNotRecordText;

		private Action				m_backCallback = null;
		private bool				m_isHistory = false;
		private List<GameObject>	m_panelList = new List<GameObject>();

		/// <summary>
		/// 表示する．is_history: a past cup's ranking (no return to the menu's live state).
		/// </summary>
		public void Init(Action back_callback, bool is_history)
		{
			m_backCallback = back_callback;
			m_isHistory = is_history;
			if (m_panelList.Count == 0)
			{
				RegeneratePanels();
			}
			MenuCommon.Instance.SetOnButtonClickReturnCallback(OnButtonClickBack);
		}

		/// <summary>
		/// 順位の行を作り直す
		/// </summary>
		public void RegeneratePanels()
		{
			clearPanels();
			List<GuildRanking> rankings = UnionCupDataManager.GetInstance().mMessanger.mGuildRankings;
			if (rankings != null)
			{
				foreach (GuildRanking ranking in rankings)
				{
					GameObject obj = Instantiate(ePanelPrefab) as GameObject;
					obj.transform.SetParent(eContent, false);
					obj.SetActive(true);
					Text[] texts = obj.GetComponentsInChildren<Text>(true);
					if (texts.Length > 0)
					{
						texts[0].text = ranking.ranking.ToString();
					}
					if (texts.Length > 1)
					{
						texts[1].text = ranking.guild.guild_name;
					}
					if (texts.Length > 2)
					{
						texts[2].text = ranking.total_guild_get_point.ToString();
					}
					m_panelList.Add(obj);
				}
			}
			eNotRecordText.gameObject.SetActive(m_panelList.Count == 0);
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		public void finalize()
		{
			clearPanels();
			m_backCallback = null;
		}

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

		private void clearPanels()
		{
			foreach (GameObject panel in m_panelList)
			{
				Destroy(panel);
			}
			m_panelList.Clear();
		}
	}
}
