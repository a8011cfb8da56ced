/// <summary>
/// Extends StatusViewer with total and bonus points, an allocatable-point badge and a background
/// chosen by player type. The two-argument SetPlayerParams stores the display type before
/// delegating, because SetAllocatePt reads m_type. Calling the one-argument version directly reuses
/// whatever type was stored last. The override runs the base setup first and then the total text,
/// the badge and the background.
/// </summary>
public class ProfileStatusViewer : StatusViewer
{
	public UnityEngine.GameObject[] eBg;
	public UnityEngine.UI.Text eTotalPtText;
	public UnityEngine.UI.Text eBonusPtText;
	public UnityEngine.UI.Text eBonusPtIconText;
	public UnityEngine.UI.Text eAllocatePtText;
	public CountBadge eBadge;
	private ProfileWindow.DispType m_type;

	public ProfileStatusViewer()
	{
	}

	protected virtual void OnDestroy()
	{
		eBg = null;
		eTotalPtText = null;
		eAllocatePtText = null;
		eBadge = null;
	}

	public void SetPlayerParams(Player _player, ProfileWindow.DispType _type)
	{
		m_type = _type;
		SetPlayerParams(_player);
	}

	public override void SetPlayerParams(Player _player)
	{
		base.SetPlayerParams(_player);
		SetTotalText();
		SetAllocatePt();

		// Index 0 is for players without a GoalKeeper component and 1 for goalkeepers; every other
		// entry is deactivated.
		int bgIndex = 0;
		GoalKeeper keeper = _player.GetComponent<GoalKeeper>();
		if (keeper != null)
		{
			bgIndex = 1;
		}
		for (int i = 0; i < eBg.Length; i++)
		{
			eBg[i].SetActive(bgIndex == i);
		}
	}

	private void SetTotalText()
	{
		if (eTotalPtText == null)
		{
			return;
		}

		// Stays empty when the player has neither component, and then the total text is left
		// unchanged.
		string total = string.Empty;
		int bonus = 0;
		FieldPlayer fieldPlayer = m_player.GetComponent<FieldPlayer>();
		if (fieldPlayer != null)
		{
			total = fieldPlayer.mPlayerPower.ToString();
			bonus = fieldPlayer.mBonusTotal;
		}
		else
		{
			GoalKeeper keeper = m_player.GetComponent<GoalKeeper>();
			if (keeper)
			{
				total = keeper.mTotal.ToString();
			}
		}

		if (!string.IsNullOrEmpty(total))
		{
			string format = TextDataManager.Change("MSG_PLAYERSTATUS_T_STUTAS_SUM_NUM");
			eTotalPtText.text = StringUtility.Format(format, new object[] { total });
		}

		if (eBonusPtText == null)
		{
			return;
		}
		bool showBonus = false;
		Team team = m_player.mHisTeam;
		// The bonus shows only for a player whose team exists and is not a duel NPC, and only when
		// the bonus is above 0. Goalkeepers keep a bonus of 0, so it never shows for them.
		if (team != null && team.mTeamType != AppDefines.Match.MatchUserType.DUEL_NPC)
		{
			showBonus = bonus > 0;
		}
		eBonusPtText.gameObject.SetActive(showBonus);
		if (eBonusPtIconText != null)
		{
			eBonusPtIconText.gameObject.SetActive(showBonus);
			eBonusPtIconText.color = Consts.LightYellow;
		}
		if (showBonus)
		{
			string format = TextDataManager.Change("MSG_PLAYERSTATUS_T_STUTAS_SUM_NUM");
			eBonusPtText.text = StringUtility.Format(format, new object[] { bonus.ToString() });
			eBonusPtText.color = Consts.LightYellow;
		}
	}

	private void SetAllocatePt()
	{
		if (eBadge == null)
		{
			return;
		}
		int count = 0;
		// The ParameterMask view shows a count of 0 instead of the player's allocatable points.
		if (m_type != ProfileWindow.DispType.ParameterMask)
		{
			count = m_player.mAllocatablePt;
		}
		eBadge.SetCount(count, false);
	}
}
