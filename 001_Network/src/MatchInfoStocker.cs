using System.Collections.Generic;

/// <summary>
/// Keeps the match information of the modes that report their teams (career, cup, guild): the two
/// teams, the helpers and the values that the start and save requests send. TheGame stores them
/// before each half is sent.
/// </summary>
public class MatchInfoStocker
{
	private static MatchInfoStocker s_instance;

	// 対戦チーム
	public Team mPlayerTeam { get; private set; }
	public Team mOpposingTeam { get; private set; }

	// 試合で借りた助っ人
	public List<CupHelper> mHelpers { get; private set; }
	// 試合で使用したフレンドのユーザーID
	public List<int> mHelperUserIds { get; private set; }

	// 送信する試合結果
	public int mPlayerScore { get; private set; }
	public int mOpponentScore { get; private set; }
	public int? mPlayerPossession { get; private set; }
	public int? mOpponentPossession { get; private set; }
	public List<Rating> mRatings { get; private set; }
	public List<Experience> mExperiences { get; private set; }
	public bool mIsGiveUp { get; private set; }

	public static MatchInfoStocker GetInstance()
	{
		if (s_instance == null)
		{
			s_instance = new MatchInfoStocker();
		}
		return s_instance;
	}

	public void SetPlayerTeam(Team team)
	{
		mPlayerTeam = team;
	}

	public void SetOpposingTeam(Team team)
	{
		mOpposingTeam = team;
	}

	public void SetHelperResultData(List<CupHelper> helpers)
	{
		mHelpers = helpers;
	}

	/// <summary>
	/// 試合のチームと助っ人
	/// </summary>
	public void SetMatchTeamData(Team player_team, Team opposing_team, List<CupHelper> helpers, List<int> helper_user_ids)
	{
		mPlayerTeam = player_team;
		mOpposingTeam = opposing_team;
		mHelpers = helpers;
		mHelperUserIds = helper_user_ids;
	}

	/// <summary>
	/// 送信する試合結果 (前半は評価と経験値が null)
	/// </summary>
	public void SetMatchParamData(int player_score, int opponent_score, int? player_possession, int? opponent_possession, List<Rating> ratings, List<Experience> experiences, bool is_giveup)
	{
		mPlayerScore = player_score;
		mOpponentScore = opponent_score;
		mPlayerPossession = player_possession;
		mOpponentPossession = opponent_possession;
		mRatings = ratings;
		mExperiences = experiences;
		mIsGiveUp = is_giveup;
	}
}
