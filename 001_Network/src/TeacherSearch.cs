using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Mentor search screen of the invite scene, shown while the player has no mentor (the other view
/// is TeacherAndStudent). It lists the clubs the player may ask (the server's teacher candidates
/// that OtherUserUtil.IsCanEnrolling lets teach the player), one InvitePanel each, whose button
/// proposes. Once a proposal made from one of its panels is accepted, it switches the scene to the
/// mentor view.
/// </summary>
public class TeacherSearch : MonoBehaviour {

	public InviteScene	e_InviteScene;
	public GameObject	e_PanelPrefab;					//!< 師匠候補の行 (InvitePanel)
	public Transform	e_Content;
	public Text			e_TextEmpty;					//!< 候補なし

	bool		m_isInit = false;				//!< 初期化した
	List<GameObject>	m_panelList = new List<GameObject>();

	//------------------------------------------------------------------
	/*!
	@brief		スタート
	*/
	void Start()
	{
		// Set before Init, as TeacherAndStudent does, so InviteScene re-inits only a started view.
		m_isInit = true;
		Init();
	}

	public bool IsInit()
	{
		return m_isInit;
	}

	//------------------------------------------------------------------
	/*!
	@brief		初期化
	*/
	public void Init()
	{
		// サウンドを再生.
		Sound.Play(Sound.BGM.ID_001, true);

		// 師匠候補を取得
		new Network.MessageGetTeacherCandidates(callbackCandidates).Send();
	}

	//------------------------------------------------------------------
	/*!
	@brief		師匠候補の一覧を作る
	*/
	bool callbackCandidates(Core.NetworkMessage message)
	{
		Network.MessageGetTeacherCandidates candidates = (Network.MessageGetTeacherCandidates)message;
		if (!candidates.IsSuccess)
		{
			return false;
		}
		foreach (GameObject panel in m_panelList)
		{
			Destroy(panel);
		}
		m_panelList.Clear();
		foreach (TeacherCandidate candidate in candidates.mTeacherCandidates)
		{
			if (!FriendList.OtherUserUtil.IsCanEnrolling(candidate.other_user))
			{
				continue;
			}
			GameObject obj = Instantiate(e_PanelPrefab) as GameObject;
			obj.transform.SetParent(e_Content, false);
			obj.SetActive(true);
			obj.GetComponent<InvitePanel>().SetParam(candidate.other_user, candidate.student_count, null, InvitePanel.PanelType.TEACHER, this);
			m_panelList.Add(obj);
		}
		e_TextEmpty.gameObject.SetActive(m_panelList.Count == 0);
		return true;
	}

	//------------------------------------------------------------------
	/*!
	@brief		画面遷移を呼ぶ (師匠が決まった)
	*/
	public void ChangeWindow()
	{
		if ( null != e_InviteScene )
		{
			e_InviteScene.ChangeWindowStart();
		}
	}
}
