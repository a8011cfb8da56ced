using System.Collections.Generic;

/// <summary>
/// 現在のカップ戦のデータ (GameStateManager.mCurrentCupData)
/// The cup screen fills it when a cup is chosen (type, schedule, stadium, experience awards,
/// opponent); the formation, match and result screens read it. The getters of the player's and
/// the opponent's standing read the current phase of mResult and mOtherResult, 0 while unset.
/// </summary>
public class CupData
{
	public CupType							cup_type;					//カップ戦種類
	public int								scheduleValue;				//スケジュールのマスター参照ID
	public CupCommon.RankGroupType			target_rank_group;			//予選リーグの順位グループ
	public CupStatus						mCupStatus;					//カップ戦の特別な状態

	public int								stadium_type;				//スタジアム
	public int								award_win_footballer_exp;	//勝利時の選手経験値
	public int								award_lose_footballer_exp;	//敗北時の選手経験値
	public int								award_draw_footballer_exp;	//引き分け時の選手経験値

	public PossibilityCupInfo				possibilityCupInfo = new PossibilityCupInfo();	//最後に行ったカップ開催可否APIの結果
	public CupResult						mResult;					//現在のカップ成績
	public OtherResult						mOtherResult;				//対戦相手の成績
	public OpponentData						mOpponentData;				//対戦相手
	public NpcClubData						mOpponentNpcClubData;		//対戦相手のNPCクラブ (チュートリアル、他は null)
	public List<CupHelper>					cup_helpers;				//助っ人
	public string							transactionKey;				//試合のトランザクションキー
	public string							appearance;					//出場情報
	public string							official_date;				//助っ人取得の公式日付

	public bool								mIsRequestInit;				//カップ画面を初期化し直す
	public bool								mIsTutorialEnd;				//チュートリアルカップ終了
	public bool								m_IsTutorialCupResult;		//チュートリアルカップの結果表示中
	public bool								mIsTutorialChampionship;	//チュートリアルの優勝演出
	public bool								mIsChangeVersus;			//対戦相手を変更した
	public bool								awardNotReceived;			//未受取のカップ報酬がある

	/// <summary>
	/// 現在の順位グループ (所属ランク帯)
	/// </summary>
	public CupCommon.RankGroupType GetCurrentRank()
	{
		return target_rank_group;
	}

	/// <summary>
	/// 現在のフェーズで戦った試合数
	/// </summary>
	public int GetStepCount()
	{
		return (mResult != null) ? mResult.GetCurrentGames() : 0;
	}

	/// <summary>
	/// 現在のフェーズの消費マッチポイント
	/// </summary>
	public int GetMatchPointCost()
	{
		return (mResult != null) ? mResult.GetCurrentMatchPointCost() : 0;
	}

	/// <summary>
	/// カップ名
	/// </summary>
	public string GetName()
	{
		return (mResult != null) ? mResult.GetCupName() : string.Empty;
	}

	/// <summary>
	/// 現在のフェーズ (リーグ) 名
	/// </summary>
	public string GetLeagueName()
	{
		return (mResult != null) ? mResult.GetCupPhaseName() : string.Empty;
	}

	//---- 自分の成績 (現在のフェーズ)
	public int GetPoint()
	{
		return (mResult != null) ? mResult.GetCurrentPoints() : 0;
	}

	public int GetGoalDifference()
	{
		return (mResult != null) ? mResult.GetCurrentGoalDiff() : 0;
	}

	public int GetRanking()
	{
		return (mResult != null) ? mResult.GetCurrentRanking() : 0;
	}

	public int GetWin()
	{
		return (mResult != null) ? mResult.GetCurrentWin() : 0;
	}

	public int GetLose()
	{
		return (mResult != null) ? mResult.GetCurrentLose() : 0;
	}

	public int GetDraw()
	{
		return (mResult != null) ? mResult.GetCurrentDraw() : 0;
	}

	//---- 対戦相手の成績
	public int GetOpponentPoint()
	{
		return (mOtherResult != null) ? mOtherResult.GetPoints() : 0;
	}

	public int GetOpponentGoalDifference()
	{
		return (mOtherResult != null) ? mOtherResult.score_diff : 0;
	}

	public int GetOpponentRanking()
	{
		return (mOtherResult != null) ? mOtherResult.ranking : 0;
	}

	public int GetOpponentWin()
	{
		return (mOtherResult != null) ? mOtherResult.win_count : 0;
	}

	public int GetOpponentLose()
	{
		return (mOtherResult != null) ? mOtherResult.lose_count : 0;
	}

	public int GetOpponentDraw()
	{
		return (mOtherResult != null) ? mOtherResult.draw_count : 0;
	}

	/// <summary>
	/// 現在のフェーズの終了日時 (チュートリアルは空)
	/// </summary>
	public string GetLimitTimeEndAt()
	{
		int time_zone;
		string end_at;
		getLimitTime(out time_zone, out end_at);
		return end_at;
	}

	/// <summary>
	/// 現在のフェーズの終了日時のタイムゾーン
	/// </summary>
	public int GetLimitTimeZone()
	{
		int time_zone;
		string end_at;
		getLimitTime(out time_zone, out end_at);
		return time_zone;
	}

	/// <summary>
	/// The end of the current phase: the phase row of a normal, regulation or beginner cup, the
	/// schedule row of a challenge cup (it has no phases).
	/// </summary>
	void getLimitTime(out int time_zone, out string end_at)
	{
		time_zone = 0;
		end_at = string.Empty;
		int phase_id = (mResult != null && mResult.target_phase_id != null) ? mResult.target_phase_id.Value : 0;

		switch (cup_type)
		{
		case CupType.CUP:
			CupPhaseData cup_phase = CupPhaseDataManager.Get(phase_id);
			if (cup_phase != null)
			{
				time_zone = cup_phase.time_zone_type;
				end_at = cup_phase.end_at;
			}
			break;
		case CupType.REGULATION:
			RegulationCupPhaseData regulation_phase = RegulationCupPhaseDataManager.Get(phase_id);
			if (regulation_phase != null)
			{
				time_zone = regulation_phase.time_zone_type;
				end_at = regulation_phase.end_at;
			}
			break;
		case CupType.CHALLENGE:
			ChallengeCupScheduleData challenge_schedule = ChallengeCupScheduleDataManager.Get(scheduleValue);
			if (challenge_schedule != null)
			{
				time_zone = challenge_schedule.time_zone_type;
				end_at = challenge_schedule.end_at;
			}
			break;
		case CupType.BEGINNER:
			BeginnerCupPhaseData beginner_phase = BeginnerCupPhaseDataManager.Get(phase_id);
			if (beginner_phase != null)
			{
				string start_at;
				time_zone = beginner_phase.time_zone_type;
				beginner_phase.GetBeginnerCupStartEndTime(out start_at, out end_at);
			}
			break;
		}
	}
}
