using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 編成の出場条件 (カップ戦、利用権大会、キャリアリーグ)
/// Set the match type and the schedule or league, then Setup reads the deck being edited and the
/// regulation the schedule names. The client checks what it can see: a complete line-up (keeper
/// and ten field players) with nobody away on a trade or studying abroad. The regulation rules
/// themselves are checked by the server, which answers CUP_REGULATION_VIOLATION with the
/// RegulationCheck list that GetViolationText turns into text.
/// </summary>
public class DeckRegulation
{
	public TheGame.MatchType matchType = TheGame.MatchType.FriendlyMatch;
	public CupType cupType = CupType.NONE;
	public int cupScheduleValue;			//カップ戦のスケジュールID
	public int regulationScheduleValue;		//利用権大会のスケジュールID
	public int careerLeagueID;				//キャリアリーグID

	private int m_regulationId;
	private TeamData m_teamData;
	private string m_errorText = string.Empty;

	public DeckRegulation()
	{

	}

	/// <summary>
	/// デッキとレギュレーションを読み込む
	/// is_origin reads the saved deck instead of the one being edited.
	/// </summary>
	public void Setup(bool is_origin)
	{
		EditTeamData edit = TeamManager.mInstance.mEditTeam;
		m_teamData = is_origin ? edit.m_OriginTeamData : edit.m_CurrentTeamData;
		m_regulationId = GetRegulationId(matchType, cupType, GetScheduleId());
	}

	/// <summary>
	/// 今の編成が条件を満たすか (Setup の後)
	/// </summary>
	public bool IsValid()
	{
		m_errorText = string.Empty;
		if (m_teamData == null)
		{
			return false;
		}
		if (m_teamData.goalKeeper == 0 || Array.IndexOf(m_teamData.fieldPlayers, 0L) >= 0)
		{
			m_errorText = TextDataManager.Change("MSG_FORMATION_D_MATCH_ENTRY_01");
			return false;
		}
		List<long> starters = new List<long>(m_teamData.fieldPlayers);
		starters.Add(m_teamData.goalKeeper);
		foreach (long id in starters)
		{
			if (TeamManager.IsTrading(id) || TeamManager.IsStudyingAbroad(id))
			{
				m_errorText = TextDataManager.Change("MSG_FORMATION_D_MATCH_ENTRY_01");
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 出場できるか確認する
	/// Reads the deck (the saved one when is_origin) and checks it. When it fails and show_dialog
	/// is set, a dialog tells the user and on_ng runs when it closes; otherwise on_ng runs at once.
	/// </summary>
	public bool CheckEntry(bool show_dialog, bool is_origin, bool is_silent, Action on_ng)
	{
		Setup(is_origin);
		if (IsValid())
		{
			return true;
		}
		if (show_dialog && !is_silent && DialogManager.mInstance != null)
		{
			DialogManager.mInstance.CallAppliDialogBase(m_errorText, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result)
			{
				if (on_ng != null)
				{
					on_ng();
				}
			}, true, null, false);
		}
		else if (on_ng != null)
		{
			on_ng();
		}
		return false;
	}

	private int GetScheduleId()
	{
		switch (matchType)
		{
		case TheGame.MatchType.RepresentationGame:
			return cupScheduleValue;
		case TheGame.MatchType.RegulationRepresentationGame:
			return regulationScheduleValue;
		case TheGame.MatchType.CareerMatch:
		case TheGame.MatchType.CareerRaidMatch:
			return careerLeagueID;
		}
		return -1;
	}

	/// <summary>
	/// 試合のレギュレーションID (0:なし)
	/// A normal cup and a regulation cup read it from their schedule, a career match from its
	/// league; other matches have none.
	/// </summary>
	public static int GetRegulationId(TheGame.MatchType match_type, CupType cup_type, int id)
	{
		switch (match_type)
		{
		case TheGame.MatchType.RepresentationGame:
			if (cup_type == CupType.CUP || cup_type == CupType.NONE)
			{
				CupScheduleData cup = CupScheduleDataManager.Get(id);
				return (cup != null) ? cup.regulation_id : 0;
			}
			break;
		case TheGame.MatchType.RegulationRepresentationGame:
		{
			RegulationCupScheduleData regulation = RegulationCupScheduleDataManager.Get(id);
			return (regulation != null) ? regulation.regulation_id : 0;
		}
		case TheGame.MatchType.CareerMatch:
		case TheGame.MatchType.CareerRaidMatch:
		{
			CareerLeaguesData league = CareerLeaguesDataManager.Get(id);
			return (league != null) ? league.regulation_id : 0;
		}
		}
		return 0;
	}

	/// <summary>
	/// レギュレーション違反の内容
	/// One line per violation, starting on a new line: the regulation's name and the footballer's
	/// name. An empty or null list gives an empty string.
	/// </summary>
	public static string GetViolationText(List<RegulationCheck> list, TheGame.MatchType match_type, CupType cup_type, int schedule_value)
	{
		if (list == null || list.Count == 0)
		{
			return string.Empty;
		}
		int default_regulation_id = GetRegulationId(match_type, cup_type, schedule_value);
		StringBuilder sb = new StringBuilder();
		foreach (RegulationCheck check in list)
		{
			if (check == null)
			{
				continue;
			}
			int regulation_id = (check.regulation_id != 0) ? check.regulation_id : default_regulation_id;
			RegulationData regulation = RegulationDataManager.Get(regulation_id);
			sb.Append("\n");
			if (regulation != null)
			{
				sb.Append(regulation.name);
			}
			OwnedFootballerData footballer = null;
			if (GameStateManager.mOwnedFootballerData.mValue != null)
			{
				GameStateManager.mOwnedFootballerData.mValue.TryGetValue(check.user_footballer_id, out footballer);
			}
			if (footballer != null && footballer.commonData != null)
			{
				sb.Append(" ");
				sb.Append(footballer.commonData.name);
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// The violation text for the match a game is playing (its match type and current cup).
	/// </summary>
	public static string GetViolationText(List<RegulationCheck> list, TheGame game)
	{
		TheGame.MatchType match_type = (game != null) ? game.matchType : TheGame.MatchType.FriendlyMatch;
		return GetViolationText(list, match_type, GameStateManager.mCurrentCupData.cup_type, GameStateManager.mCurrentCupData.scheduleValue);
	}
}
