using UnityEngine;
using Network;
using UnionCup;

namespace UnionClient
{
	/// <summary>
	/// ユニオンカップ履歴．
	/// The union scene's CUP_HISTORY screen: the union's result in its last cup, shown through a
	/// UnionCupSituation whose cup-info and ranking buttons come back here. The ranking of that cup
	/// is requested and shown over this screen as a history ranking.
	/// </summary>
	public class UnionCupHistory : MonoBehaviour
	{
		// 履歴のメインのオブジェクト
		public GameObject			eMainObj;
		// ユニオンカップの状況を示すパネル
		public UnionCupSituation	eUnionCupSituation;
		// 順位表Prefab
		public GameObject			eRankingPrefab;

		// 順位表
		private UnionCupRanking		m_unionCupRanking = null;
		// 順位の取得待ち
		private bool				m_isWaitRanking = false;

		/// <summary>
		/// The screen is shown by the union scene activating it; each showing fills the panel
		/// with the union's last cup.
		/// </summary>
		void OnEnable()
		{
			UnionMessenger messenger = UnionMessenger.Instance;
			if (eUnionCupSituation != null && messenger.mCurrentGuildCupScheduleId != null)
			{
				eUnionCupSituation.Init(this, messenger.mGuild, messenger.mCurrentGuildCupScheduleId.Value, messenger.mCurrentGuildCupResult);
			}
		}

		void Update()
		{
			if (!m_isWaitRanking)
			{
				return;
			}

			// 通信中はメッセージ更新を行わない
			Messanger m = UnionCupDataManager.GetInstance().mMessanger;
			if (m.IsConnect())
			{
				return;
			}
			m_isWaitRanking = false;

			// A cup with no ranks still opens the standings, showing an empty table.
			if ((m.mCommand == Common.ApiType.GetGuildCupRanks && m.mStatusCode == StatusCode.OK) ||
				m.mStatusCode == StatusCode.GUILD_CUP_RANKING_NOT_FOUND)
			{
				GameObject obj = Object.Instantiate(eRankingPrefab) as GameObject;
				obj.transform.SetParent(this.transform, false);
				m_unionCupRanking = obj.GetComponent<UnionCupRanking>();
				m_unionCupRanking.Init(backFromRanking, true);
				eMainObj.SetActive(false);
			}
		}

		/// <summary>
		/// 開催情報
		/// </summary>
		public void ClickCupInfo()
		{
			UnionScene scene = GetComponentInParent<UnionScene>();
			if (scene != null)
			{
				scene.GoToUnionCupInfo();
			}
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 順位表
		/// </summary>
		public void ClickRanking()
		{
			if (!GameStateManager.mIsBusy && !m_isWaitRanking)
			{
				UnionMessenger messenger = UnionMessenger.Instance;
				// With no last cup, ranks are requested for id 0.
				int scheduleId = messenger.mCurrentGuildCupScheduleId != null ? messenger.mCurrentGuildCupScheduleId.Value : 0;
				m_isWaitRanking = true;
				UnionCupDataManager.GetInstance().mMessanger.GetGuildCupRanks(scheduleId);
			}
			Sound.PlayDecideSE();
		}

		/// <summary>
		/// 順位表から戻って来た時の処理
		/// </summary>
		private void backFromRanking()
		{
			eMainObj.SetActive(true);
			m_unionCupRanking.finalize();
			Destroy(m_unionCupRanking.gameObject);
			m_unionCupRanking = null;
			UnionScene scene = GetComponentInParent<UnionScene>();
			if (scene != null)
			{
				MenuCommon.Instance.SetOnButtonClickReturnCallback(scene.OnButtonClickReturn);
			}
		}
	}
}
