/// <summary>
/// Ranking entry tying a rank to another user and their result; the parameterless constructor
/// starts at zero with null references.
/// </summary>
[JsonSerializable]
public class CupRanking {
	public int ranking;
	public OtherUser other_user;
	public OtherResult other_result;
	public CupRanking() {
		ranking			= 0;
		other_user		= null;
		other_result	= null;
	}
	public CupRanking(int _ranking, OtherUser _other_user, OtherResult _other_result) {
		ranking			= _ranking;
		other_user		= _other_user;
		other_result	= _other_result;
	}
}
