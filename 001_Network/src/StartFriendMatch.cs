/*
 * Starts a friend match against one user. The constructor keeps the opponent's id, and SendContent
 * adds it to the check data under user_id. The callback succeeds only when the call succeeded and
 * the response holds transaction_key, which is kept on the message for the caller.
 */
using System;
using System.Collections;

/// <summary>
/// フレンドマッチの試合開始API。相手のユーザーIDを送り、保存 (save_friend_match) で渡すトランザクションキーを受け取る。
/// </summary>
public class StartFriendMatch : Core.NetworkMessage
{
	private	int				m_userId;

	/// <summary>
	/// 発行されたトランザクションキー
	/// </summary>
	public	string			transaction_key;

	public StartFriendMatch(MessageCallback callback,int userId):base(Common.ApiType.StartFriendMatch,callback,null,null,false,default(System.Nullable<int>))
	{
		this.m_userId=userId;
	}
	protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
	{
		url=this.GetUrl(Api);
		data=base.GetCheckData();
		if(data!=null)
		{
			data.Add("user_id",this.m_userId);
		}
		return true;
	}

	protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,Network.StatusCode statusCode)
	{
		if(!success)
		{
			return false;
		}
		// A response without transaction_key fails the message even when the call itself
		// succeeded.
		if(!GetPacketParam(data,"transaction_key",out this.transaction_key))
		{
			return false;
		}
		return true;
	}
}
