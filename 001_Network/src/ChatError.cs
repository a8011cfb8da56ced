/// <summary>
/// Error dialogs of the chat service. The dialog shows MSG_CHAT_D_FAILED with the error's code
/// ("CE" and six characters, as ChatWindow's own "CE00000f" / "CE00000u" for a room that was left).
/// </summary>
public static class ChatError
{
	public enum Type
	{
		BLOCKEEIDS = 1,				// 送信先のルームに入れない
		SENDTEXT_MAINTENANCE,		// メンテナンス中
		SUSPENDBYADMIN,				// 管理者による利用停止
		GETUSER_NOTFOUND,			// ユーザーが見つからない
		SENDTEXT_TIMEOUT,			// 接続失敗
		SENDTEXT_OTHER,				// その他
	}

	public static void OpenErrorDialog(Type type)
	{
		string code = "CE" + ((int)type).ToString("D6");
		DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_CHAT_D_FAILED"), new object[]
		{
			code
		}), BaseDialog.ButtonType.Ok, null, true, null, false);
	}
}
