using UnityEngine;

/// <summary>
/// Mentor search screen of the invite scene, shown while the player has no mentor (the other view
/// is TeacherAndStudent). Once a proposal made from one of its panels is accepted, it switches the
/// scene to the mentor view.
/// </summary>
public class TeacherSearch : MonoBehaviour {

	public InviteScene	e_InviteScene;

	bool		m_isInit = false;				//!< 初期化した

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
