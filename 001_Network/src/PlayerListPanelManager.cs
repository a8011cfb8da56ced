/*
 * Builds rows for the player list. Up to eScroll.eLimitCount panels are instantiated; any further
 * players go to eScroll without a panel. Panels start inactive and bound without display. Then one
 * panel per frame is activated and filled, which spreads the setup cost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerListPanelManager : PlayerPanelManager {

	public override void SetPlayer(Player _player) {

		GameObject _obj = null;

		// Once the panel limit is reached, the player is handed to the scroll without creating a
		// panel.
		if (eScroll.IsPanelLimitOver()) {
			eScroll.AddPlayer(_player);
		} else {
			_obj = Instantiate(ePlayerPanel) as GameObject;
			var panel = _obj.GetComponent<PlayerListPanel>();
			panel.SetPlayer(_player);
			eScroll.AddPanel(panel);
		}
		
	}

	public IEnumerator SetListData(List<Player>_list) {
		ResetList();

		if (_list != null
			&& _list.Count != 0) {


			var panelObjList = new List<GameObject>();
			var panelList = new List<PlayerListPanel>();
			// Example: 30 players with a limit of 20 give 20 panels, and 10 players are added
			// directly.
			var num = (_list.Count > eScroll. eLimitCount) ? eScroll. eLimitCount : _list.Count;
			for (int i = 0; i < _list.Count; i++) {
				if (i < num) {
					var panelObj = Instantiate(ePlayerPanel) as GameObject;
					panelObjList.Add(panelObj);
					var panel = panelObj.GetComponent<PlayerListPanel>();
					panelList.Add(panel);
					panelObj.SetActive(false);
					panel.SetPlayerOnly(_list[i]);
					eScroll.AddPanel(panel);
				}else {
					eScroll.AddPlayer(_list[i]);
				}
			}

			for (int i = 0; i < num; i++) {
				panelObjList[i].SetActive(true);
				panelList[i].SetDispPlayerParams();
				// One panel is shown and filled per frame.
				yield return null;
			}

			panelObjList.Clear();
			panelList.Clear();
			panelObjList = null;
			panelList = null;
		}
	
	}
}
