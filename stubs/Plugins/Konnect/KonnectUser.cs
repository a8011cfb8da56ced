// Stand-in of the Konnect chat service wrapper: the chat service kept in memory (see KonnectChatInterface).

/// <summary>
/// Chat account names of the game's users.
/// </summary>
public static class KonnectUser
{
	/// <summary>Chat user id of a player: division and invitation id.</summary>
	public static string GetUserId(long invitationId, int divisionId)
	{
		return divisionId.ToString() + "_" + invitationId.ToString();
	}

	/// <summary>Chat password of the logged-in player, taken from the given session or player id.</summary>
	public static string GetPassword(string id)
	{
		return id ?? string.Empty;
	}
}
