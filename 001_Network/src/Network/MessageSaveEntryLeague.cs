/*
 * Enters the user into a league and reads back the league state the server returns. SendContent
 * posts only league_id beside the check data. CallbackNetworkContent then reads the career league
 * result, the rankings list, the next opponent and the user's badges, stopping at the first
 * failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Network;

namespace Network
{
    public class MessageSaveEntryLeague : Core.NetworkMessage
    {
        /// <summary>
        /// version_list defaults to null and is passed straight to the base constructor, along with
        /// a null third argument. This class does nothing else with it.
        /// </summary>
        public MessageSaveEntryLeague(MessageCallback callback, int league_id, List<string> version_list = null) :
            base(Common.ApiType.SaveEntryLeague, callback, null, version_list)
        {
            m_leagueId = league_id;
        }

        protected override bool SendContent(ref string _url, ref IDictionary _data)
        {
            _url = GetUrl(Api);
            _data = GetCheckData();

            if (_data != null)
            {
                _data.Add("league_id", m_leagueId);
            }

            return true;
        }

        protected override bool CallbackNetworkContent(bool success, IDictionary data, Network.StatusCode statusCode)
        {
            if (!success)
            {
                return false;
            }

            if (!JsonHelper.FromJson(data, out mUserCareerLeagueResult, "user_career_league_result"))
            {
                return false;
            }

            List<object> _leagueRankings = null; 
            if (!GetPacketParam(data, "league_rankings", out _leagueRankings))
            {
                return false;
            }

            if (_leagueRankings != null)
            {
                mLeagueRankings = new List<LeagueRanking>();
                // Elements that are not an IDictionary become null through the as-cast. A parse
                // failure returns false, with mLeagueRankings holding only the entries read so
                // far.
                for(int i = 0; i < _leagueRankings.Count; i++) 
                {
                    IDictionary _data = _leagueRankings[i] as IDictionary; 
                    LeagueRanking _val;  
                    if (!JsonHelper.FromJson(_data, out _val)) 
                    {
                        return false; 
                    }
                    mLeagueRankings.Add(_val); 
                }
            }

            if (!JsonHelper.FromJson(data, out mNextMatchUser, "next_match_user"))
            {
                return false;
            }

            UserBadges userbadges = null;
            if(!MessageGetBadge.GetDataBadge(data,out userbadges))
            {
                return false;
            }
            // The badges are written to the shared GameStateManager.mUserBadge only here, after
            // every earlier step succeeded, so a failed callback leaves the global badges as they
            // were.
            GameStateManager.mUserBadge = userbadges;

            return true;
        }

        int m_leagueId;
        public UserCareerLeagueResult mUserCareerLeagueResult = default(UserCareerLeagueResult);
        public List<LeagueRanking> mLeagueRankings = default(List<LeagueRanking>);
        public OtherUser mNextMatchUser = default(OtherUser);
    }
}
