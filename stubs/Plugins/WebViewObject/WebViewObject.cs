// Stand-in of WebViewObject (gree unity-webview): keeps the URL, margins and visibility it is given; there is no browser, so no page loads and no callback is ever called.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> m_callback;
	private bool m_transparent;
	private string m_url;
	private int m_left;
	private int m_top;
	private int m_right;
	private int m_bottom;
	private bool m_visibility;

	public void Init(Action<string> cb = null, bool transparent = false)
	{
		m_callback = cb;
		m_transparent = transparent;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		m_left = left;
		m_top = top;
		m_right = right;
		m_bottom = bottom;
	}

	public void LoadURL(string url)
	{
		m_url = url;
	}

	public void SetVisibility(bool v)
	{
		m_visibility = v;
	}

	public bool GetVisibility()
	{
		return m_visibility;
	}
}
