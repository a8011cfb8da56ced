/*
 * Dialog that lists mission awards, with AddParam adding one panel per award under e_Content.
 * Start sets the state to In, and the next Update moves it to Normal. While Normal, the back
 * button acts as OK. OK plays a sound and sets Out, after which Update calls Finish(0).
 */
using UnityEngine;
using UnityEngine.UI;

// ミッション報酬（戦力アップ）ダイアログ．
public class MissionAwardDialog : Dialog
{
	/// <summary>
	/// Lists the mission awards of an area or league; OK ends it with 0.
	/// </summary>
	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	Text		e_TitleText		=	null;
	public	GameObject	e_PanelPrefab	=	null;
	public	Transform	e_Content		=	null;

	private STATUS		state			=	STATUS.None;

	public override void Start()
	{
		base.Start();
		if( e_TitleText != null)
		{
			e_TitleText.text	=	TextDataManager.Change("MSG_COMMON_B_AWARD");
		}
		state = STATUS.In;
	}

	private void Update()
	{
		switch (state)
		{
			default:
			case STATUS.None:
				break;
			case STATUS.In:
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				// The back button is routed only in Normal, so it cannot close the dialog during
				// In or Out.
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickOk);
				break;
			case STATUS.Out:
				Finish( 0);
				break;
		}
	}

	/** 報酬を追加 */
	public void AddParam( MissionAwardPanel.MISSION_PARAM param)
	{
		GameObject obj = Instantiate( e_PanelPrefab) as GameObject;
		// Passing false keeps the prefab's local layout instead of its world position.
		obj.transform.SetParent( e_Content, false);
		obj.SetActive( true);
		obj.GetComponent<MissionAwardPanel>().SetParam( param);
	}

	public void OnButtonClickOk()
	{
		// Clicks outside Normal are ignored, so a second click cannot replay the sound or restart
		// the exit.
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		state = STATUS.Out;
	}
}
