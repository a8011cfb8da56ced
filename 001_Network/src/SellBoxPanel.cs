/*
 * Acts as the drop target for the sell list. When a PlayerSellPanel is dropped on it, IconAction
 * marks that panel as chosen, adds it to the SellListManager and refreshes the display.
 * ChangePanel reads the manager's PlayerCount and caps input at 10 players by disabling actions
 * and hiding the arrow. It also writes the count label, which turns red at the cap.
 * SellListManager calls UpdatePanelLimit after each list change, so this panel stays in step with
 * the list.
 */
using Network;
using Network.ProductApi.Request;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds an Animator automatically when this component is attached.
/// </summary>
[RequireComponent(typeof(Animator))]
public class SellBoxPanel : IconPanel
{
	#region Field

	//個人情報売却の最大数
	static private int				SELL_MAX_COUNT			= 0;

	public GameObject				eArrowObject 			= null;		//個人情報売却ボタンの矢印
	public Text						ePlayerCount 			= null;		//プレイヤー売却カウント

	public SellListManager			eSellList 				= null;		//個人情報売却ボタンに触れた時の画面

	#endregion

	#region MonoBehaviour functions

	protected override void OnDestroy()
	{
		if (eArrowObject)
		{
			Image eImage 	= eArrowObject.GetComponentInChildren<Image>();
			if (eImage && eImage.sprite != null)
			{
				// The arrow image's texture is unloaded before the sprite reference is dropped.
				Resources.UnloadAsset(eImage.sprite.texture);
				eImage.sprite = null;
			}
		}

		eArrowObject		= null;
		ePlayerCount		= null;
		eSellList			= null;

		base.OnDestroy();
	}
	#endregion

	#region virtual functions

	/// <summary>
	/// 初期
	/// </summary>
	protected override void awake()
	{
		base.awake();
		gameObject.SetActive(true);
	}

	/// <summary>
	/// クローン作成
	/// </summary>
	/// <param name="_obj"></param>
	/// <returns></returns>
	protected override GameObject Clone(GameObject _obj)
	{
		GameObject obj 				= base.Clone(_obj);
		PlayerPanelBase clone 		= obj.GetComponent<PlayerPanelBase>();
		// Returns null when the cloned object has no PlayerPanelBase; otherwise its DragAndDrop
		// component is stripped before it is shown.
		if (clone == null)
		{
			return null;
		}

		DragAndDrop clone_dnd 		= clone.gameObject.GetComponent<DragAndDrop>();
		if (clone_dnd != null)
		{
			Destroy(clone_dnd);
		}

		clone.Disp(true);
		return clone.gameObject;
	}

	/// <summary>
	/// アイコンが召喚パネルのアイコン枠に触れた時の動作
	/// </summary>
	/// <param name="_panel">ドロップアイコン情報</param>
	public override void IconAction(PlayerPanelBase _panel, DragBase _drag = null)
	{
		if (!mActionEnable)
		{
			return;
		}

		if (!gameObject.activeSelf)
		{
			return;
		}
		
		// Only PlayerSellPanel drops are accepted; any other panel type falls through with no
		// effect.
		PlayerSellPanel drop_panel	= _panel as PlayerSellPanel;
		DragSellListPanel drag_panel = _drag as DragSellListPanel;
		
		if (drop_panel != null)
		{
			StartCoroutine(ObjAnim(drop_panel.gameObject, drag_panel.gameObject));
			drop_panel.ChoiceEntry();
			eSellList.AddPanelInfo(_panel);

			ChangePanel();
		}
	}

	/// <summary>
	/// Panelのアップデート制限
	/// </summary>
	public bool UpdatePanelLimit()
	{
		ChangePanel();
		return mActionEnable;
	}

	/// <summary>
	/// ボタンカウント表記変更
	/// </summary>
	protected override void ChangePanel()
	{
		bool result 	= false;

		if (eSellList != null)
		{
			int count = eSellList.PlayerCount;
			// Cap of 10: at 9 players over is false and drops are still allowed; at 10 the arrow
			// hides, the label turns red and m_actionEnable goes false, so IconAction returns
			// early.
			bool over = count >= 10;
			if (eArrowObject != null)
			{
				eArrowObject.SetActive(!over);
			}

			setPlayerCountLabel(count, over);
			m_actionEnable = !over;
			result = true;
		}

		// Without a sell list the panel stays enabled and shows a count of zero.
		if (result == false)
		{
			m_actionEnable = true;
			setPlayerCountLabel(0, false);
		}
	}

	private void setPlayerCountLabel(int _count, bool _over)
	{
		if (ePlayerCount == null)
		{
			return;
		}

		string count 	= _count.ToString();
		if (_over)
		{
			// At the cap the number is first wrapped in the red-colour template, then inserted
			// into the count text.
			count = string.Format(TextDataManager.Change("MSG_COMMON_FONTCOLOR_RED"), count);
		}

		ePlayerCount.text = string.Format(TextDataManager.Change("MSG_PLAYERRELEASE_T_INFO_03"), count);
	}
	#endregion
}
