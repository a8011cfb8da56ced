using UnityEngine;
using UnityEngine.UI;

namespace Scout
{
	/// <summary>
	/// スカウト履歴．The messenger's page of the user's draws, one row each in the server's order
	/// (newest first), and the page. The scene builds this screen again on a page change, so it reads
	/// the page on creation; its next and previous buttons go to the scene.
	/// </summary>
	public class ScoutHistory : ScoutBase
	{
		public ScoutScene eScoutScene;
		public Text eTitleText;
		public GameObject eLayout;				// 行の親
		public ScoutHistoryPanel ePanel;		// 行のプレハブ
		public Text ePageNumber;
		public Text ePageNumberSlash;
		public Text ePageNumberMax;

		void Awake()
		{
			Messanger messanger = eScoutScene.GetMessanger();
			eTitleText.text = TextDataManager.Change("MSG_GACHAHISTORY_T_01");
			ePageNumber.text = TextDataManager.Change("MSG_COMMON_T_PAGENUM01").Replace("{0}", messanger.mNowPage.ToString());
			ePageNumberSlash.text = TextDataManager.Change("MSG_COMMON_T_PARTITION4FRACTION");
			ePageNumberMax.text = TextDataManager.Change("MSG_COMMON_T_PAGENUM02").Replace("{0}", messanger.mMaxPage.ToString());
			// An empty page leaves the messenger's list null: no rows.
			if (messanger.mGachaHistories == null)
			{
				return;
			}
			foreach (GachaHistory history in messanger.mGachaHistories)
			{
				ScoutHistoryPanel panel = Instantiate(ePanel);
				panel.transform.SetParent(eLayout.transform, false);
				panel.Init(history);
			}
		}

		public void ClickNextPageButton()
		{
			eScoutScene.ClickNextPageButton();
		}

		public void ClickPrevPageButton()
		{
			eScoutScene.ClickPrevPageButton();
		}
	}
}
