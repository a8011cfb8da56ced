/*
 * Shows a pair of players for a swap, holding one side fixed from a ChangeMemberParam on
 * eNextPlayer. SetPlayerParams gives that player to one panel and the new player to the other, and
 * SetReverse picks which side gets which.
 */
using UnityEngine;
using Save;

using P = PlayerParameter;

public class ChangeTargetMemberParam : ChangeMemberParam {
	public GameObject eNextPlayer;

	private ChangeMemberParam m_baseParam;

	public ChangeMemberParam mNextPlayer;

	private bool m_is_reverse = false;

	public override void Awake(){
		// The player already held by this component on eNextPlayer is the fixed side in each swap.
		m_baseParam = eNextPlayer.AddOrGetComponent<ChangeMemberParam>();
		base.Awake();
	}

	public void SetReverse(bool _reverse){
		m_is_reverse = _reverse;
	}

	public override void SetPlayerParams(Player _player, Player _compare_player = null){
		// When reversed, mNextPlayer shows the base player compared with _player, and this panel
		// shows _player; _compare_player is ignored.
		if (m_is_reverse) {
			mNextPlayer.SetPlayerParams(m_baseParam.mPlayer, _player);
			base.SetPlayerParams(_player);
		}else{
			mNextPlayer.SetPlayerParams(_player, m_baseParam.mPlayer);
			base.SetPlayerParams(m_baseParam.mPlayer);	
		}
	}
}
