/*
 * SetInit fetches the notices and builds one WindowNewsPanel per notice under e_Content. Update
 * then drives a small state machine. Network waits for the reply, In turns into Normal on the next
 * frame, Normal takes back-button input, and Out finishes the dialog with Ok. Taps and the close
 * button act only in Normal. A tap on an unread notice sends a save request that sets its read
 * flag and redraws its panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// ニュース（お知らせ）ダイアログ．
public class NewsDialog : Dialog
{
	/// <summary>
	/// Lists the user's notices (newest first, as the server sends them); tapping one marks it
	/// read. The dialog has a single close button.
	/// </summary>
	private enum STATUS
	{
		None,
		Network,	// お知らせ取得中
		In,
		Normal,
		Out,
	}

	// 閉じるボタン．
	public	GameObject	e_ButtonClose	=	null;
	public	Text		e_TitleText		=	null;
	public	Text		e_EmptyText		=	null;	// お知らせなし

	// 一覧．
	public	GameObject	e_NewsPanelPrefab	=	null;
	public	Transform	e_Content			=	null;

	private List<WindowNewsPanel>	m_panelList	=	new List<WindowNewsPanel>();
	private STATUS					state		=	STATUS.None;

	/** 初期化：お知らせを取得する */
	public void SetInit()
	{
		if( e_TitleText != null)
		{
			e_TitleText.text	=	TextDataManager.Change("MSG_NEWS_T_TITLE");
		}
		new Network.MessageGetUserNotices( callbackGetUserNotices ).Send();
		state = STATUS.Network;
	}

	/** 毎フレーム走るループ処理. */
	private void Update()
	{
		switch (state)
		{
			default:
			case STATUS.None:
			case STATUS.Network:
				break;
			case STATUS.In:
				// In lasts for one frame before any input is accepted.
				state = STATUS.Normal;
				break;
			case STATUS.Normal:
				BackButtonManager.Instance.BackButtonProc(this.gameObject, OnButtonClickClose);
				break;
			case STATUS.Out:
				Finish( (int)BaseDialog.Result.Ok);
				break;
		}
	}

	/** お知らせを既読にする */
	public void SendSaveUserNotices( UserNotice notice)
	{
		if (state != STATUS.Normal || notice == null)
		{
			return;
		}
		Sound.PlayDecideSE();
		// A tap on a notice that is already read still plays the sound but sends nothing.
		if( notice.read_flag != 0)
		{
			return;
		}
		new Network.MessageSaveUserNotices( (Core.NetworkMessage message) => {
			if( message.IsSuccess)
			{
				// This is set only on success. The flag changes on the same object the panel
				// holds, so panels are matched by reference and redrawn.
				notice.read_flag	=	1;
				foreach( WindowNewsPanel panel in m_panelList)
				{
					if( panel.GetParam() == notice)
					{
						panel.SetParam( notice);
					}
				}
			}
			return true;
		}, notice.id).Send();
	}

	/** 閉じるボタン */
	public void OnButtonClickClose()
	{
		if (state != STATUS.Normal)
		{
			return;
		}
		Sound.PlayCancelSE();
		state = STATUS.Out;
	}

	private bool callbackGetUserNotices( Core.NetworkMessage message)
	{
		Network.MessageGetUserNotices notices_message = message as Network.MessageGetUserNotices;
		// A failed call or a message of another type leaves notices null. The dialog then opens
		// with the empty text shown and no panels.
		List<UserNotice> notices = ( message.IsSuccess && notices_message != null) ? notices_message.mUserNotices : null;
		if( notices != null)
		{
			foreach( UserNotice notice in notices)
			{
				GameObject obj = Instantiate( e_NewsPanelPrefab) as GameObject;
				obj.transform.SetParent( e_Content, false);
				obj.SetActive( true);
				WindowNewsPanel panel = obj.GetComponent<WindowNewsPanel>();
				panel.SetDialog( this);
				panel.SetParam( notice);
				m_panelList.Add( panel);
			}
		}
		if( e_EmptyText != null)
		{
			e_EmptyText.gameObject.SetActive( m_panelList.Count == 0);
		}
		state = STATUS.In;
		return true;
	}
}
