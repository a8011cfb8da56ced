/*
 * Lists the CareerRaidsData rows whose schedule is current, one panel each with club name and
 * emblem. OpenWindow destroys the previous panels, builds new ones, shows the empty text when none
 * qualify, and registers the window with BackButtonManager. Update routes the back button to
 * OnButtonClickClose, which unregisters and hides the window but keeps its panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// レジェンド（レイド）一覧のウィンドウ．
/// Lists the legend clubs that can appear now (by their schedule); opened from an area or a
/// league, whose id it keeps. Close hides it.
/// </summary>
public class RaidBattleLogWindow : MonoBehaviour
{
	public Text			eTextTitle;
	public Text			eTextSubTitle;
	public GameObject	ePanelPrefab;		// Text（クラブ名）とエンブレム
	public Transform	eContent;
	public GameObject	eTextEmpty;

	private int?				m_areaId = null;
	private int?				m_leagueId = null;
	private List<GameObject>	m_panelList = new List<GameObject>();

	public void SetTextTitle(string text)
	{
		eTextTitle.text = text;
	}

	public void SetTextSubTitle(string text)
	{
		eTextSubTitle.text = text;
	}

	/// <summary>
	/// 開く（エリアまたはリーグから）
	/// </summary>
	public void OpenWindow(int? area_id, int? league_id)
	{
		m_areaId = area_id;
		m_leagueId = league_id;

		// Old panels are destroyed first so that reopening the window does not duplicate rows.
		foreach (GameObject panel in m_panelList)
		{
			Destroy(panel);
		}
		m_panelList.Clear();

		foreach (CareerRaidsData data in DataBase.ManagerBase<CareerRaidsDataManager, CareerRaidsData>.AllData)
		{
			// Rows outside their time window are skipped, so the list depends on when the window
			// opens.
			if (!GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
			{
				continue;
			}
			GameObject obj = Instantiate(ePanelPrefab) as GameObject;
			// Passing false keeps the prefab's local layout under the content instead of its world
			// position.
			obj.transform.SetParent(eContent, false);
			obj.SetActive(true);
			// Passing true also finds an inactive Text; the first Text found receives the club
			// name.
			obj.GetComponentInChildren<Text>(true).text = data.club_name;
			GameCommonManager.SetEmblemItemImage(obj, data.emblem_item_id);
			m_panelList.Add(obj);
		}
		eTextEmpty.SetActive(m_panelList.Count == 0);

		gameObject.SetActive(true);
		BackButtonManager.Instance.AddList(gameObject);
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject, OnButtonClickClose);
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void OnButtonClickClose()
	{
		Sound.PlayCancelSE();
		BackButtonManager.Instance.DeleteList(gameObject);
		// Only hides the window; its panels are destroyed on the next OpenWindow.
		gameObject.SetActive(false);
	}
}
