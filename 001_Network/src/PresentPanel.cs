/*
 * Shows one row of the present box list and forwards its receive and sell buttons to the owning
 * UserBoxScene. Call SetUser and SetType first, then SetUserBoxData or SetUserBoxHistoryData. Both
 * of those pass the row's values to setContents, which shows either a footballer name with no icon
 * or an item name with an icon. All rows share one static icon cache. When a row above is removed,
 * the scene calls SetMove, Update slides the row up over MOVE_TIME of unscaled time, and IsMoveEnd
 * reports when the slide has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// プレゼントボックスの1行．
/// Shows one present (name, count, icon, the date) or one history entry. Receive and sell go to
/// the box scene; after a row above is removed the row slides up (SetMove, IsMoveEnd).
/// Item icons are cached across rows and cleared with ClearItemTextureCache.
/// </summary>
public class PresentPanel : MonoBehaviour
{
	// 上へ詰める移動の時間
	private static readonly float MOVE_TIME = 0.2f;

	// アイテム画像のキャッシュ
	private static Dictionary<int, Texture> s_itemTextureCache = new Dictionary<int, Texture>();

	public Text			eNameText;
	public Text			eCountText;
	public Text			eDateText;
	public RawImage		eItemImage;
	public GameObject	eButtonReceive;		// 受け取る
	public GameObject	eButtonSell;		// 売却する
	public RectTransform eRectTransform;

	/// <summary>
	/// Null until SetUser is called, and both buttons call through it, so SetUser must come before
	/// any click.
	/// </summary>
	private UserBoxScene	m_user = null;
	private UserBoxScene.Type	m_type = UserBoxScene.Type.PRESENT;
	private int				m_id = -1;		// -1 で表示データなし
	/// <summary>
	/// Seconds since the slide began. A negative value means no slide is running, and both Update
	/// and IsMoveEnd test only the sign.
	/// </summary>
	private float			m_moveTime = -1.0f;
	private float			m_moveStartY = 0.0f;
	private float			m_moveEndY = 0.0f;

	/// <summary>
	/// アイテム画像のキャッシュを捨てる
	/// </summary>
	public static void ClearItemTextureCache()
	{
		s_itemTextureCache.Clear();
	}

	public void SetUser(UserBoxScene user)
	{
		m_user = user;
	}

	public void SetType(UserBoxScene.Type type)
	{
		m_type = type;
	}

	/// <summary>
	/// 受け取っていないプレゼント
	/// </summary>
	public void SetUserBoxData(UserBox data)
	{
		m_id = data.id;
		setContents(data.target_type, data.target_value, data.cnt, data.stored_at);
		// Button visibility is read from m_type at this moment, so SetType must be called first;
		// changing the type later does not refresh the buttons.
		eButtonReceive.SetActive(m_type == UserBoxScene.Type.PRESENT);
		// Only a footballer in the PRESENT list gets the sell button; items and history rows never
		// show it.
		eButtonSell.SetActive(m_type == UserBoxScene.Type.PRESENT && data.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue);
	}

	/// <summary>
	/// 受け取り・送付の履歴
	/// </summary>
	public void SetUserBoxHistoryData(UserBoxHistory data)
	{
		m_id = data.id;
		setContents(data.target_type, data.target_value, data.cnt, data.received_at);
		eButtonReceive.SetActive(false);
		eButtonSell.SetActive(false);
	}

	public int GetId()
	{
		return m_id;
	}

	public float GetContentsHeight()
	{
		return eRectTransform.sizeDelta.y;
	}

	public Vector2 GetPos()
	{
		return eRectTransform.anchoredPosition;
	}

	public void SetPos(float x, float y)
	{
		eRectTransform.anchoredPosition = new Vector2(x, y);
	}

	/// <summary>
	/// 1行分上へ詰め始める
	/// </summary>
	public void SetMove()
	{
		m_moveStartY = eRectTransform.anchoredPosition.y;
		// The target is one row height plus 8 further up. For example, a row at y = -300 with
		// height 120 ends at -300 + 120 + 8 = -172.
		m_moveEndY = m_moveStartY + GetContentsHeight() + 8f;
		m_moveTime = 0.0f;
	}

	public bool IsMoveEnd()
	{
		return m_moveTime < 0.0f;
	}

	void Update()
	{
		if (m_moveTime < 0.0f)
		{
			return;
		}
		// Unscaled time keeps the slide running even when Time.timeScale is 0.
		m_moveTime += Time.unscaledDeltaTime;
		// For example, at 0.1 s the rate is 0.5 and the row is halfway. The clamp keeps the last
		// frame from passing m_moveEndY.
		float rate = Mathf.Clamp01(m_moveTime / MOVE_TIME);
		SetPos(eRectTransform.anchoredPosition.x, Mathf.Lerp(m_moveStartY, m_moveEndY, rate));
		if (rate >= 1.0f)
		{
			// Going back to a negative value stops Update from moving the row and makes IsMoveEnd
			// return true.
			m_moveTime = -1.0f;
		}
	}

	// 受け取るボタン
	public void OnButtonClickReceive()
	{
		Sound.PlayDecideSE();
		m_user.ReceiveItem(m_id);
	}

	// 売却するボタン
	public void OnButtonClickSell()
	{
		Sound.PlayDecideSE();
		m_user.SellItem(m_id);
	}

	private void setContents(int target_type, int target_value, int cnt, string date)
	{
		if (target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
		{
			PcFootballerData pc_data = PcFootballerDataManager.Get(target_value);
			// An unknown footballer id shows an empty name instead of throwing.
			eNameText.text = (pc_data != null) ? pc_data.name : string.Empty;
			eItemImage.gameObject.SetActive(false);
		}
		else
		{
			eNameText.text = GameCommonManager.GetItemName(target_value);
			eItemImage.gameObject.SetActive(true);
			eItemImage.texture = getItemTexture(target_value);
		}
		eCountText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NUM"), cnt);
		eDateText.text = date;
	}

	private Texture getItemTexture(int item_id)
	{
		Texture texture;
		// A null texture for an unknown item is cached too, so that item is looked up only once
		// until ClearItemTextureCache is called.
		if (!s_itemTextureCache.TryGetValue(item_id, out texture))
		{
			ItemData item = ItemDataManager.Get(item_id);
			texture = (item != null) ? item.LoadIcon() : null;
			s_itemTextureCache[item_id] = texture;
		}
		return texture;
	}
}
