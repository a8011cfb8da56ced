/*
 * A Unity window that takes an account ID and password and sends them in a ChangeUserTerminal
 * request from this device. OpendWindow clears the fields, sets the labels, registers with
 * BackButtonManager and shows the object. OnInputEndCheck unlocks OK once both fields hold text,
 * and OK sends the request. callbackMessage turns the reply into a success dialog or a
 * status-specific error dialog. CloseWindow undoes the opening steps and calls the stored
 * callback. m_isPushButton is cleared on every open and set only by cancel; after cancel, every
 * button handler does nothing until the window is opened again.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 機種変更画面
/// </summary>
public class DeviceChangeView : MonoBehaviour {
	/// <summary>
	/// 閉じた時のコールバック
	/// </summary>
	public delegate void Callback( int result ) ;

	/// <summary>
	/// Replaced on each OpendWindow and invoked by CloseWindow; while it is null, closing notifies
	/// no one.
	/// </summary>
	private Callback m_callback = null;		//!< 閉じた時のコールバック

	public UnityEngine.UI.InputField	eInputFieldId;				//!< アカウントID入力
	public UnityEngine.UI.InputField	eInputFieldPass;			//!< 入力値入力
	public UnityEngine.UI.Text			eTextDescriptionPass;	//!< 説明文ラベル
	public UnityEngine.UI.Text			eTextInput;				//!< 入力値ラベル
	public UnityEngine.UI.Text			eTextInvite;			//!< 招待コードラベル
	public UnityEngine.UI.Text			eTextOk;				//!< OKボタンラベル
	public UnityEngine.UI.Text			eTextPasswordReset;		//!< パスワード再発行ボタンラベル
	public UnityEngine.UI.Text			eTitleText;				//!< タイトル
	public UnityEngine.UI.Text			eAttentionText;				//!< 注意書き

	/// <summary>
	/// Locked on open, then locked or unlocked by OnInputEndCheck after each edit.
	/// </summary>
	public LockLabelButton	eButtonOk;	//!< OKボタンオブジェクト

	/// <summary>
	/// Only used to blank the input fields on open; the request reads the input fields' text
	/// directly.
	/// </summary>
	private string m_inputStrId = string.Empty ;			//!< 入力文字 ID
	private string m_inputStrPass = string.Empty ;			//!< 入力文字 PASS
	/// <summary>
	/// Once true, OK, cancel and password reset return at once; OpendWindow sets it back to false.
	/// </summary>
	private Boolean m_isPushButton = false;		//!< ボタンが押されたかどうか

	//-------------------------------------------------------
	// MonoBehaviour

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update() {
		// Runs every frame while the object is active, so a device back press goes through the
		// same path as the cancel button.
		BackButtonManager.Instance.BackButtonProc( gameObject, OnButtonClickCancel ) ;
	}

	//-------------------------------------------------------
	// public

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	public void OpendWindow( Callback callback )
	{
		//入力欄に初期文字を入れる
		m_inputStrId = string.Empty ;
		eInputFieldId.text = m_inputStrId ;
		m_inputStrPass = string.Empty ;
		eInputFieldPass.text = m_inputStrPass ;
		// OK stays locked until OnInputEndCheck finds both fields non-empty.
		eButtonOk.mLocked = true;

		//テキスト初期化
		eTextDescriptionPass.text = TextDataManager.Change( "MSG_CHANGEUSERTERMINAL_T_TEXT" );
		eTextInvite.text = TextDataManager.Change( "MSG_CHANGEUSERTERMINAL_T_ID" );
		eTextInput.text = TextDataManager.Change( "MSG_CHANGEUSERTERMINAL_T_PASS" );
		eTextOk.text = TextDataManager.Change( "MSG_COMMON_B_OK" );
		eTextPasswordReset.text = TextDataManager.Change( "MSG_COMMON_B_PASSWORD_RESET" );
		eTitleText.text = TextDataManager.Change( "MSG_CHANGEUSERTERMINAL_T_TITLE" );
		eAttentionText.text = TextDataManager.Change( "MSG_SETTINGS_T_SUPPLEMENT" );

		// Paired with DeleteList in CloseWindow; opening without closing adds this object a second
		// time.
		BackButtonManager.Instance.AddList( gameObject, false ) ;

		// Children are deactivated before this object is activated; CloseWindow passes false in
		// the matching call before hiding.
		GameStateManager.DeactivateChildren(this.gameObject, true);
		this.gameObject.SetActive(true);
		m_callback = callback ;

		// Re-arms the buttons in case cancel set the flag during an earlier opening.
		m_isPushButton = false;
	}

	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public void	CloseWindow()
	{
		// Undoes OpendWindow's steps in reverse order before the caller is notified.
		BackButtonManager.Instance.DeleteList( gameObject ) ;
		GameStateManager.DeactivateChildren(this.gameObject, false);
		this.gameObject.SetActive(false);

		if( m_callback != null )
		{
			// The result is always 0, whether the window closed through cancel, success or the
			// blacklist dialog.
			m_callback( 0 ) ;
		}
	}

	//-------------------------------------------------------
	// private

	/// <summary>
	/// パスワードに必要な文字がそろっているかどうか
	/// </summary>
	private bool isEnablePassword( string str_password ) {
		bool hasLower = false;
		bool hasUpper = false;
		bool hasDigit = false;
		if( str_password == null )
		{
			return false;
		}
		for( int i = 0 ; i < str_password.Length ; i++ )
		{
			if (( 'a' <= str_password[i] ) && ( str_password[i] <= 'z' ))
			{
				hasLower = true;
			}
			else if (( 'A' <= str_password[i] ) && ( str_password[i] <= 'Z' ))
			{
				hasUpper = true;
			}
			else if (( '0' <= str_password[i] ) && ( str_password[i] <= '9' ))
			{
				hasDigit = true;
			}
			else
			{
				return false ;
			}
		}
		bool isEnablePass = (hasLower && hasUpper && hasDigit && true);
		return isEnablePass;
	}

	/// <summary>
	/// テキスト入力チェック
	/// </summary>
	public void OnInputEndCheck() {
		// Despite its name, password holds the ID field's text, and passWord holds the password
		// field's text.
		string password = eInputFieldId.text;
		string passWord = eInputFieldPass.text;
		bool isEneble = true;

		if( string.IsNullOrEmpty( password ) )
		{
			isEneble = false;
		}
		if( string.IsNullOrEmpty( passWord ) )
		{
			isEneble = false;
		}

		// Example: ID "abc" with an empty password gives isEneble false, so OK is locked. Only
		// emptiness is checked here; the content of the fields is not.
		this.eButtonOk.mLocked = !isEneble ;
	}

	/// <summary>
	/// 機種変更のメッセージ送信
	/// </summary>
	private void sendChangeUserTerminal(bool flg)
	{
		// Sent together with the typed ID and password, device model, push token and OS.
		string nDeviceId = NetworkManager.Instance.mOriginalDeviceID;
		string id = eInputFieldId.text;
		string pass = eInputFieldPass.text;

		// The two calls differ only in the last argument: null on the normal OK path, and 1 when
		// the already-exist dialog's yes answer resends.
		if (flg==false)
		{
			new Network.MessageChangeUserTerminal(new Core.NetworkMessage.MessageCallback(callbackMessage), nDeviceId,id,pass,GameStateManager.GetDeviceModel(),PushNotificationStateManager.UseToken(),GameStateManager.GetDeviceOS(),null).Send();
		}
		else
		{
			new Network.MessageChangeUserTerminal(new Core.NetworkMessage.MessageCallback(callbackMessage), nDeviceId,id,pass,GameStateManager.GetDeviceModel(),PushNotificationStateManager.UseToken(),GameStateManager.GetDeviceOS(),1).Send();
		}
	}

	//-------------------------------------------------------
	// コールバック

	/// <summary>
	/// OKボタンを押した時の処理
	/// </summary>
	public void OnButtonClickOK()
	{
		if (m_isPushButton)
		{
			return;
		}
		// OK checks m_isPushButton but does not set it.
		Sound.PlayDecideSE();
		sendChangeUserTerminal(false);
	}

	/// <summary>
	/// キャンセルボタンを押した時の処理
	/// </summary>
	public void OnButtonClickCancel() 
	{
		if (m_isPushButton)
		{
			return;
		}
		// Set before closing so that a second cancel or back press during the close is ignored.
		m_isPushButton = true;
		Sound.PlayCancelSE();
		CloseWindow();
	}

	/// <summary>
	/// パスワード再発行ボタンを押した時の処理
	/// </summary>
	public void OnButtonClickPasswordReset() 
	{
		if (m_isPushButton)
		{
			return;
		}
		Sound.PlayDecideSE();

		// The language is read when the button is tapped and appended to the URL as the lang query
		// value.
		int languageID = (int)SaveDataManager.Data.m_LanguageID;
		new A.MessageGetJumpUrl( delegate(Core.NetworkMessage message) {
			// If the URL request fails, no browser opens and false goes back to the message
			// handler.
			if (!message.IsSuccess) { return false; }
			UnityEngine.Application.OpenURL( ((A.MessageGetJumpUrl)message).mJumpUrl + "?lang=" + languageID );
			return true;
		}, (int)Network.StatusCode.OK ).Send();
	}

	/// <summary>
	/// コールバック
	/// </summary>
	private bool callbackMessage(Core.NetworkMessage mess)
	{
		// A null reply shows no dialog and reports false.
		if (mess == null)
		{
			return false;
		}

		// True whenever one of the branches below showed a dialog. Any other API, or a status code
		// not listed here, leaves it false.
		bool isMessageDialog = false ;
		// Only ChangeUserTerminal replies are handled; every other Api falls through and returns
		// false.
		switch( mess.Api )
		{
		case Common.ApiType.ChangeUserTerminal:
			{
				string mess_str = string.Empty;
				Network.MessageChangeUserTerminal mess_ChangeUserTerminal = (Network.MessageChangeUserTerminal)mess;
				// Success is checked before Status, so a success here wins over any status
				// code sent with it.
				if (mess_ChangeUserTerminal.IsSuccess)
				{
					// Only the first user entry is read here, so mUserList must hold at least one
					// element when IsSuccess is set.
					SaveDataManager.Data.region_id = mess_ChangeUserTerminal.mUserList[0].division_id;
					// Region and language are saved before the dialog appears; the window closes
					// only after the dialog's OK.
					SaveDataManager.Data.m_LanguageID = (DataBase.Language)mess_ChangeUserTerminal.mUserList[0].language_id;
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_001" );
					DialogManager.mInstance.CallAppliDialogBase(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							//画面閉じる
							CloseWindow();
						}, true);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status == Network.StatusCode.TERMINAL_CHANGE_UUID_ALREADY_EXIST )
				{
					//同じ端末から複数アカウントの操作はできません
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_003" );
					//ユーザーリストがあれば続けて表示
					if(mess_ChangeUserTerminal.mUserList != null)
					{
						// Example: users A (level 10) and B (level 20) add sub(A,10), a newline,
						// then sub(B,20). No newline follows the last entry.
						string mess_str_sub = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_003_SUB" );
						string strName = string.Empty;
						for (int i = 0 ; i < mess_ChangeUserTerminal.mUserList.Count ; i++ )
						{
							var user = mess_ChangeUserTerminal.mUserList[i];
							strName += StringUtility.Format( mess_str_sub, user.club_name, user.level );
							if( ( i + 1 ) != mess_ChangeUserTerminal.mUserList.Count )
							{
								strName += "\n";
							}
						}
						mess_str += strName;
					}
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.YesNoClose, delegate (Dialog dialog, int result) {
							// Result 1 resends the same ID and password with the extra flag. Any
							// other result leaves the window open for editing.
							if (result == 1)
							{
								//もう１回送る
								sendChangeUserTerminal(true);
							}
							else
							{
								return;
							}
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status == Network.StatusCode.TERMINAL_CHANGE_USER_PASSWORD_IS_NOT_CORRECT )
				{
					//IDやパスワードが違います
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_013" );
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status == Network.StatusCode.OWNER_NOT_FOUND )
				{
					//IDやパスワードが違います
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_013" );
					// Unlike the wrong-password branch above, this one puts the numeric status
					// code into the same text.
					mess_str = StringUtility.Format( mess_str, (int)mess_ChangeUserTerminal.Status );
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status == Network.StatusCode.TERMINAL_CHANGE_USER_BANNED )
				{
					//利用できる時間時間ではありません
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_009" );
					// The wait ends one hour after mTerminalChangedAt. If the time is missing or
					// fails to parse, the text is shown without formatting.
					string strTime = mess_ChangeUserTerminal.mTerminalChangedAt;
					DateTime time = new DateTime();
					if( ( strTime != null ) && DateTime.TryParse( strTime, out time ) )
					{
						//1時間プラス
						time = time.AddHours(1);
						//現在時刻から引いて残りの時間を出す
						TimeSpan span = time - GameStateManager.GetTimeZoneTypeTime( 0 );
						// Example: changed at 10:00, now 10:20:30. The end is 11:00 and the span
						// is 39m30s, so the truncated 39 rounds up to 40 because Seconds is above
						// zero.
						int leftTim = (int)span.TotalMinutes;
						if(span.Seconds > 0)
						{
							leftTim = leftTim + 1;
						}
						// Keeps the dialog from showing zero minutes, for example when the span is
						// exactly 0.
						if (leftTim == 0)
						{
							leftTim = 1;
						}
						mess_str = StringUtility.Format( mess_str, leftTim );
					}
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status == Network.StatusCode.TERMINAL_CHANGE_USER_PASSWORD_BANNED )
				{
					// Unlike the branch above, no hour is added; mPasswordBannedAt is treated as
					// the end of the ban.
					string strTime = mess_ChangeUserTerminal.mPasswordBannedAt;
					DateTime time = new DateTime();
					if( ( strTime != null ) && DateTime.TryParse( strTime, out time ) )
					{
						TimeSpan span = time - GameStateManager.GetTimeZoneTypeTime( 0 );
						// Spans over 60 minutes are shown in hours, rounded up: 90 minutes gives
						// TotalHours 1.5, so 1 + 1 = 2. Exactly 60m0s takes the minutes branch and
						// shows 60.
						if(span.TotalMinutes > 60 || (span.TotalMinutes == 60 && span.Seconds != 0))
						{
							//1時間より上（1時間1秒とか）は
							int leftTim = (int)span.TotalHours +1 ;
							mess_str = StringUtility.Format(TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_007" ), leftTim);
						}
						else
						{
							// Example: 45m10s truncates to 45 and rounds up to 46 minutes.
							int leftTim = (int)span.TotalMinutes;
							if(span.Seconds > 0)
							{
								leftTim = leftTim + 1;
							}
							if (leftTim == 0)
							{
								leftTim = 1;
							}
							mess_str = StringUtility.Format(TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_007_MINUTESLEFT" ), leftTim);
						}
					}
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status ==  Network.StatusCode.TERMINAL_CHANGE_BLACKLIST )
				{
					// The blacklist dialog is the only error branch that closes the window after
					// OK.
					mess_str = TextDataManager.Change( "MSG_ERROR_94" );
					mess_str = StringUtility.Format( mess_str, (int)mess_ChangeUserTerminal.Status );
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							//画面閉じる
							CloseWindow();
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status ==  Network.StatusCode.TERMINAL_CHANGE_LIMIT_INVITATION )
				{
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_011" );
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status ==  Network.StatusCode.TERMINAL_CHANGE_PASSWORD_ERROR_COUNT )
				{
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_005" );
					string strTime = mess_ChangeUserTerminal.mTerminalChangedAt;
					DateTime time = new DateTime();
					if( ( strTime != null ) && DateTime.TryParse( strTime, out time ) )
					{
						// Date and time are joined into one argument here, while the UUID-limit
						// branch below passes them as two separate arguments.
						mess_str = StringUtility.Format( mess_str, time.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL)) + time.ToString(GameCommonManager.GetHMS(true)) );
					}
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status ==  Network.StatusCode.PUBLISHER_NOT_MATCH )
				{
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_012" );
					mess_str = StringUtility.Format( mess_str, (int)mess_ChangeUserTerminal.Status );
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
				else if( mess_ChangeUserTerminal.Status == Network.StatusCode.TERMINAL_CHANGE_LIMIT_UUID )
				{
					mess_str = TextDataManager.Change( "MSG_CHANGEUSERTERMINALERROR_D_010" );
					string strTime = mess_ChangeUserTerminal.mTerminalChangedAt;
					DateTime time = new DateTime();
					if( ( strTime != null ) && DateTime.TryParse( strTime, out time ) )
					{
						mess_str = StringUtility.Format( mess_str, time.ToString(GameCommonManager.GetYMD(GameCommonManager.YMDType.NORMAL)), time.ToString( GameCommonManager.GetHMS(true) ) );
					}
					DialogManager.mInstance.CallAppliDialogError(
						mess_str, BaseDialog.ButtonType.Ok, delegate (Dialog dialog, int result) {
							return;
						}, mess_ChangeUserTerminal.Status);
					isMessageDialog = true ;
				}
			}
			break;
		}
		// The value tells the network layer whether a dialog was already shown for this reply.
		return isMessageDialog ;
	}
}
