namespace AppDefines.Match
{
	/// <summary>
	/// Whose team a Team object is (Team.mTeamType). The player's own team keeps the default
	/// MYTEAM, or TUTORIAL while the tutorial club plays; TeamManager marks the opposing team
	/// DUEL_NPC in a match and DUEL_RIVAL when another club's team is only viewed.
	/// </summary>
	public enum MatchUserType
	{
		MYTEAM = 0,
		TUTORIAL = 1,
		DUEL_NPC = 2,
		DUEL_RIVAL = 3,
	}
}
