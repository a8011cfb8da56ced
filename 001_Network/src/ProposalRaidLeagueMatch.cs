/*
 * Builds one raid league match request in the same way as the normal league version, keyed by
 * raid_league_id instead of league_id. The constructor stores the values and SendContent adds them
 * to the check data. CallbackNetworkContent reads five keys in order and rejects the response at
 * the first one that fails. Two of those keys go into int? fields, so their values may be null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// イベントリーグの試合放棄API (save_dummy_raid_match)。試合をせずに結果 (負け) を保存し、
/// 報酬、次の試合の相手 (アウェイ/ホーム)、開放されたエリアを受け取る。
/// </summary>
public class ProposalRaidLeagueMatch : Core.NetworkMessage
{
	private	string					m_transactionKey;
	private	int						m_raidLeagueId;
	private	int						m_giveUp;
	private	int						m_myScore;
	private	int						m_enemyScore;

	/// <summary>
	/// 報酬
	/// </summary>
	public	List<GetItem>			rewards_list;
	/// <summary>
	/// 次の試合のアウェイ側/ホーム側ユーザーID (無ければ null)
	/// </summary>
	public	int?					next_match_away_user_id;
	public	int?					next_match_home_user_id;
	/// <summary>
	/// 開放されている通常エリア/イベントエリア
	/// </summary>
	public	List<UserCareerArea>	next_match_place;
	public	List<UserCareerArea>	event_clear_rewards_id;

	/// <summary>
	/// The API type is fixed to SaveDummyRaidMatch; the constructor does no work beyond storing the
	/// values.
	/// </summary>
	public ProposalRaidLeagueMatch(MessageCallback callback,string transactionKey,int raidLeagueId,int giveUp,int myScore,int enemyScore):base(Common.ApiType.SaveDummyRaidMatch,callback,null,null,false,default(System.Nullable<int>))
	{
		this.m_transactionKey=transactionKey;
		this.m_raidLeagueId=raidLeagueId;
		this.m_giveUp=giveUp;
		this.m_myScore=myScore;
		this.m_enemyScore=enemyScore;
	}
	protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
	{
		url=this.GetUrl(Api);
		// If GetCheckData returns null, nothing is added and true is still returned.
		data=base.GetCheckData();
		if(data!=null)
		{
			data.Add("transaction_key",this.m_transactionKey);
			data.Add("raid_league_id",this.m_raidLeagueId);
			data.Add("give_up",this.m_giveUp);
			data.Add("my_score",this.m_myScore);
			data.Add("enemy_score",this.m_enemyScore);
		}
		return true;
	}

	protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,Network.StatusCode statusCode)
	{
		// A failed transport result is rejected before any parsing.
		if(!success)
		{
			return false;
		}
		if(!GetPacketParam(data,"rewards_list",out this.rewards_list))
		{
			return false;
		}
		// This read must succeed like the others; the int? type only lets the value itself be
		// null.
		if(!GetPacketParam(data,"next_match_away_user_id",out this.next_match_away_user_id))
		{
			return false;
		}
		if(!GetPacketParam(data,"next_match_home_user_id",out this.next_match_home_user_id))
		{
			return false;
		}
		if(!GetPacketParam(data,"next_match_place",out this.next_match_place))
		{
			return false;
		}
		// Despite its name, this key fills a list of UserCareerArea, read the same way as
		// next_match_place.
		if(!GetPacketParam(data,"event_clear_rewards_id",out this.event_clear_rewards_id))
		{
			return false;
		}
		return true;
	}
}
