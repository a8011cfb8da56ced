using UnityEngine;

/// <summary>
/// Union cup result: the score evaluation window. Its pages (set in the scene) are shown one at a
/// time; each OK shows the next, and ResultWindowManager closes the window after the last.
/// </summary>
public class GuildScoreEvaluate : MonoBehaviour
{
	public GameObject[]	ePages;			// 評価ページ

	private int			m_pageIndex = 0;

	void OnEnable()
	{
		m_pageIndex = 0;
		showPage();
	}

	/// <summary>
	/// True once the last page is on screen.
	/// </summary>
	public bool IsAllShowEvaluate()
	{
		return ePages == null || m_pageIndex >= ePages.Length - 1;
	}

	/// <summary>
	/// Shows the next page.
	/// </summary>
	public void OnClick()
	{
		if (IsAllShowEvaluate())
		{
			return;
		}
		m_pageIndex++;
		showPage();
	}

	private void showPage()
	{
		if (ePages == null)
		{
			return;
		}
		for (int i = 0; i < ePages.Length; i++)
		{
			if (ePages[i] != null)
			{
				ePages[i].SetActive(i == m_pageIndex);
			}
		}
	}
}
