/*
 * A list row that shows a player and opens a profile window when tapped. SetPlayerOnly binds the
 * player without display, so the info can be filled later through SetDispPlayerParams. SetPlayer
 * binds and fills eInfo at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerListPanel : PlayerPanelBase, IPointerClickHandler {

	public PanelInfo eInfo;

	public override void SetPlayer(Player _player, Category _category = Category.Invalid, bool isDisp = true) {
		base.SetPlayer(_player, _category, isDisp);

		if (eInfo != null && _player != null) {
			eInfo.SetPlayerParams(_player);
		}

	}

	public void SetPlayerOnly(Player _player, Category _category = Category.Invalid) {
		base.SetPlayer(_player, _category, false);
	}

	public void SetDispPlayerParams() {
		Disp((m_player != null) && true);

		if (eInfo != null && m_player != null) {
			eInfo.SetPlayerParams(m_player);
		}
	}

	//詳細表示
	public void OnPointerClick(PointerEventData ped) {
		var profileWindow = ProfileWindow.InstantiateProfileWindow();
		if (profileWindow != null) {
			profileWindow.gameObject.SetActive(true);
			// When the window returns a player, the row is rebuilt with it. The window is deleted
			// either way.
			profileWindow.Init(m_player, (_player) => {
				if (_player != null) {
					// 再表示
					SetPlayer(_player);
				}
				ProfileWindow.DeleteProfileWindow(profileWindow);
			}, ProfileWindow.Type.DEFAULT);
		}
	}
}
