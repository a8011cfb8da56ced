/*
 * Holds the state for checking a team line-up against pitch regulations. PitchSpecialtyLimitState
 * keeps its own copy of one specialty limit, a count, and whether that count fits the limit.
 * PitchRegulationChecker holds the ids, match type and cached schedule and league data for one
 * check. It fetches the TeamManager lazily and keeps a TeamState for each of two teams, which
 * holds the per-team limits, counts and result flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public class PitchSpecialtyLimitState
    {
        public PitchLimitSpecialties limit;
        public int count;
        public bool withinLimit;

        /// <summary>
        /// A null _limit leaves the specialty id and limit at 0, so withinLimit is true only when
        /// _count is 0 or less; with limit_value 3, a count of 3 is within and 4 is not.
        /// </summary>
        public PitchSpecialtyLimitState(PitchLimitSpecialties _limit, int _count)
        {
            int specialty_id = 0;
            int limit_value = 0;
            if (_limit != null)
            {
                specialty_id = _limit.pc_footballer_specialty_id;
                limit_value = _limit.limit_value;
            }

            // A new PitchLimitSpecialties gets the two values copied in, so this state never
            // shares the caller's object and later edits to _limit do not reach it.
            limit = new PitchLimitSpecialties();
            limit.pc_footballer_specialty_id = specialty_id;
            limit.limit_value = limit_value;
            count = _count;
            withinLimit = _count <= limit_value;
        }
    }

    public class PitchRegulationChecker
    {
        public delegate void EndCallback();

        private static readonly int TEAM_PLAYER_NUM = 11;
        /// <summary>
        /// Evaluates to 77, seven times the eleven-player team size.
        /// </summary>
        private static readonly int TOTAL_PLAYER_NUM = 7 * TEAM_PLAYER_NUM;

        public int id;
        public q info;
        public int scheduleId;
        public int leagueId;
        public TheGame.MatchType matchType = TheGame.MatchType.RepresentationGame;

        private CupScheduleData cupScheduleData;
        private RegulationCupScheduleData regulationCupScheduleData;
        private CareerLeaguesData careerLeaguesData;
        private TeamManager team_manager_;
        private TeamState firstTeamState;
        private TeamState secondTeamState;
        private static Dialog.Callback dialogCallback;

        /// <summary>
        /// Looks up TeamManager.mInstance on first use and caches it; while the lookup yields null
        /// it is tried again on each access.
        /// </summary>
        private TeamManager TeamMgr
        {
            get
            {
                if (team_manager_ == null)
                {
                    team_manager_ = TeamManager.mInstance;
                }
                return team_manager_;
            }
        }

        private class TeamState
        {
            private int teamId;
            private int formationId;
            private int totalLimit;
            private int totalCount;
            private int needTotal;
            private int needCount;
            private int minLevel;
            private int maxLevel;
            private int minAge;
            private int maxAge;
            /// <summary>
            /// These three fields start at -1 rather than 0; the other counters and limits start at
            /// 0.
            /// </summary>
            private int nationalityId = -1;
            private int clubId = -1;
            private List<int> footballerIds;
            private List<PitchLimitTotalSpecialties> limitTotalSpecialties;
            private List<PitchLimitSpecialties> limitSpecialties;
            private List<PitchSpecialtyLimitState> specialtyLimitStates;
            private int needPcFootballerId = -1;
            private int needPcFootballerCount;
            private List<PitchNeedTotalPcFootballer> needTotalPcFootballers;
            private int rarityLimit;
            private int rarityCount;
            private bool isChecked;
            private bool isValid;
        }
    }
}
