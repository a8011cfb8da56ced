/*
 * Lets the user pick one division from the divisions table. Start adds one toggle per row, all in
 * one toggle group, and keeps each row's id in m_idList at the same index as its toggle in
 * m_toggleList, so a toggle's position gives its division. Buttons act only in Normal, which the
 * first Update after Start reaches. Out makes Update call Finish with m_result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 所属（ディビジョン）選択ダイアログ．
public class DivisionSelectDialog : Dialog
{
	/// <summary>
	/// Lists the divisions with the saved one chosen; OK saves the choice (SaveData.division_id),
	/// sends it to the server as the active division and ends with Ok once the server has answered,
	/// close ends with Close and changes nothing.
	/// </summary>
	public enum RESULT
	{
		Ok		=	0,
		Close	=	1,
	}

	private enum STATUS
	{
		None,
		In,
		Normal,
		Out,
	}

	public	Text		e_TitleText		=	null;
	public	GameObject	e_TogglePrefab	=	null;	// Toggle と Text（名前）
	public	Transform	e_Content		=	null;
	public	ToggleGroup	e_ToggleGroup	=	null;

	private List<Toggle>	m_toggleList	=	new List<Toggle>();
	private List<int>		m_idList		=	new List<int>();
	private RESULT			m_result		=	RESULT.Close;
	private STATUS			state			=	STATUS.None;

	public override void Start()
	{
		base.Start();

		if( e_TitleText != null)
		{
			e_TitleText.text	=	TextDataManager.Change("MSG_DIVSELECT_T_01");
		}
		foreach( DivisionData data in DataBase.ManagerBase<DivisionDataManager, DivisionData>.AllData)
		{
			GameObject obj = Instantiate( e_TogglePrefab) as GameObject;
			obj.transform.SetParent( e_Content, false);
			obj.SetActive( true);
			obj.GetComponentInChildren<Text>( true).text = data.name;
			Toggle toggle = obj.GetComponent<Toggle>();
			toggle.group = e_ToggleGroup;
			// Only the row that matches the saved division starts on; when none matches, every
			// toggle starts off.
			toggle.isOn = ( data.id == SaveDataManager.Data.division_id);
			m_toggleList.Add( toggle);
			m_idList.Add( data.id);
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
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				Finish( (int)m_result);
				break;
		}
	}

	public void OnButtonClickOk()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_result	=	RESULT.Ok;
		state = STATUS.Out;
		// When no toggle is on, the loop saves and sends nothing, and the dialog still finishes
		// with Ok on the next frame.
		for( int i = 0; i < m_toggleList.Count; i++)
		{
			if( m_toggleList[i].isOn)
			{
				SaveDataManager.Data.division_id	=	m_idList[i];
				SaveDataManager.Save();
				// None keeps the dialog open, and buttons and the back key do nothing, until the
				// server's answer arrives.
				state = STATUS.None;
				new Network.MessageSaveUserActiveDivision( CallbackMessageSaveUserActiveDivision, NetworkManager.Instance.mOriginalDeviceID, m_idList[i]).Send();
				break;
			}
		}
	}

	private bool CallbackMessageSaveUserActiveDivision( Core.NetworkMessage message )
	{
		// Closes on any answer, successful or not, with m_result still Ok.
		state = STATUS.Out;
		return message.IsSuccess;
	}

	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		m_result	=	RESULT.Close;
		state = STATUS.Out;
	}
}
