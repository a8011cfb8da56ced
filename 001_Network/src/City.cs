/// <summary>
/// 街。留学先 (別の街) に選手が行っている間は、その選手で個人練ができない。
/// </summary>
public class City
{
	private static readonly City s_anotherTown = new City();

	/// <summary>
	/// 留学先の街
	/// </summary>
	public static City GetAnotherTown()
	{
		return s_anotherTown;
	}

	/// <summary>
	/// 個人練の選手が留学中か
	/// </summary>
	public bool IsTraveling()
	{
		if (GameStateManager.mUserAbroads == null)
		{
			return false;
		}
		foreach (UserAbroad abroad in GameStateManager.mUserAbroads)
		{
			if (abroad.user_footballer_id == GameStateManager.mIndividualTrainingPlayerId)
			{
				return true;
			}
		}
		return false;
	}
}
