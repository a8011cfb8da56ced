/*
 * Shows a player's profile header for point allocation: level, mental and captaincy, total power,
 * and remaining allocatable points. SetPlayerParams runs the base setup and then each helper in
 * turn, and every helper reads m_player. Stats come from the FieldPlayer component, or from
 * GoalKeeper when there is no FieldPlayer. Each text is built from a TextDataManager format key.
 */
using UnityEngine;
using UnityEngine.UI;

using ServerDataDefine;

public class AllocateHeader : ProfileHeader
{
	public Text eLvText;
	public Text eTotalText;

	public LockRawImage eAllocateBase;
	public Text eAllocateLabelText;
	public Text eAllocatePtText;

	public Text eMentalText;
	public Text eMentalLabelText;
	public Text eCaptaincyText;
	public Text eCaptaincyLabelText;

	/// <summary>
	/// Grey used for the allocate label and point text while no points are left to spend.
	/// </summary>
	private static readonly Color mLockGrayColor = new Color( 0.49019608f, 0.49019608f, 0.49019608f, 255f );

	void Awake()
	{
		if( eAllocateBase != null )
		{
			// Sets the locked tint before any later SetAllocatePtText call switches mLocked on the
			// base.
			eAllocateBase.eLockedColor = new Color( 0.43137255f, 0.43137255f, 0.43137255f, 255f );
		}
	}

	public override void SetPlayerParams(Player _player)
	{
		// The base call runs first, before the helpers below read m_player.
		base.SetPlayerParams(_player);

		SetLvText();
		SetUniqueParam();
		SetTotalText();
		SetAllocatePtText( m_player.mAllocatablePt);
	}

	private void SetLvText()
	{
		if (eLvText != null)
		{
			string tmpStr = TextDataManager.Change("MSG_PLAYERLIST_T_LEVEL_NUM");
			// One level-number format wraps the current and max level separately, and a second
			// format joins the two results into one string.
			string curLv = string.Format(tmpStr, m_player.mCurrentLevel.ToString());
			string maxLv = string.Format(tmpStr, m_player.mMaxLevel.ToString());

			tmpStr = TextDataManager.Change("MSG_PLAYERSTATUS_T_LEVEL_NUM");
			eLvText.text = string.Format(tmpStr, curLv, maxLv);
		}
	}

	private void SetTotalText()
	{
		string total = string.Empty;
		if( eTotalText != null)
		{
			// If neither a FieldPlayer nor a GoalKeeper is found, total stays empty and the check
			// below leaves the existing text unchanged.
			FieldPlayer fieldPlayer = m_player.GetComponent<FieldPlayer>();
			if(fieldPlayer != null)
			{
				total = fieldPlayer.mPlayerPower.ToString();
			}
			else
			{
				GoalKeeper goalKeeper = m_player.GetComponent<GoalKeeper>();
				if (goalKeeper)
				{
					total = goalKeeper.mTotal.ToString();
				}
			}

			if(total.Length > 0)
			{
				eTotalText.text = string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_PARAM_NUM"), total);
			}
		}
	}

	/// <summary>
	/// 能力値合計テキストを設定(出場選手選択画面 能力値再計算時用)
	/// </summary>
	public void SetTotalPoint(int point)
	{
		// Writes the given value straight into the text without reading any player component, so a
		// recalculated total can replace the stored one.
		eTotalText.text = string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_PARAM_NUM"), point);
	}

	public void SetAllocatePtText( int _pt )
	{
		// Points are usable only when at least one remains, so zero or a negative count locks the
		// base and greys the texts.
		bool usable = _pt > 0 && true ;

		if( eAllocatePtText != null )
		{
			eAllocatePtText.text = string.Format( TextDataManager.Change("MSG_PLAYERLIST_T_POINT_NUM"), _pt.ToString() );
			eAllocatePtText.color = usable ? Consts.LightYellow : Color.white;
		}

		if( eAllocateBase != null )
		{
			eAllocateBase.mLocked = ! usable;
		}

		// The label and point text colours follow usable: grey while locked, white otherwise.
		if( ! usable )
		{
			if( eAllocateLabelText != null )
			{
				eAllocateLabelText.color = mLockGrayColor;
			}
			if( eAllocatePtText != null )
			{
				eAllocatePtText.color = mLockGrayColor;
			}
		}
		else
		{
			if( eAllocateLabelText != null )
			{
				eAllocateLabelText.color = Color.white;
			}
			if( eAllocatePtText != null )
			{
				eAllocatePtText.color = Color.white;
			}
		}
	}

	private void SetUniqueParam()
	{
		// Both values stay 0 when the player has no FieldPlayer and no GoalKeeper, so the texts
		// then show 0.
		int mental = 0;
		int captaincy = 0;
		FieldPlayer fieldPlayer = m_player.GetComponent<FieldPlayer>();
		if (fieldPlayer != null)
		{
			mental = fieldPlayer.mMental;
			captaincy = fieldPlayer.mCaptaincy;
		}
		else
		{
			GoalKeeper goalKeeper = m_player.GetComponent<GoalKeeper>();
			if (goalKeeper)
			{
				mental = goalKeeper.mMental;
				captaincy = goalKeeper.mCaptaincy;
			}
		}

		if (eMentalText != null)
		{
			eMentalText.text = string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_STUTAS_13"), mental.ToString());
		}

		if (eCaptaincyText != null)
		{
			eCaptaincyText.text = string.Format(TextDataManager.Change("MSG_PLAYERLIST_T_STUTAS_21"), captaincy.ToString());
		}
	}
}
