/*
 * Subclasses fill the horizontal scroll by calling AddObjectItem for each entry. It reuses
 * ButtonItems whose mIsUse is false before instantiating new ones, and AllHideObject returns all
 * of them to that pool. sizeSet sizes the content from the grid's minimum width and height.
 * arrowProc and panelAlphaProc read the scroll position to show the page arrows, hide buttons far
 * outside the view and fade those near its edges. Init sets m_scrollInit, so the next sizeSet that
 * finds a shown button snaps the scroll back to the start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// ショップ系画面の基底（ショップ、交換券）．
/// A horizontal scroll of pooled ButtonItem panels with page arrows and a campaign telop. It is
/// shown in its scene or as a dialog (mIsDialog); as a dialog, closing ends in Finish(m_result).
/// </summary>
public class ShopBase : Dialog
{
	// 結果
	public enum Result
	{
		Close = 0,		// 閉じるボタン
		/// <summary>
		/// Kind is only the starting value; closing sets Close.
		/// </summary>
		Kind,
	}

	public Text					eTitleText;
	public GameObject			eItemPrefab;
	public GameObject			ePageArrowL;
	public GameObject			ePageArrowR;
	public CampaignTelopScroll	eCampaignTelopScroll;
	public ScrollRect			eScrollRect;

	public bool					mIsDialog = false;

	//! ボタン（使い回す）
	protected List<ButtonItem>	m_buttonItemList = new List<ButtonItem>();
	//! 次のサイズ設定でスクロールを先頭に戻すか
	protected bool				m_scrollInit = false;
	protected int				m_result = (int)Result.Kind;

	private GridLayoutGroup		m_gridLayoutGroup = null;

	/// <summary>
	/// 初期化：矢印を隠し、スクロールを先頭に戻す
	/// </summary>
	public virtual void Init()
	{
		m_result = (int)Result.Kind;
		ePageArrowL.SetActive(false);
		ePageArrowR.SetActive(false);
		m_scrollInit = true;
	}

	/// <summary>
	/// 終了時の後始末（サブクラスで）
	/// </summary>
	public virtual void ExitProc()
	{
	}

	/**
	 * @brief ページ矢印の表示切り替え
	 */
	protected void arrowProc()
	{
		RectTransform view = eScrollRect.GetComponent<RectTransform>();
		// Arrows are shown only when the content is wider than the viewport.
		if (view.sizeDelta.x < eScrollRect.content.sizeDelta.x)
		{
			// The left arrow shows once the content has moved left by more than 0.1. The right
			// arrow shows until the content reaches its far end. Example: with content 1000 wide
			// and view 600, the right arrow hides once x is -399.9 or less.
			ePageArrowL.SetActive(eScrollRect.content.anchoredPosition3D.x < -0.1f);
			ePageArrowR.SetActive(eScrollRect.content.anchoredPosition3D.x > -(eScrollRect.content.sizeDelta.x - view.sizeDelta.x - 0.1f));
		}
		else
		{
			ePageArrowL.SetActive(false);
			ePageArrowR.SetActive(false);
		}
	}

	/**
	 * @brief スクロール位置によるボタンの表示とアルファ（端の100で薄くする）
	 */
	protected void panelAlphaProc()
	{
		float left = -eScrollRect.content.anchoredPosition.x;
		float width = eScrollRect.GetComponent<RectTransform>().sizeDelta.x;

		foreach (ButtonItem item in m_buttonItemList)
		{
			if (item.mIsUse == false)
			{
				continue;
			}

			float x = item.GetPosX();
			// Buttons more than 100 beyond either edge are hidden but keep mIsUse, so they come
			// back when scrolled near again.
			if (left - 100.0f > x || left + width + 100.0f < x)
			{
				if (item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(false);
				}
				continue;
			}
			if (item.gameObject.activeSelf == false)
			{
				item.ResetScale();
				item.gameObject.SetActive(true);
			}

			if (left + 100.0f > x)
			{
				// Alpha changes linearly over the 100 units around each edge. With left 0, a
				// button at x 40 gets (100 - (100 - 40)) / 100 = 0.4, and one at x 100 gets 1.
				item.SetSellAlpha((100.0f - ((left + 100.0f) - x)) / 100.0f);
			}
			else if (left + width - 100.0f < x)
			{
				item.SetSellAlpha((100.0f - (x - (left + width - 100.0f))) / 100.0f);
			}
			else
			{
				item.SetSellAlpha(1.0f);
			}
		}
	}

	/**
	 * @brief ボタン生成時のサイズ矯正のためのグリッドの有効切り替え
	 */
	protected void setGridLayoutGroup(bool flg)
	{
		// The grid is looked up once and then cached.
		if (m_gridLayoutGroup == null)
		{
			m_gridLayoutGroup = eScrollRect.content.GetComponent<GridLayoutGroup>();
		}
		if (m_gridLayoutGroup != null)
		{
			m_gridLayoutGroup.enabled = flg;
		}
	}

	/**
	 * @brief 表示中のボタンに合わせてコンテンツのサイズを設定
	 */
	protected void sizeSet()
	{
		int num = 0;
		foreach (ButtonItem item in m_buttonItemList)
		{
			if (item.gameObject.activeSelf)
			{
				num++;
			}
		}
		// When no button is shown, the content keeps its size and m_scrollInit stays set for the
		// next call.
		if (num == 0)
		{
			return;
		}

		GridLayoutGroup grid = eScrollRect.content.GetComponent<GridLayoutGroup>();
		eScrollRect.content.sizeDelta = new Vector2(grid.minWidth, grid.minHeight);
		// Velocity is zeroed so that inertia does not keep scrolling across the new size.
		eScrollRect.velocity = Vector2.zero;
		if (m_scrollInit)
		{
			m_scrollInit = false;
			eScrollRect.content.anchoredPosition3D = Vector3.zero;
		}
	}

	/**
	 * @brief 全ボタン非表示（プールに戻す）
	 */
	public void AllHideObject()
	{
		foreach (ButtonItem item in m_buttonItemList)
		{
			// DeleteTexture is called on each button before it is hidden and marked unused.
			item.DeleteTexture();
			item.gameObject.SetActive(false);
			item.mIsUse = false;
		}
	}

	/**
	 * @brief ボタン追加：使っていないボタンを使い回し、なければプレハブから作る
	 */
	protected ButtonItem AddObjectItem()
	{
		ButtonItem item = null;
		foreach (ButtonItem pooled in m_buttonItemList)
		{
			if (pooled.mIsUse == false)
			{
				item = pooled;
				break;
			}
		}
		if (item == null)
		{
			GameObject obj = Instantiate(eItemPrefab) as GameObject;
			item = obj.GetComponent<ButtonItem>();
			m_buttonItemList.Add(item);
			// Only new buttons are parented to the content, keeping their local layout; reused
			// buttons are already there.
			item.transform.SetParent(eScrollRect.content.transform, false);
		}
		item.gameObject.SetActive(true);
		item.mIsUse = true;
		return item;
	}

	/**
	 * @brief 閉じるボタン（ダイアログ表示時）
	 */
	public void OnButtonClickClose()
	{
		Sound.PlayCancelSE();
		// The buttons are hidden and the subclass's ExitProc runs before Finish, so its cleanup
		// happens while the dialog is still open.
		AllHideObject();
		ExitProc();
		m_result = (int)Result.Close;
		Finish(m_result);
	}
}
