using System.Collections.Generic;

/// <summary>
/// The opposing club of a match: its user data, its team (formation and line-up ids) and its
/// footballers. The line-up getters look a slot's owned footballer id up among the footballers.
/// </summary>
public class OpponentData
{
	public UserData					user;				//相手ユーザー
	public TeamData					user_team;			//相手のチーム
	public OwnedFootballerData[]	user_footballers;	//相手の選手

	private Dictionary<long, OwnedFootballerData> m_footballers;	// 所持選手IDで引く

	public OpponentData(UserData _user, TeamData _user_team, Dictionary<long, OwnedFootballerData> _user_footballers)
	{
		user = _user;
		user_team = _user_team;
		m_footballers = _user_footballers;
		user_footballers = new OwnedFootballerData[_user_footballers.Count];
		_user_footballers.Values.CopyTo(user_footballers, 0);
	}

	public OpponentData(UserData _user, TeamData _user_team, List<OwnedFootballerData> _user_footballers)
	{
		user = _user;
		user_team = _user_team;
		user_footballers = _user_footballers.ToArray();
		m_footballers = new Dictionary<long, OwnedFootballerData>();
		foreach (OwnedFootballerData footballer in _user_footballers)
		{
			m_footballers[footballer.id] = footballer;
		}
	}

	/// <summary>
	/// The goalkeeper of the line-up, or null.
	/// </summary>
	public OwnedFootballerData GetKeeperData()
	{
		return getFootballer(user_team.goalKeeper);
	}

	/// <summary>
	/// The field player in line-up slot index (0 to 9), or null.
	/// </summary>
	public OwnedFootballerData GetFieldPlayerData(int index)
	{
		return getFootballer(user_team.fieldPlayers[index]);
	}

	/// <summary>
	/// The substitute on bench slot index, or null when the slot is empty.
	/// </summary>
	public OwnedFootballerData GetSubPlayerData(int index)
	{
		return getFootballer(user_team.subPlayers[index]);
	}

	private OwnedFootballerData getFootballer(long id)
	{
		OwnedFootballerData footballer;
		if (m_footballers.TryGetValue(id, out footballer))
		{
			return footballer;
		}
		return null;
	}
}
