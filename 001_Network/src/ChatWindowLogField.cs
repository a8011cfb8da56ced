using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// チャットのログ表示．
/// One row per chat line under the scroll content; new lines scroll the view to the bottom. The
/// row prefab is loaded while the window is open (InitializeResource / FinalizeResource).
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
	/// 表示を初期化する（ログを消して先頭から）
	/// </summary>
	public void Initialize()
	{
		Reset();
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
		e_ScrollRect.verticalNormalizedPosition = 0.0f;
	}
}
