/*
 * Builds one league match request. The constructor only stores a transaction key, a league id, a
 * give-up value and both scores. SendContent adds these five values to the check data from the
 * base class. When the response arrives, CallbackNetworkContent copies seven keys into the public
 * fields in a fixed order. A missing or unreadable key makes the whole response fail.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// リーグ戦の試合放棄API (save_dummy_career_match)。試合をせずに結果 (負け) を保存し、
/// 報酬、リーグ成績、順位、次の対戦相手、獲得表彰、出現したイベントを受け取る。
/// </summary>
public class ProposalNormalLeagueMatch : Core.NetworkMessage
{
	private	string					m_transactionKey;
	private	int						m_leagueId;
	private	int						m_giveUp;
	private	int						m_myScore;
	private	int						m_enemyScore;

	/// <summary>
	/// 報酬
	/// </summary>
	public	List<GetItem>			rewards_list;
	/// <summary>
	/// リーグ成績
	/// </summary>
	public	UserCareerLeagueResult	matchup;
	/// <summary>
	/// リーグの順位
	/// </summary>
	public	List<LeagueRanking>		career;
	/// <summary>
	/// 次の対戦相手
	/// </summary>
	public	OtherUser				careerstatus;
	/// <summary>
	/// リーグの表彰
	/// </summary>
	public	List<ResultCareerAward>	raid;
	/// <summary>
	/// エリアの表彰
	/// </summary>
	public	List<ResultCareerAward>	present;
	/// <summary>
	/// 出現したイベント
	/// </summary>
	public	UserCareerRaidResult	tips_rewards;

	/// <summary>
	/// The API type is fixed here, and the remaining base arguments are passed through unchanged.
	/// </summary>
	public ProposalNormalLeagueMatch(MessageCallback callback,string transactionKey,int leagueId,int giveUp,int myScore,int enemyScore):base(Common.ApiType.SaveDummyCareerMatch,callback,null,null,false,default(System.Nullable<int>))
	{
		this.m_transactionKey=transactionKey;
		this.m_leagueId=leagueId;
		this.m_giveUp=giveUp;
		this.m_myScore=myScore;
		this.m_enemyScore=enemyScore;
	}
	protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
	{
		url=this.GetUrl(Api);
		// The five values go into whatever dictionary GetCheckData returns. If it returns null,
		// none of them are added, and true is still returned.
		data=base.GetCheckData();
		if(data!=null)
		{
			data.Add("transaction_key",this.m_transactionKey);
			data.Add("league_id",this.m_leagueId);
			data.Add("give_up",this.m_giveUp);
			data.Add("my_score",this.m_myScore);
			data.Add("enemy_score",this.m_enemyScore);
		}
		return true;
	}

	protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,Network.StatusCode statusCode)
	{
		// A failed transport result is rejected before any field is read.
		if(!success)
		{
			return false;
		}
		// Reading stops at the first key that fails and false is returned; fields read before that
		// key stay filled.
		if(!GetPacketParam(data,"rewards_list",out this.rewards_list))
		{
			return false;
		}
		if(!GetPacketParam(data,"matchup",out this.matchup))
		{
			return false;
		}
		if(!GetPacketParam(data,"career",out this.career))
		{
			return false;
		}
		if(!GetPacketParam(data,"careerstatus",out this.careerstatus))
		{
			return false;
		}
		if(!GetPacketParam(data,"raid",out this.raid))
		{
			return false;
		}
		if(!GetPacketParam(data,"present",out this.present))
		{
			return false;
		}
		if(!GetPacketParam(data,"tips_rewards",out this.tips_rewards))
		{
			return false;
		}
		// True only once all seven keys have been read.
		return true;
	}
}
