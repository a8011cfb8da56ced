/*
 * Controls a two-panel member-swap popup: the current player's panel and a panel for the player
 * who would replace them. OpenBaseWindow shows the current player; OpendNextWindow slides the
 * replacement panel in and the current one offscreen; CloseNextWindow slides them back. A
 * coroutine hides both panels once both have finished starting up. UpdatePos moves the whole popup
 * to the side away from the pointer, measured against the change line.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using PDefine = PlayerParameterDefine;

public class MemberChangeWindow : MonoBehaviour {
	public GameObject eOldPlayerWindow;
	public GameObject eNextPlayerWindow;

	public ChangeLineController eChangeLine;

	private ChangeMemberParam m_oldPlayer;
	private ChangeTargetMemberParam m_nextPlayer;

	private float m_WindowOffset = 0f;
	private Vector3 m_offset;

	/// <summary>
	/// Horizontal shifts from the start position; the popup moves left when the pointer is right of
	/// the change line.
	/// </summary>
	public readonly float eLeftOffset = -452f;
	public readonly float eRightOffset = 2f;

	/// <summary>
	/// A local position far enough left to hide a panel without deactivating it.
	/// </summary>
	private Vector3 m_frameOutOffset = new Vector3(-1280f,0f,0f);
	private Vector3 m_nextWindowOffset = new Vector3(16f,0,0f);

	private RectTransform m_oldWindow;
	private RectTransform m_nextWindow;

	void Start () {
		m_oldPlayer = eOldPlayerWindow.AddOrGetComponent<ChangeMemberParam>();
		m_nextPlayer = eNextPlayerWindow.AddOrGetComponent<ChangeTargetMemberParam>();

		m_oldWindow = eOldPlayerWindow.GetComponent<RectTransform>();
		m_nextWindow = eNextPlayerWindow.GetComponent<RectTransform>();

		RectTransform nowPos = gameObject.GetComponent<RectTransform>();
		// Start position, recorded once as the base for UpdatePos shifts.
		m_offset = new Vector3(nowPos.localPosition.x, nowPos.localPosition.y, nowPos.localPosition.z);

		StartCoroutine(StartEnd());
	}

	IEnumerator StartEnd(){
		while (true) {
			// Waits each frame until both panels report StartEnd, then hides both once and ends.
			if (m_oldPlayer.StartEnd && m_nextPlayer.StartEnd) {
				CloseWindow();
				yield return true;
				break;
			}
			yield return false;
		}
	}

	public void UpdatePos(Vector2 _pos){
		float offset = 0f;
		if (_pos.x < eChangeLine.mLinePos.x) {
			offset = eRightOffset;
		} else {
			offset = eLeftOffset;
		}

		// Only moves the popup when the side changes. m_WindowOffset starts at 0, so the first
		// call always moves it. Assigning a Vector2 sets z to 0.
		if (offset != m_WindowOffset) {

			RectTransform nowPos = gameObject.GetComponent<RectTransform>();
			nowPos.localPosition = new Vector2(m_offset.x + offset, m_offset.y);
			m_WindowOffset = offset;
		}
	}

	public void OpenBaseWindow(Player _player){
		if(m_oldPlayer != null){
			eOldPlayerWindow.SetActive(true);
			m_oldPlayer.SetPlayerParams(_player);
			m_oldWindow.localPosition = new Vector3(0,0,0);
		}
		if (m_nextPlayer != null) {
			eNextPlayerWindow.SetActive(false);
			m_nextWindow.localPosition = m_frameOutOffset;
		}
	}

	public void OpendNextWindow(Player _next_player, bool _reverse){
		if (m_oldPlayer != null && m_nextPlayer != null){
			// Only a player with the same tag as the current player shown in the base panel is
			// accepted; any other player is ignored.
			if(m_oldPlayer.mPlayer.gameObject.tag == _next_player.gameObject.tag){
				if(!eNextPlayerWindow.activeSelf){
					eNextPlayerWindow.SetActive(true);	
				}
				 	
				m_nextWindow.localPosition = m_nextWindowOffset;
				// The reverse flag must be set before SetPlayerParams, which reads it to decide
				// which panel shows which player.
				m_nextPlayer.SetReverse(_reverse);
				m_nextPlayer.SetPlayerParams(_next_player);	
				m_oldWindow.localPosition = m_frameOutOffset;	

			}
		}
	}

	public void CloseNextWindow(){
		// Moves the panels back but leaves the next panel active.
		if(m_nextPlayer != null && m_nextPlayer.gameObject.activeSelf){	
			m_nextWindow.localPosition = m_frameOutOffset;
			m_oldWindow.localPosition = new Vector3(0,0,0);
		}

	}

	public void CloseWindow(){
		if (m_oldPlayer != null) {
			eOldPlayerWindow.SetActive(false);	
		}
		if (m_nextPlayer != null) {
			eNextPlayerWindow.SetActive(false);
		}
	}
}
