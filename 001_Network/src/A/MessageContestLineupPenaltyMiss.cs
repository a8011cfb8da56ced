/*
 * Collects the state of one match (squad ids, lineup string, log position, scorers, scores,
 * ratings, formation, card and pop counters), writes it into a request body, and reads any
 * regulation violations back from the reply. The constructor only stores its arguments.
 * SendContent later copies them into the dictionary from GetCheckData() under fixed keys, and
 * leaves out nullable values and some lists when they are null. CallbackNetworkContent accepts a
 * success or the CUP_REGULATION_VIOLATION status and fills the public
 * mRegulationViolationFootballers. The endpoint is whatever GetUrl gives for
 * ApiType.StartCupMatch, which is passed to the base constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using A;
using Network;


namespace A
{
	public class MessageContestLineupPenaltyMiss : Core.NetworkMessage
	{
		private	int					m_contestId;
		/// <summary>
		/// The nullable squad ids are sent only when they hold a value; null leaves
		/// guest_c_squad_id or e_squad_id out of the body rather than sending a null.
		/// </summary>
		private	System.Nullable<int>	m_guestSquadId;
		private	System.Nullable<int>	m_enemySquadId;
		private	string					m_lineupString;
		private	int					m_logId;
		private	int					m_logIndex;
		/// <summary>
		/// The scorer lists are optional: a null list leaves its key out, while an empty list still
		/// goes through _CreateObjectList and is sent.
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
		/// Unlike the scorer lists, both rating lists are added on every send with no null check.
		/// </summary>
		private	System.Collections.Generic.List<Rating>	m_clubRatings;
		private	System.Collections.Generic.List<Rating>	m_enemyClubRatings;
		private	MatchRecord					m_playerFormation;
		/// <summary>
		/// Added to the body as this dictionary object itself, not converted field by field.
		/// </summary>
		private	System.Collections.Generic.Dictionary<string,int>	m_rateLineupArrangement;
		/// <summary>
		/// Each of these ten card counters maps to its own key and is added only when it has a
		/// value. For example, m_cardPartRedBack2p = 2 adds card_part_red_back_2p = 2, while null
		/// adds nothing.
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
		/// The six POP_ counters follow the same rule: a key such as POP_CoachTraining appears only
		/// when its field holds a value.
		/// </summary>
		private	System.Nullable<int>	m_popAbroadEquip;
		private	System.Nullable<int>	m_popAbroadCard;
		private	System.Nullable<int>	m_popPotentialItem;
		private	System.Nullable<int>	m_popOrphanPower;
		private	System.Nullable<int>	m_popCoachTraining;
		private	System.Nullable<int>	m_popSkillRelease;
		/// <summary>
		/// Added as the raw List&lt;int&gt;, and left out when null.
		/// </summary>
		private	System.Collections.Generic.List<int>	m_reserverMatchInterrupt;
		/// <summary>
		/// Stays null until CallbackNetworkContent parses a non-null
		/// regulation_violation_footballers array. It then holds one RegulationCheck per array
		/// element, in reply order.
		/// </summary>
		public	System.Collections.Generic.List<RegulationCheck>	mRegulationViolationFootballers;
		/// <summary>
		/// Stores each argument without checks. The lists, formation and dictionary are kept as
		/// references, so edits the caller makes before the body is built show up in what is sent.
		/// The base call fixes the API as ApiType.StartCupMatch and passes null for the two slots
		/// after the callback.
		/// </summary>
		public MessageContestLineupPenaltyMiss(MessageCallback callback,int contestId,System.Nullable<int> guestSquadId,System.Nullable<int> enemySquadId,string lineupString,int logId,int logIndex,System.Collections.Generic.List<ScorerFootballer> guestScorers,System.Collections.Generic.List<ScorerFootballer> homeScorers,int homeScore,int guestScore,int delayTime,int logPlayerId,int completeInfo,int errorInfo,int isAdvantage,int isApproach,int isOrphan,int doPush,System.Collections.Generic.List<Rating> clubRatings,System.Collections.Generic.List<Rating> enemyClubRatings,MatchRecord playerFormation,System.Collections.Generic.Dictionary<string,int> rateLineupArrangement,System.Nullable<int> cardPartRed1p,System.Nullable<int> cardPartRedFront1p,System.Nullable<int> cardPartRedCenter1p,System.Nullable<int> cardPartRedBack1p,System.Nullable<int> cardPartRedWing1p,System.Nullable<int> cardPartRed2p,System.Nullable<int> cardPartRedFront2p,System.Nullable<int> cardPartRedCenter2p,System.Nullable<int> cardPartRedBack2p,System.Nullable<int> cardPartRedWing2p,System.Nullable<int> popAbroadEquip,System.Nullable<int> popAbroadCard,System.Nullable<int> popPotentialItem,System.Nullable<int> popOrphanPower,System.Nullable<int> popCoachTraining,System.Nullable<int> popSkillRelease,System.Collections.Generic.List<int> reserverMatchInterrupt):base(Common.ApiType.StartCupMatch,callback,null,null,false,default(System.Nullable<int>))
		{
			m_contestId=contestId;
			m_guestSquadId=guestSquadId;
			m_enemySquadId=enemySquadId;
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
		/// Builds the request. The URL comes from GetUrl(Api), and the body starts as the
		/// dictionary GetCheckData() returns; the stored fields are then added to it.
		/// </summary>
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			// When GetCheckData() returns null nothing is added, yet true is still returned.
			if(data!=null)
			{
				// IDictionary.Add throws on a duplicate key, so each key here must stay unique and
				// must not clash with anything GetCheckData() already put in.
				data.Add("ct_id",m_contestId);
				if(m_guestSquadId!=null)
				{
					data.Add("guest_c_squad_id",m_guestSquadId.Value);
				}
				if(m_enemySquadId!=null)
				{
					data.Add("e_squad_id",m_enemySquadId.Value);
				}
				data.Add("lineup_string",m_lineupString);
				data.Add("log_id",m_logId);
				data.Add("log_index",m_logIndex);
				if(m_guestScorers!=null)
				{
					// Scorer lists go through _CreateObjectList instead of being added as the List
					// itself.
					data.Add("guest_c_scorers",this._CreateObjectList<ScorerFootballer>(m_guestScorers));
				}
				if(m_homeScorers!=null)
				{
					data.Add("home_c_scorers",this._CreateObjectList<ScorerFootballer>(m_homeScorers));
				}
				data.Add("home_c_score",m_homeScore);
				data.Add("guest_c_score",m_guestScore);
				data.Add("delay_time",m_delayTime);
				data.Add("log_player_id",m_logPlayerId);
				data.Add("complete_info",m_completeInfo);
				data.Add("error_info",m_errorInfo);
				data.Add("is_advantage",m_isAdvantage);
				data.Add("is_approach",m_isApproach);
				data.Add("is_orphan",m_isOrphan);
				data.Add("do_push",m_doPush);
				data.Add("club_ratings",this._CreateObjectList<Rating>(m_clubRatings));
				data.Add("enemy_club_ratings",this._CreateObjectList<Rating>(m_enemyClubRatings));
				// m_playerFormation (the player's team) goes as its JSON fields; a null formation is sent as
				// null.
				data.Add("player_formation",JsonHelper.ToJson(m_playerFormation));
				data.Add("rate_lineup_arrangement",m_rateLineupArrangement);
				if(m_cardPartRed1p!=null)
				{
					data.Add("card_part_red_1p",m_cardPartRed1p.Value);
				}
				if(m_cardPartRedFront1p!=null)
				{
					data.Add("card_part_red_front_1p",m_cardPartRedFront1p.Value);
				}
				if(m_cardPartRedCenter1p!=null)
				{
					data.Add("card_part_red_center_1p",m_cardPartRedCenter1p.Value);
				}
				if(m_cardPartRedBack1p!=null)
				{
					data.Add("card_part_red_back_1p",m_cardPartRedBack1p.Value);
				}
				if(m_cardPartRedWing1p!=null)
				{
					data.Add("card_part_red_wing_1p",m_cardPartRedWing1p.Value);
				}
				if(m_cardPartRed2p!=null)
				{
					data.Add("card_part_red_2p",m_cardPartRed2p.Value);
				}
				if(m_cardPartRedFront2p!=null)
				{
					data.Add("card_part_red_front_2p",m_cardPartRedFront2p.Value);
				}
				if(m_cardPartRedCenter2p!=null)
				{
					data.Add("card_part_red_center_2p",m_cardPartRedCenter2p.Value);
				}
				if(m_cardPartRedBack2p!=null)
				{
					data.Add("card_part_red_back_2p",m_cardPartRedBack2p.Value);
				}
				if(m_cardPartRedWing2p!=null)
				{
					data.Add("card_part_red_wing_2p",m_cardPartRedWing2p.Value);
				}
				if(m_popAbroadEquip!=null)
				{
					data.Add("POP_AbroadEquip",m_popAbroadEquip.Value);
				}
				if(m_popAbroadCard!=null)
				{
					data.Add("POP_AbroadCard",m_popAbroadCard.Value);
				}
				if(m_popPotentialItem!=null)
				{
					data.Add("POP_PotentialItem",m_popPotentialItem.Value);
				}
				if(m_popOrphanPower!=null)
				{
					data.Add("POP_OrphanPower",m_popOrphanPower.Value);
				}
				if(m_popCoachTraining!=null)
				{
					data.Add("POP_CoachTraining",m_popCoachTraining.Value);
				}
				if(m_popSkillRelease!=null)
				{
					data.Add("POP_SkillRelease",m_popSkillRelease.Value);
				}
				if(m_reserverMatchInterrupt!=null)
				{
					data.Add("reserver_match_interrupt",m_reserverMatchInterrupt);
				}
			}
			// Returns true on every path, including when GetCheckData() gave no dictionary to
			// fill.
			return true;
		}
		/// <summary>
		/// Reads the reply. It returns false for a failure with any status other than
		/// CUP_REGULATION_VIOLATION, when GetPacketParam reports failure for
		/// regulation_violation_footballers, or when any element fails to parse. Otherwise it
		/// returns true.
		/// </summary>
		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,Network.StatusCode statusCode)
		{
			if(!success)
			{
				// A failed call with the regulation-violation status falls through and is parsed
				// like a success, so the caller receives the violating footballers.
				if(statusCode!=Network.StatusCode.CUP_REGULATION_VIOLATION)
				{
					return false;
				}
			}
			System.Collections.Generic.List<object> footballersJSON=null;
			if(!GetPacketParam(data,"regulation_violation_footballers",out footballersJSON))
			{
				return false;
			}
			// A null array leaves mRegulationViolationFootballers as it was, which is null unless
			// an earlier reply on this object set it.
			if(footballersJSON!=null)
			{
				// A fresh list replaces any earlier one, so results never mix across replies.
				this.mRegulationViolationFootballers=new System.Collections.Generic.List<RegulationCheck>();
				for(int i=0;i<footballersJSON.Count;i++)
				{
					// An element that is not a dictionary becomes null through the as cast and is
					// handed to FromJson that way.
					System.Collections.IDictionary iDictionary=footballersJSON[i] as System.Collections.IDictionary;
					RegulationCheck item;
					if(!JsonHelper.FromJson<RegulationCheck>(iDictionary,out item,null))
					{
						// Returning here leaves the list holding only the elements parsed before
						// the failing one.
						return false;
					}
					this.mRegulationViolationFootballers.Add(item);
				}
			}
			// Also true for a CUP_REGULATION_VIOLATION failure, so the return value alone does not
			// show whether violations were reported.
			return true;
		}
	}
}
