/// <summary>
/// Who fields the opposing team: a user's team, an NPC club, or a cup opponent's team.
/// TeamManager.InstantiateOpposingTeam stores it in Team.mUserOrNPC; the career match result sends
/// it to the server as the match type, cast to int.
/// </summary>
public enum OpponentType : int
{
	USER = 0,
	NPC = 1,
	CUP_TEAM = 2,
}
