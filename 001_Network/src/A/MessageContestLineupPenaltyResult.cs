/*
 * Packs the state of a match (team type, lineup string, log position, scorers, scores, ratings,
 * formation, card and pop counters) into the request body for the endpoint GetUrl gives for
 * ApiType.StartGuildCupMatch. The reply is treated as a plain pass or fail. The constructor stores
 * its arguments, SendContent copies them into the dictionary from GetCheckData() under fixed keys,
 * and CallbackNetworkContent reads nothing from the reply body. The keys match
 * MessageContestLineupPenaltyMiss, except that sp_team_type is sent in place of ct_id and the
 * squad ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using A;
using Network;

namespace A
{
	public class MessageContestLineupPenaltyResult : Core.NetworkMessage
	{
		/// <summary>
		/// Sent as sp_team_type on every request.
		/// </summary>
		private	int					m_teamType;
		private	string				m_lineupString;
		private	int					m_logId;
		private	int					m_logIndex;
		/// <summary>
		/// A null scorer list drops its key from the body; an empty one is still sent.
		/// </summary>
		private	System.Collections.Generic.List<ScorerFootballer>	m_guestScorers;
		private	System.Collections.Generic.List<ScorerFootballer>	m_homeScorers;
		private	int					m_homeScore;
		private	int					m_guestScore;
		private	int					m_delayTime;
		private	int					m_logPlayerId;
		private	int					m_completeInfo;
		private	int					m_errorInfo;
		private	int					m_isAdvantage;
		private	int					m_isApproach;
		private	int					m_isOrphan;
		private	int					m_doPush;
		/// <summary>
		/// Both rating lists are added on every send, with no null check.
		/// </summary>
		private	System.Collections.Generic.List<Rating>	m_clubRatings;
		private	System.Collections.Generic.List<Rating>	m_enemyClubRatings;
		private	MatchRecord					m_playerFormation;
		/// <summary>
		/// Added under rate_lineup_arrangement as the dictionary object itself.
		/// </summary>
		private	System.Collections.Generic.Dictionary<string,int>	m_rateLineupArrangement;
		/// <summary>
		/// Each card counter is added under its own key only when it holds a value. For example,
		/// m_cardPartRed1p = 1 adds card_part_red_1p = 1, and null adds nothing.
		/// </summary>
		private	System.Nullable<int>	m_cardPartRed1p;
		private	System.Nullable<int>	m_cardPartRedFront1p;
		private	System.Nullable<int>	m_cardPartRedCenter1p;
		private	System.Nullable<int>	m_cardPartRedBack1p;
		private	System.Nullable<int>	m_cardPartRedWing1p;
		private	System.Nullable<int>	m_cardPartRed2p;
		private	System.Nullable<int>	m_cardPartRedFront2p;
		private	System.Nullable<int>	m_cardPartRedCenter2p;
		private	System.Nullable<int>	m_cardPartRedBack2p;
		private	System.Nullable<int>	m_cardPartRedWing2p;
		/// <summary>
		/// The six POP_ counters follow the same rule: no value, no key.
		/// </summary>
		private	System.Nullable<int>	m_popAbroadEquip;
		private	System.Nullable<int>	m_popAbroadCard;
		private	System.Nullable<int>	m_popPotentialItem;
		private	System.Nullable<int>	m_popOrphanPower;
		private	System.Nullable<int>	m_popCoachTraining;
		private	System.Nullable<int>	m_popSkillRelease;
		/// <summary>
		/// Sent as the raw List&lt;int&gt; when not null.
		/// </summary>
		private	System.Collections.Generic.List<int>	m_reserverMatchInterrupt;
		/// <summary>
		/// Only stores the arguments. Reference-type arguments are kept as references, so the body
		/// reflects their contents when SendContent runs, not when the message was created. No
		/// reply data is kept, so there are no public result fields.
		/// </summary>
		public MessageContestLineupPenaltyResult(MessageCallback callback,int teamType,string lineupString,int logId,int logIndex,System.Collections.Generic.List<ScorerFootballer> guestScorers,System.Collections.Generic.List<ScorerFootballer> homeScorers,int homeScore,int guestScore,int delayTime,int logPlayerId,int completeInfo,int errorInfo,int isAdvantage,int isApproach,int isOrphan,int doPush,System.Collections.Generic.List<Rating> clubRatings,System.Collections.Generic.List<Rating> enemyClubRatings,MatchRecord playerFormation,System.Collections.Generic.Dictionary<string,int> rateLineupArrangement,System.Nullable<int> cardPartRed1p,System.Nullable<int> cardPartRedFront1p,System.Nullable<int> cardPartRedCenter1p,System.Nullable<int> cardPartRedBack1p,System.Nullable<int> cardPartRedWing1p,System.Nullable<int> cardPartRed2p,System.Nullable<int> cardPartRedFront2p,System.Nullable<int> cardPartRedCenter2p,System.Nullable<int> cardPartRedBack2p,System.Nullable<int> cardPartRedWing2p,System.Nullable<int> popAbroadEquip,System.Nullable<int> popAbroadCard,System.Nullable<int> popPotentialItem,System.Nullable<int> popOrphanPower,System.Nullable<int> popCoachTraining,System.Nullable<int> popSkillRelease,System.Collections.Generic.List<int> reserverMatchInterrupt):base(Common.ApiType.StartGuildCupMatch,callback,null,null,false,default(System.Nullable<int>))
		{
			m_teamType=teamType;
			m_lineupString=lineupString;
			m_logId=logId;
			m_logIndex=logIndex;
			m_guestScorers=guestScorers;
			m_homeScorers=homeScorers;
			m_homeScore=homeScore;
			m_guestScore=guestScore;
			m_delayTime=delayTime;
			m_logPlayerId=logPlayerId;
			m_completeInfo=completeInfo;
			m_errorInfo=errorInfo;
			m_isAdvantage=isAdvantage;
			m_isApproach=isApproach;
			m_isOrphan=isOrphan;
			m_doPush=doPush;
			m_clubRatings=clubRatings;
			m_enemyClubRatings=enemyClubRatings;
			m_playerFormation=playerFormation;
			m_rateLineupArrangement=rateLineupArrangement;
			m_cardPartRed1p=cardPartRed1p;
			m_cardPartRedFront1p=cardPartRedFront1p;
			m_cardPartRedCenter1p=cardPartRedCenter1p;
			m_cardPartRedBack1p=cardPartRedBack1p;
			m_cardPartRedWing1p=cardPartRedWing1p;
			m_cardPartRed2p=cardPartRed2p;
			m_cardPartRedFront2p=cardPartRedFront2p;
			m_cardPartRedCenter2p=cardPartRedCenter2p;
			m_cardPartRedBack2p=cardPartRedBack2p;
			m_cardPartRedWing2p=cardPartRedWing2p;
			m_popAbroadEquip=popAbroadEquip;
			m_popAbroadCard=popAbroadCard;
			m_popPotentialItem=popPotentialItem;
			m_popOrphanPower=popOrphanPower;
			m_popCoachTraining=popCoachTraining;
			m_popSkillRelease=popSkillRelease;
			m_reserverMatchInterrupt=reserverMatchInterrupt;
		}
		/// <summary>
		/// Fills the URL from GetUrl(Api) and the body from GetCheckData() plus the stored fields.
		/// Returns true on every path.
		/// </summary>
		protected override bool SendContent(ref string _url,ref System.Collections.IDictionary _data)
		{
			_url=this.GetUrl(Api);
			_data=base.GetCheckData();
			// When GetCheckData() returns null the request still goes out with no fields and true is
			// returned.
			if(_data!=null)
			{
				// IDictionary.Add throws on a key that is already present, so the keys written
				// here must stay distinct from those GetCheckData() adds.
				_data.Add("sp_team_type",m_teamType);
				_data.Add("lineup_string",m_lineupString);
				_data.Add("log_id",m_logId);
				_data.Add("log_index",m_logIndex);
				// Scorer lists pass through _CreateObjectList before being added.
				if(m_guestScorers!=null)
				{
					_data.Add("guest_c_scorers",this._CreateObjectList<ScorerFootballer>(m_guestScorers));
				}
				if(m_homeScorers!=null)
				{
					_data.Add("home_c_scorers",this._CreateObjectList<ScorerFootballer>(m_homeScorers));
				}
				_data.Add("home_c_score",m_homeScore);
				_data.Add("guest_c_score",m_guestScore);
				_data.Add("delay_time",m_delayTime);
				_data.Add("log_player_id",m_logPlayerId);
				_data.Add("complete_info",m_completeInfo);
				_data.Add("error_info",m_errorInfo);
				_data.Add("is_advantage",m_isAdvantage);
				_data.Add("is_approach",m_isApproach);
				_data.Add("is_orphan",m_isOrphan);
				_data.Add("do_push",m_doPush);
				_data.Add("club_ratings",this._CreateObjectList<Rating>(m_clubRatings));
				_data.Add("enemy_club_ratings",this._CreateObjectList<Rating>(m_enemyClubRatings));
				// The formation is added as the output of JsonHelper.ToJson rather than as the
				// MatchRecord object.
				_data.Add("player_formation",JsonHelper.ToJson(m_playerFormation));
				_data.Add("rate_lineup_arrangement",m_rateLineupArrangement);
				if(m_cardPartRed1p!=null)
				{
					_data.Add("card_part_red_1p",m_cardPartRed1p.Value);
				}
				if(m_cardPartRedFront1p!=null)
				{
					_data.Add("card_part_red_front_1p",m_cardPartRedFront1p.Value);
				}
				if(m_cardPartRedCenter1p!=null)
				{
					_data.Add("card_part_red_center_1p",m_cardPartRedCenter1p.Value);
				}
				if(m_cardPartRedBack1p!=null)
				{
					_data.Add("card_part_red_back_1p",m_cardPartRedBack1p.Value);
				}
				if(m_cardPartRedWing1p!=null)
				{
					_data.Add("card_part_red_wing_1p",m_cardPartRedWing1p.Value);
				}
				if(m_cardPartRed2p!=null)
				{
					_data.Add("card_part_red_2p",m_cardPartRed2p.Value);
				}
				if(m_cardPartRedFront2p!=null)
				{
					_data.Add("card_part_red_front_2p",m_cardPartRedFront2p.Value);
				}
				if(m_cardPartRedCenter2p!=null)
				{
					_data.Add("card_part_red_center_2p",m_cardPartRedCenter2p.Value);
				}
				if(m_cardPartRedBack2p!=null)
				{
					_data.Add("card_part_red_back_2p",m_cardPartRedBack2p.Value);
				}
				if(m_cardPartRedWing2p!=null)
				{
					_data.Add("card_part_red_wing_2p",m_cardPartRedWing2p.Value);
				}
				if(m_popAbroadEquip!=null)
				{
					_data.Add("POP_AbroadEquip",m_popAbroadEquip.Value);
				}
				if(m_popAbroadCard!=null)
				{
					_data.Add("POP_AbroadCard",m_popAbroadCard.Value);
				}
				if(m_popPotentialItem!=null)
				{
					_data.Add("POP_PotentialItem",m_popPotentialItem.Value);
				}
				if(m_popOrphanPower!=null)
				{
					_data.Add("POP_OrphanPower",m_popOrphanPower.Value);
				}
				if(m_popCoachTraining!=null)
				{
					_data.Add("POP_CoachTraining",m_popCoachTraining.Value);
				}
				if(m_popSkillRelease!=null)
				{
					_data.Add("POP_SkillRelease",m_popSkillRelease.Value);
				}
				if(m_reserverMatchInterrupt!=null)
				{
					_data.Add("reserver_match_interrupt",m_reserverMatchInterrupt);
				}
			}
			return true;
		}
		/// <summary>
		/// Reports only whether the call succeeded. The status code and reply body are not
		/// examined, so no status turns a failure into true.
		/// </summary>
		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,Network.StatusCode statusCode)
		{
			if(!success)
			{
				return false;
			}
			return true;
		}
	}
}
