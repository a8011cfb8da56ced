/*
 * Draws SaveDataManager.Data as indented JSON in a scrolling box at the right of the screen. Every
 * OnGUI call serialises the data again and splits it into lines. It then sizes the content, clamps
 * the scroll position and draws only the visible lines. Dragging inside the box adds to an
 * accelerator. Update adds the accelerator to the scroll position and halves it each frame, which
 * gives the scroll momentum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class DebugShowSaveDataScene: MonoBehaviour
{
	//================================================================================
	// メンバ変数
	//================================================================================
	private	GUIStyle	m_style;
	private float		m_scale = 0.0f;
	private Canvas		m_canvas;

	private Vector2 m_scrollPos = Vector2.zero;
	private Vector3	m_touchPos = Vector3.zero;
	private Vector3 m_accelerator = Vector3.zero;


	//================================================================================
	// メソッド
	//================================================================================

	void Start()
	{
		// Scale is measured against a 640-pixel-wide reference and never drops below 1, so the
		// font is 10 pixels or larger.
		this.m_scale = (float)Screen.width / 640;
		if (this.m_scale < 1)
		{
			this.m_scale = 1;
		}

		this.m_style = new GUIStyle();
		this.m_style.fontSize = (int)(10 * this.m_scale);
		this.m_style.normal.textColor = Color.white;


		this.m_scrollPos = Vector2.zero;
		this.m_touchPos = Vector3.zero;
		this.m_accelerator = Vector3.zero;
		return ;
	}


	void Update()
	{
		m_scrollPos.x += m_accelerator.x;
		m_scrollPos.y += m_accelerator.y;
		// Halving makes one push fade out: an added 40 scrolls 40, 20, 10, and so on, about 80 in
		// total.
		m_accelerator *= 0.5f;

		return ;
	}


	void OnGUI()
	{
		if (!this.gameObject.activeSelf || SaveDataManager.Data == null)
		{
			return ;
		}

		if (this.m_canvas == null)
		{
			GameObject obj = GameObject.Find("ShowSaveData/Canvas");
			this.m_canvas = obj.GetComponent<Canvas>();
		}
		Rect rect = this.m_canvas.pixelRect;
		
		// The box starts 30 pixels right of the canvas's horizontal middle, is half the screen
		// width minus 50 wide and 160 scaled pixels high.
		Rect scrollRect = new Rect((rect.xMax / 2.0f) + 30, 0.0f, (Screen.width / 2.0f) - 50, 160 * this.m_scale);

		String str = "SaveData\n";
		str += JsonUtility.ToJson(SaveDataManager.Data, true);
		str += "\n\n";
		
		int lineCount = 0, maxCount = 0;
		bool isEntered = false;
		List<String> saveData = new List<string>();
		String text = String.Empty;
		// Text is broken after every newline, and after commas only outside square brackets, where
		// '[' and ']' toggle isEntered. maxCount keeps the longest run of characters between
		// breaks.
		foreach(var c in str)
		{
			++lineCount;
			text += c.ToString();
			if (c == '\n' || c == ',')
			{
				if (maxCount < lineCount)
				{
					maxCount = lineCount;
				}
				if (c == '\n' || isEntered == false)
				{
					saveData.Add(text);
					text = String.Empty;
					lineCount = 0;
				}
			}
			else if (c == '[' || c == ']')
			{
				isEntered = !isEntered;
			}
		}

		rect = scrollRect;
		maxCount += 5;
		// The width allows about half a font size per character, plus 5 extra characters. The
		// height is one font size per line plus half a font size; with font 10 and 50 lines it is
		// 505.
		rect.width = (maxCount * this.m_style.fontSize) / 2.0f;
		rect.height = (saveData.Count * this.m_style.fontSize) + (this.m_style.fontSize / 2.0f);

		this.getScroll(scrollRect);

		// Keeps the scroll between 0 and the content height minus the box height plus one font
		// size, never below 0.
		if (m_scrollPos.y < 0)
		{
			m_scrollPos.y = 0;
		}
		else if (m_scrollPos.y > rect.height - scrollRect.height + this.m_style.fontSize)
		{
			m_scrollPos.y = Mathf.Max(0.0f, rect.height - scrollRect.height + this.m_style.fontSize);
		}

		int i = (int)(m_scrollPos.y / this.m_style.fontSize);
		int j = (int)((m_scrollPos.y + scrollRect.height - this.m_style.fontSize) / this.m_style.fontSize);


		m_scrollPos = GUI.BeginScrollView(scrollRect, m_scrollPos, rect);

		// Drawing starts at the scroll offset, so only the lines from i to j are laid out inside
		// the visible window.
		rect.y = m_scrollPos.y;

		GUI.Box(rect, String.Empty);
		
		for (; i < j; ++i)
		{
			if (i < saveData.Count)
			{
				GUI.Label(rect, saveData[i]);
			}
			rect.y += this.m_style.fontSize;
		}

		GUI.EndScrollView();

		return ;
	}


	////////////////////////////////
	/// 上下にスクロールさせたいだけなのですが、スクロールするだけのオブジェクトを使わないと、できないようなのでとても無理くりに移動させています
	////////////////////////////////
	private void getScroll(Rect _rect)
	{
		// Mouse y is flipped to GUI coordinates, with the origin at the top. A press inside the
		// box records its start point. While held, each move inside the box adds the previous
		// position minus the current one, so dragging up scrolls down.
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 pos = Input.mousePosition;
			pos.y = Screen.height - pos.y;
			if (_rect.xMin < pos.x && pos.x < _rect.xMin + _rect.width
				&& _rect.yMin < pos.y && pos.y < _rect.y + _rect.height)
			{
				//指を置いたところから、スクロールを開始
				m_touchPos = pos;
			}
		}
		else if (Input.GetMouseButton(0))
		{
			Vector3 pos = Input.mousePosition;
			pos.y = Screen.height - pos.y;
			if (_rect.xMin < pos.x && pos.x < _rect.xMin + _rect.width
				&& _rect.yMin < pos.y && pos.y < _rect.y + _rect.height)
			{
				m_accelerator += m_touchPos - pos;
				m_touchPos = pos;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			m_touchPos = Vector3.zero;
		}
		return ;
	}
}
