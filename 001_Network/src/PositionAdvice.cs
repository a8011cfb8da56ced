/// <summary>
/// When the advice button is clicked, OnClickAdvice plays a sound, fires the optional click
/// callback, then picks a row of message keys: the highest aptitude index of a field player, or the
/// last row for any other tag. It then resets the page and arms m_msgSet. On each Update, an armed
/// flag is cleared and the current page opens in a secretary dialog. Closing the dialog re-arms the
/// flag and advances the page, so the next frame shows the following page. Once the page or row
/// falls outside the table, the allocate callback runs instead, which ends the sequence.
/// </summary>
public class PositionAdvice : UnityEngine.MonoBehaviour
{
	public delegate void OnClickAdviceCallback();
	public delegate void AllocateCallback();

	private static int ARRAY_RULE_POSITION;
	private static int ARRAY_RULE_PAGE;
	private Player m_player;
	private int m_bonusId;
	/// <summary>
	/// Page index into the second dimension of the message table, counted from 0 and advanced by
	/// the dialog callback.
	/// </summary>
	private int m_currentCount;
	/// <summary>
	/// One-shot flag that procAdviceMessage consumes on the next frame.
	/// </summary>
	private bool m_msgSet;
	private PositionAdvice.OnClickAdviceCallback m_onClickAdviceCallback;
	private PositionAdvice.AllocateCallback m_allocateCallback;
	/// <summary>
	/// Rows 0–17 are indexed by the aptitude index that GetHigherAptitudeID returns, and the last
	/// row (18) serves non-field players; each column is one dialog page.
	/// </summary>
	private string[,] secretary_advice_msg = new string[,]
	{
		{ "MSG_PLAYERSTATUS_S_ADVICE_CB", "MSG_PLAYERSTATUS_S_ADVICE_CB_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_LB", "MSG_PLAYERSTATUS_S_ADVICE_LB_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_RB", "MSG_PLAYERSTATUS_S_ADVICE_RB_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_DMF", "MSG_PLAYERSTATUS_S_ADVICE_DMF_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_CMF", "MSG_PLAYERSTATUS_S_ADVICE_CMF_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_LWB", "MSG_PLAYERSTATUS_S_ADVICE_LWB_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_RWB", "MSG_PLAYERSTATUS_S_ADVICE_RWB_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_LM", "MSG_PLAYERSTATUS_S_ADVICE_LM_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_RM", "MSG_PLAYERSTATUS_S_ADVICE_RM_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_LAM", "MSG_PLAYERSTATUS_S_ADVICE_LAM_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_RAM", "MSG_PLAYERSTATUS_S_ADVICE_RAM_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_CAM", "MSG_PLAYERSTATUS_S_ADVICE_CAM_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_SS", "MSG_PLAYERSTATUS_S_ADVICE_SS_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_FW", "MSG_PLAYERSTATUS_S_ADVICE_FW_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_LW", "MSG_PLAYERSTATUS_S_ADVICE_LW_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_RW", "MSG_PLAYERSTATUS_S_ADVICE_RW_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_CF", "MSG_PLAYERSTATUS_S_ADVICE_CF_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_ST", "MSG_PLAYERSTATUS_S_ADVICE_ST_2" },
		{ "MSG_PLAYERSTATUS_S_ADVICE_GK", "MSG_PLAYERSTATUS_S_ADVICE_GK_2" }
	};

	public PositionAdvice()
	{
	}

	public void SetOnClickAdviceCallBack(PositionAdvice.OnClickAdviceCallback callback)
	{
		m_onClickAdviceCallback = callback;
	}

	public void SetCallBack(PositionAdvice.AllocateCallback callback)
	{
		m_allocateCallback = callback;
	}

	private void useCallBack()
	{
		if (m_allocateCallback != null)
		{
			m_allocateCallback();
		}
	}

	private void Update()
	{
		procAdviceMessage();
	}

	public void Init(Player _player)
	{
		m_player = _player;
	}

	public void OnClickAdvice()
	{
		Sound.PlayDecideSE();
		if (m_onClickAdviceCallback != null)
		{
			m_onClickAdviceCallback();
		}
		AdviceAssistant();
	}

	private void AdviceAssistant()
	{
		if (m_player == null)
		{
			return;
		}
		if (m_player.gameObject.tag == "Field Player")
		{
			FieldPlayer fieldPlayer = m_player as FieldPlayer;
			if (fieldPlayer == null)
			{
				return;
			}
			Formation.PositionBonus bonus = GetHigherAptitudeID(fieldPlayer);
			// All means no aptitude rose above zero or the array had the wrong length, so no
			// dialog starts.
			if (bonus == Formation.PositionBonus.All)
			{
				return;
			}
			m_bonusId = (int)bonus;
		}
		else
		{
			// Goalkeepers use the last row of the message table.
			m_bonusId = secretary_advice_msg.GetLength(0) - 1;
		}
		m_currentCount = 0;
		m_msgSet = true;
	}

	private void procAdviceMessage()
	{
		if (!m_msgSet)
		{
			return;
		}
		// Cleared before the dialog opens so that a dialog opens only once per arming; otherwise a
		// new dialog would open every frame.
		m_msgSet = false;

		int page = m_currentCount;
		int rowCount = secretary_advice_msg.GetLength(0);
		if (m_bonusId < 0 || m_bonusId >= rowCount)
		{
			useCallBack();
			return;
		}
		int pageCount = secretary_advice_msg.GetLength(1);
		// Example with 2 columns: after page 1 closes, the count becomes 2, so the next frame
		// takes this branch and ends the sequence.
		if (page < 0 || page >= pageCount)
		{
			useCallBack();
			return;
		}
		string key = secretary_advice_msg[m_bonusId, page];
		if (string.IsNullOrEmpty(key))
		{
			useCallBack();
			return;
		}

		// True only for page 0, because the table has two columns.
		bool hasNextPage = page + 1 < pageCount;
		string message = GameStateManager.GetAssistantMessage(key);
		DialogManager.mInstance.CallSecretaryDialog(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			message,
			new Dialog.Callback((Dialog dialog, int result) =>
			{
				m_msgSet = true;
				m_currentCount++;
			}),
			false,
			hasNextPage);
	}

	private Formation.PositionBonus GetHigherAptitudeID(FieldPlayer _player)
	{
		// Starting at 0 means aptitudes of 0 or less never win, and the strict comparison keeps
		// the earliest index on ties. For example, {0,3,3,…} gives index 1.
		int highest = 0;
		Formation.PositionBonus result = Formation.PositionBonus.All;
		if (_player == null)
		{
			return result;
		}
		if (_player.mAptitude.Length != 18)
		{
			return result;
		}
		for (int i = 0; i < 18; i++)
		{
			if (highest < _player.mAptitude[i])
			{
				highest = _player.mAptitude[i];
				result = (Formation.PositionBonus)i;
			}
		}
		return result;
	}
}
