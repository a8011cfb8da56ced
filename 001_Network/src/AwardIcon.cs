using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 報酬アイコン．
/// Shows one AwardItem (picture and count); tapping a footballer opens its profile, as the award
/// panels do.
/// </summary>
public class AwardIcon : MonoBehaviour
{
	// 報酬画像
	public AwardImage	eAwardImage;
	// 個数
	public Text			eCountText;

	private AwardItem	m_item = null;

	/// <summary>
	/// パラメータを設定する
	/// </summary>
	public void SetParam(AwardItem item)
	{
		m_item = item;
		gameObject.SetActive(true);
		eAwardImage.SetParam(new AwardImage.ITEM_PARAM(item));
		if (eCountText != null)
		{
			eCountText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NUM"), item.cnt);
		}
	}

	/// <summary>
	/// 色を乗せる（今日の報酬でなければ灰色など）
	/// </summary>
	public void SetColor(float r, float g, float b, float a)
	{
		Color color = new Color(r, g, b, a);
		foreach (Graphic graphic in GetComponentsInChildren<Graphic>(true))
		{
			graphic.color = color;
		}
	}

	/// <summary>
	/// 表示の有無
	/// </summary>
	public void SetEnable(bool enable)
	{
		gameObject.SetActive(enable);
	}

	/// <summary>
	/// タップ：選手ならプロフィールを表示
	/// </summary>
	public void OnButtonClick()
	{
		if (m_item == null)
		{
			return;
		}
		if (m_item.target_type == (int)TARGET_TYPE.ITEM)
		{
			return;
		}
		ProfileWindow profile_window = ProfileWindow.InstantiateProfileWindow();
		profile_window.gameObject.SetActive(true);
		profile_window.Init(m_item.target_type, m_item.target_value, m_item.cnt,
			delegate(Player _player) { ProfileWindow.DeleteProfileWindow(profile_window); },
			ProfileWindow.Type.AWARD,
			false);
	}
}
