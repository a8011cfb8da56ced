/*
 * Requests one user's event-league record. The constructor keeps the user id, SendContent adds it
 * to the check data under user_id, and CallbackNetworkContent copies user_raid_league_result,
 * raid_league_overall_ranking and target_users from the response. The message succeeds only when
 * the call succeeded and all three keys were read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// イベントリーグの成績と対戦できる相手の一覧の取得API。ユーザーIDを送り、リーグ成績、全体順位、次の対戦相手を受け取る。
/// </summary>
public class ShowRaidLeaguePossibleMatchList : Core.NetworkMessage
{
	private	int						m_userId;

	/// <summary>
	/// イベントリーグの成績
	/// </summary>
	public	UserCareerLeagueResult	user_raid_league_result;
	/// <summary>
	/// イベントリーグの全体順位
	/// </summary>
	public	List<LeagueRanking>		raid_league_overall_ranking;
	/// <summary>
	/// 次の対戦相手
	/// </summary>
	public	OtherUser				target_users;

	public ShowRaidLeaguePossibleMatchList(MessageCallback callback,int userId):base(Common.ApiType.GetUserCareerRaidResults,callback,null,null,false,default(System.Nullable<int>))
	{
		this.m_userId=userId;
	}
	protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
	{
		url=this.GetUrl(Api);
		data=base.GetCheckData();
		// If GetCheckData gives null, the request is still sent and returns true, but it carries
		// no user_id.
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
		// Keys are read in order; the first one that is missing returns false, and the keys after
		// it are not read.
		if(!GetPacketParam(data,"user_raid_league_result",out this.user_raid_league_result))
		{
			return false;
		}
		if(!GetPacketParam(data,"raid_league_overall_ranking",out this.raid_league_overall_ranking))
		{
			return false;
		}
		if(!GetPacketParam(data,"target_users",out this.target_users))
		{
			return false;
		}
		return true;
	}
}
