/*
 * Fills a scroll content panel with prefab instances and keeps the panel's height in step with its
 * GridLayoutGroup rows. init builds m_contentsNum items once, from Start or the first AddObject,
 * and sizes the panel from the row count, cell height, spacing and padding. After that, AddObject
 * and DeleteObject add or subtract one row height (ItemScale) whenever the item count crosses a
 * row boundary. Each change sets m_update, so the next Update shows the scroll bar only when the
 * rows are taller than this object's rect. Reset deletes every item, restores a padding-only
 * height and moves the panel's vertical offset back to 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Scrollするオブジェクトコントロール
/// </summary>
public class ScrollGridViewControl : MonoBehaviour
{
	//! scriptの出力先を紐付けておく
	public GameObject eContentPanel;
   
	//! scriptの出力先を紐付けておく
	public GameObject eContentsPrefab;
    
	public GameObject eScrollBar;
	
	//! オブジェクトを管理する配列
	protected List<GameObject> m_objectList = new List<GameObject> ();
    
	/// <summary>
	/// -1 means not yet computed; ItemScale fills it on first read with cell height plus row
	/// spacing and caches it.
	/// </summary>
	private float m_itemScale = -1f;
	private bool m_initialized;
	
	private UnityEngine.UI.GridLayoutGroup m_layout;
	
	//! コンテンツ数
	public int mContentsNum;
	/// <summary>
	/// The working item count, copied from mContentsNum in Awake and changed by AddObject and
	/// DeleteObject while the inspector field stays as set.
	/// </summary>
	private int m_contentsNum;

	public bool mInitialized
	{
		get{ return m_initialized; }
	}
	
	public int mLength
	{
		get{
			if(m_objectList != null) 
			{
				return m_objectList.Count;
			}
			return 0;
		}
	}

	public float ItemScale 
	{
		get {
			if(eContentPanel != null && m_itemScale == -1f)
			{
				m_itemScale = mLayout.cellSize.y + mLayout.spacing.y;
			}
			return m_itemScale;
		}
	}

	public UnityEngine.UI.GridLayoutGroup mLayout
	{
		get{
			if(eContentPanel != null && m_layout == null)
			{
				m_layout = eContentPanel.GetComponent<UnityEngine.UI.GridLayoutGroup>();
			}
			return m_layout;
		}
	}
	
    void Awake()
    {
        m_objectList = new List<GameObject>();
        m_contentsNum = mContentsNum;
    }

	void Start ()
	{
		init();
		// Makes the first Update decide whether the scroll bar is shown.
		m_update = true;
	}
	
	void init()
	{
		// Keeps later AddObject calls from building the starting items a second time.
		if(m_initialized)
		{
			return;
		}
		
		float contentHeight = 0;
		GameObject contentObject = null;

		//! コンテンツを作成
		for (int i = 0; i < m_contentsNum; ++i)
		{
			//! プレハブからオブジェクトを作成
			contentObject = Instantiate (eContentsPrefab) as GameObject;
						
			//! 親オブジェクトをセット0
			contentObject.transform.SetParent (eContentPanel.transform, false);
			
			m_objectList.Add(contentObject);
		}

		//! 親パネルのコンテンツサイズを変える
		if (contentObject)
		{
			//! コンテンツのパネルの高さを計算
			UnityEngine.UI.GridLayoutGroup layout = mLayout;
			if (layout) 
			{
				int constraint = layout.constraintCount;
				// Rounds the row count up, for example 7 items with constraintCount 3 give 2 + 1 =
				// 3 rows and a height of 3 cells plus 2 spacings plus padding. constraintCount
				// must be non-zero.
				int num = m_contentsNum / constraint + (m_contentsNum % constraint > 0 ? 1 : 0);
				contentHeight = num * layout.cellSize.y;
				
				if (num > 1)
				{
					contentHeight += (num - 1) * layout.spacing.y;
				}

				contentHeight += layout.padding.top + layout.padding.bottom;
			}
		}

		RectTransform contentTransform = eContentPanel.GetComponent<RectTransform> ();
		// The width is taken from this object's sizeDelta. The height stays 0 when no items were
		// built or the panel has no GridLayoutGroup.
		contentTransform.sizeDelta = new Vector2 (gameObject.GetComponent<RectTransform> ().sizeDelta.x, contentHeight);

		m_initialized = true;
	}
    
	bool m_update;
	void Update ()
	{
		if(m_update)
		{
			if(eScrollBar)
			{
				bool isNeedScrollBar = IsNeedScrollBar();
				eScrollBar.SetActive(isNeedScrollBar);
			}
			
			m_update = false;
		}
	}
	
	//! 欲しいオブジェクトを取得
	public GameObject GetItemObject (int no)
	{
		// Indexes at or past the count return null.
		if (no >= m_objectList.Count)
		{
			return null;
		}
		
		return m_objectList [no];
	}
	
	//! オブジェクト追加
	public void AddObjectPrefab(GameObject prefab)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		AddObject(obj);
	}
	
	public void AddObject (GameObject obj)
	{
		init();
		
		RectTransform contentTransform = eContentPanel.GetComponent<RectTransform> ();
		float contentHeight = contentTransform.sizeDelta.y;
		
		obj.transform.SetParent (eContentPanel.transform, false);
		
		m_objectList.Add (obj);
		m_contentsNum++;

		//! 最大表示幅で折り返したら
		int constraint = mLayout.constraintCount;
		// A remainder of 1 means the new item opened a row, for example 6 to 7 items with
		// constraint 3. Constraint 1 is tested separately because any count modulo 1 is 0.
		if(constraint == 1 || m_contentsNum % constraint == 1)
		{
			contentHeight += ItemScale;
			contentTransform.sizeDelta = new Vector2 (gameObject.GetComponent<RectTransform> ().sizeDelta.x, contentHeight);
		}
		
		//! スクロールバーorメッセージ表示切り替え
		m_update = true;
	}
	
	//! オブジェクト削除
	public void DeleteObject (GameObject obj)
	{
		RectTransform contentTransform = eContentPanel.GetComponent<RectTransform> ();
		float contentHeight = contentTransform.sizeDelta.y;
		
		m_objectList.Remove (obj);
		m_contentsNum--;

		int constraint = mLayout.constraintCount;
		// A remainder of 0 after removal means the last row emptied, for example 7 to 6 items with
		// constraint 3.
		if(constraint == 1 || m_contentsNum % constraint == 0)
		{
			contentHeight -= ItemScale;
			contentTransform.sizeDelta = new Vector2 (gameObject.GetComponent<RectTransform> ().sizeDelta.x, contentHeight);
		}
		
		//! 自分を親子関係から削除
		obj.transform.SetParent (null);
		Destroy (obj);
		
		//! スクロールバーorメッセージ表示切り替え
		m_update = true;
	}
	
	//! スクロールバーが必要かどうかをチェックする
	bool IsNeedScrollBar ()
	{
		RectTransform selfTransform = gameObject.GetComponent<RectTransform> ();

		if(mLength > 0)
		{
			GameObject obj = m_objectList[mLength - 1];
			if(obj)
			{
				RectTransform objTransform = obj.GetComponent<RectTransform>();
				int constraint = mLayout.constraintCount;
				// Rounded-up row count, so a partly filled last row is counted too, plus the
				// spacing between rows.
				int num = mLength / constraint + (mLength % constraint > 0 ? 1 : 0);
				// Compares the rows' height, taken from the last item's rect without padding,
				// against this object's visible height.
				if( num * objTransform.rect.height + (num - 1) * mLayout.spacing.y > selfTransform.rect.height)
				{
					return true;
				}
			}
		}

		return false;
	}

	public void Reset()
	{
		//! 対象のパネルを削除
		if (m_objectList != null)
		{
			//! 親パネルのコンテンツサイズを変える
			// Walks backwards because DeleteObject takes entries out of m_objectList.
			for (int i = m_objectList.Count-1; i >= 0; i--)
			{
				DeleteObject(m_objectList[i]);
			}
			
			// By this point DeleteObject has removed every entry, and the count is set to 0 so
			// later additions count from an empty panel.
			m_objectList.Clear();
			m_contentsNum = 0;

			//! 親パネルの高さをデフォルトにする
			if (eContentPanel)
			{
				RectTransform contentTransform = eContentPanel.GetComponent<RectTransform> ();
				// With no rows the panel keeps only its top and bottom padding.
				int contentHeight = mLayout.padding.top + mLayout.padding.bottom;
				contentTransform.sizeDelta = new Vector2 (gameObject.GetComponent<RectTransform> ().sizeDelta.x, contentHeight);
			}
		}

		resetPosition ();
	}

	private void resetPosition()
	{
		if ( eContentPanel == null) {
			return;
		}

		var content_transform =  eContentPanel.GetComponent<RectTransform> ();

		if (content_transform != null) {
			var content_pos = (Vector3)content_transform.anchoredPosition;
			// Only the vertical anchored offset is reset and the horizontal one is kept.
			content_pos.y = 0.0f;
			content_transform.anchoredPosition = content_pos;
		}
	}
}
