using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// チャットのログ表示．
/// One row per message of the open room's log (ChatData), under the scroll content, its text in the
/// row's Text; new messages scroll the view to the bottom. The row prefab is loaded while the window
/// is open (InitializeResource / FinalizeResource).
/// </summary>
public class ChatWindowLogField : MonoBehaviour
{
	private static readonly string	LOG_PREFAB = "Common/Chat/ChatLogPanel";

	public ScrollRect	e_ScrollRect;

	private GameObject			m_logPrefab = null;
	private List<GameObject>	m_logList = new List<GameObject>();

	public void InitializeResource()
	{
		m_logPrefab = Resources.Load<GameObject>(LOG_PREFAB);
	}

	public void FinalizeResource()
	{
		Reset();
		m_logPrefab = null;
	}

	/// <summary>
	/// 表示を初期化する（ログを表示し直して先頭から）
	/// </summary>
	public void Initialize()
	{
		showLog();
		e_ScrollRect.verticalNormalizedPosition = 1.0f;
	}

	/// <summary>
	/// ログを消す
	/// </summary>
	public void Reset()
	{
		foreach (GameObject log in m_logList)
		{
			Destroy(log);
		}
		m_logList.Clear();
	}

	/// <summary>
	/// 新着を表示する（一番下へ）
	/// </summary>
	public void UpdateNewMessage()
	{
		showLog();
		e_ScrollRect.verticalNormalizedPosition = 0.0f;
	}

	// 表示中のルームのログを一行ずつ並べる
	private void showLog()
	{
		Reset();
		foreach (string message in ChatData.Instance.GetCurrentRoom().GetLog())
		{
			GameObject row = Instantiate(m_logPrefab);
			row.transform.SetParent(e_ScrollRect.content, false);
			row.GetComponent<Text>().text = message;
			m_logList.Add(row);
		}
	}
}
