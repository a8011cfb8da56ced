/*
 * Keeps one shared, lazily created object that carries match information between scenes: display
 * data and league results for the player and the opponent, friend-battle opponent details, updated
 * user data, owned footballers and items, campaign and guild cup rewards, and end-of-match flags.
 * Every caller reaches the same object through GetInstance, so a value written by one screen stays
 * visible to later screens until overwritten.
 */
using UnityEngine;
using System.Collections.Generic;


public class MatchSceneData {

    /// <summary>
    /// Stays null until the first GetInstance call; after that the same object is returned every
    /// time.
    /// </summary>
    private static MatchSceneData m_Instance = null;

    [System.Serializable]
    public class MatchUserData{
        public string m_TeamName;
        public string m_NickName;
		public string m_UnionName;
		public int m_Lv;
		public int m_Div;
        public int m_EmblemId;
		public int m_NationalityId;
    }

    [System.Serializable]
    public class MatchResult{
        public int m_LeagueStepNum;//昇格決定戦を入れた時の他チームを含むリーグ戦の数
        public int m_LeagueStepMax;//同リーグの合計試合数
        public int m_Rank;
        public int m_Point;
        public int m_AdvantagePoint;
        public int m_Win;
        public int m_Lose;
        public int m_Draw;

		//<summary>勝敗と順位と勝敗表を更新する</summary>
		public void SetMatchResult(UserCareerLeagueResult result)
		{
            //リーグ情報は0で値を返す
            m_LeagueStepNum = 0;
            // League step counts are always reset to zero here, whatever the result holds.
            m_LeagueStepMax = 0;
            // Each nullable server value falls back to 0, so a result with point null stores 0
            // rather than failing.
            m_Point = result.point ?? 0;
            // The goal difference is what fills the advantage point.
            m_AdvantagePoint = result.goal_diff ?? 0;
            m_Rank = result.ranking ?? 0;
            m_Win = result.win ?? 0;
            m_Lose = result.lose ?? 0;
            m_Draw = result.draw ?? 0;
		}

    }//MatchResult




	public class MatchData
	{
		public MatchUserData m_UserData = new MatchUserData();
		public MatchResult m_Result = new MatchResult();
	}


	//自分側の対戦データ
	public MatchData m_PlayerMatchData = new MatchData();

	//相手側の対戦データ
	public MatchData m_OpponentMatchData = new MatchData();

    public OpponentData m_FriendlyMatchOpponentData = null;//not null if friend battle
	public OtherUser m_OpponentOtherUser;//not null if friend battle

    public UserData mNewUserData = null;
    public System.Collections.Generic.Dictionary<long, OwnedFootballerData> mUser_footballers;
    public System.Collections.Generic.List<ItemStack> mUserItemStack;
    public List<GetCampaignItem> mGetCampaignItems;

    //ギルドカップ
    public List<GetItem> mGuildCupGetItems;
    //ギルドカップで週ごとに報酬を受け取るとき
    public List<AwardItem> mGuildCupWeekTotalPointAwards;

    //ギルドカップのポイント画面移行時のポイント表示用に保持しておく
    public ResultGetPoint mGuildCupResultGetPoint;

    //試合が中断されたか
    public bool mSurrender = false;

    //チュートリアルフラグが立ったか
    public bool mStatusTutorialFlg = false;


    //ギルドカップ表彰式で獲得報酬項目を無効化する
    public void ResetGuildCupGetItems()
    {
        // Sets the list to null rather than emptying it, so readers must check for null before
        // using it.
        mGuildCupGetItems = null;
    }

    public static MatchSceneData GetInstance()
    {
        if (m_Instance == null)
        {
            // There is no locking, so the object is created on first use from whichever caller
            // arrives first.
            m_Instance = new MatchSceneData();
        }
        return m_Instance;
    }

}
