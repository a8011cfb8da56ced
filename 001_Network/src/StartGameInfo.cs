/*
 * Bundles the game-start data: the user, team decks, owned footballers keyed by a long id,
 * formation ids, login bonus, badges and cup entries.
 */
using System.Collections.Generic;

/// <summary>
/// ゲーム開始に必要なデータ (タイトル画面がログインの返信から集めて GameStateManager.StartGame に渡す)
/// </summary>
public class StartGameInfo
{
	public UserData mUserData;
	public List<TeamData> mTeamDataList;
	public Dictionary<long, OwnedFootballerData> mOwnedFootballers;
	public List<int> mFormations;
	public LoginBonusAll mLoginBonusAll;
	public UserBadges mUserBadges;
	public List<EntryCup> mEntryCups;

	public StartGameInfo()
	{

	}
}
