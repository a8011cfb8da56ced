/*
 * Asks for the next event-league opponent. SendContent adds user_id to the base check data, and
 * skips it when that data is null. The callback fails when the request failed or when
 * next_match_away_user_id cannot be read.
 */
using System;
using System.Collections;

/// <summary>
/// イベントリーグの次の対戦相手の確認API。ユーザーIDを送り、次の試合のアウェイ側ユーザーID (無ければ null) を受け取る。
/// </summary>
public class CheckRaidEventMatch : Core.NetworkMessage
{
	private	int				m_userId;

	/// <summary>
	/// 次の試合のアウェイ側ユーザーID
	/// </summary>
	public	int?			next_match_away_user_id;

	/// <summary>
	/// Sends as ApiType.GetCareerRaidMatchOpponent, and keeps the user id until SendContent builds
	/// the request.
	/// </summary>
	public CheckRaidEventMatch(MessageCallback callback,int userId):base(Common.ApiType.GetCareerRaidMatchOpponent,callback,null,null,false,default(System.Nullable<int>))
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
		if(!GetPacketParam(data,"next_match_away_user_id",out this.next_match_away_user_id))
		{
			return false;
		}
		return true;
	}
}
