/*
 * Fills the header widgets of a formation player panel from a Player. HeaderParam writes the
 * position, total strength, bonus and allocatable-point labels. HeaderStamina shows a breathing
 * effect, picking one of three clips by the player's energy ratio. HeaderType shows the friend
 * icon for helper players and hides the barcode icon. The owning panel calls each SetParam after
 * the data changes, and HeaderParam looks up its Text components once in Awake, so it must have
 * been activated before it can draw.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FormationPanel
{
public class HeaderParam : MonoBehaviour
{
	public GameObject ePosition;
	public GameObject eTotal;
	public GameObject eBonus;
	public GameObject eAdditional;

	/// <summary>
	/// Set in Awake and null when the matching object is unassigned. Each setter below then returns
	/// without touching its label.
	/// </summary>
	private Text m_posLabel;
	private Text m_totalLabel;
	private Text m_bonusLabel;
	private Text m_additionalLabel;


	//------------------------------------------------------------
	//初期化
	//------------------------------------------------------------
	void Awake()
	{
		m_posLabel = GetTextObj(ePosition);
		m_totalLabel = GetTextObj(eTotal);
		m_bonusLabel = GetTextObj(eBonus);
		m_additionalLabel = GetTextObj(eAdditional);
	}
	Text GetTextObj(GameObject _obj)
	{
		if (_obj != null) return _obj.GetComponent<Text>();
		return null;
	}
	public void SetParam(Player _player)
	{
		if (_player != null)
		{
			SetPostion(_player);
			SetTotal(_player);
			SetBonus(_player);
			SetAllocatable(_player);
		}
	}
	//------------------------------------------------------------
	//ポジション
	//------------------------------------------------------------
	void SetPostion(Player _player)
	{
		if (m_posLabel == null) return;
		int pos = _player.mPositionCategory;
		
		// Only categories 1 to 5 are drawn. Any other value leaves the label's previous text and
		// color in place.
		if (pos <= 0 || pos > 5) {
			return;
		}

		m_posLabel.text = Player.GetPositionName(pos);
		m_posLabel.color = Player.mPositionColor[pos];
	}
	//------------------------------------------------------------
	//総合力
	//------------------------------------------------------------
	void SetTotal(Player _player)
	{
		if (m_totalLabel == null ) return;
		int total = 0;
		// The tag picks the subclass that is read. "Goal Keeper" shows the GoalKeeper's mTotal,
		// and every other tag is read as a FieldPlayer's mPlayerPower.
		if (_player.gameObject.tag == "Goal Keeper") {
			GoalKeeper gk = (_player as GoalKeeper);
			total = gk.mTotal;
		} else {
			FieldPlayer fl = (_player as FieldPlayer);
			total = fl.mPlayerPower;
		}
		m_totalLabel.text = total.ToString();
	}
	//----------
	//SetBonus
	//----------
	void SetBonus(Player _player)
	{
		if (m_bonusLabel == null) return;
		int bonus = 0;
		// Only field players carry a bonus. For anything else bonus stays 0, which leaves the
		// label empty.
		if (_player.gameObject.tag == "Field Player") {
			FieldPlayer field = (_player as FieldPlayer);
			bonus = field.mBonusTotal;
		}

		// 表示テキスト
		string text = string.Empty;
		Team team = _player.mHisTeam;
		// Text appears only when the team is not MYTEAM and the bonus is positive. For example, an
		// opponent's field player with bonus 3 gets the resource string formatted with "3".
		// Otherwise the label is cleared to empty.
		if (team != null && team.mTeamType != AppDefines.Match.MatchUserType.MYTEAM && bonus > 0)
		{
			string resStr = TextDataManager.Change("MSG_FORMATION_T_HUMBNAIL_PARAM_02");
			text = StringUtility.Format(resStr, new object[]{ bonus.ToString() });
		}

		m_bonusLabel.text = text;
		m_bonusLabel.color = COLOR.LIGHTBLUE;
	}
	//------------------------------------------------------------
	//獲得可能ポイント
	//------------------------------------------------------------
	void SetAllocatable(Player _player)
	{
		if (m_additionalLabel == null) return;
		int allocatable = _player.mAllocatablePt;

		// 表示テキスト
		string text = string.Empty;
		// Zero or negative points clear the label rather than show "0".
		if (allocatable > 0)
		{
			string resStr = TextDataManager.Change("MSG_FORMATION_T_HUMBNAIL_POINT");
			text = StringUtility.Format(resStr, new object[]{ allocatable.ToString() });
		}

		m_additionalLabel.text = text;
		m_additionalLabel.color = Consts.LightYellow;
	}
}


public class HeaderStamina : MonoBehaviour
{
	public GameObject eEffect;
	/// <summary>
	/// All three lines are compared with the ratio mEnergy / mMaxEnergy, not with raw energy.
	/// </summary>
	const float FIRST_LINE = 0.8f;		// 80%以上でアクションあり
	const float SECOND_LINE = 0.5f;		// 50%以上一段目のアニメ
	const float THIRD_LINE = 0.3f;		// 30%以上二段目のアニメ

	Animator m_animator;
	/// <summary>
	/// Kept between calls. When mMaxEnergy is 0 it is not recomputed, so the previous ratio is
	/// still used.
	/// </summary>
	float m_percent;

	/// <summary>
	/// Replays the clip for the last stored ratio each time the header is enabled again.
	/// </summary>
	void OnEnable()
	{
		StartEffect();
	}

	void Awake()
	{
		m_animator = eEffect.GetComponent<Animator>();
	}
	public void SetParam(Player _player, bool _is_field)
	{
		// A null player hides the effect. is_effect then stays false, so it remains hidden below.
		if (_player == null && eEffect != null) eEffect.SetActive(false);

		// スタミナチェック
		bool is_effect = false;
		if (_is_field && _player != null)
		{
			if (_player.mMaxEnergy > 0f)
			{
				m_percent = _player.mEnergy / _player.mMaxEnergy;
			}
			// The effect only shows below 80%. For example, 90/100 = 0.9 hides it and 70/100 = 0.7
			// shows it.
			if (m_percent < FIRST_LINE)
			{
				is_effect = true;
			}
		}
		if (eEffect != null) eEffect.SetActive(is_effect);

		// 呼吸アニメ
		if (is_effect)
		{
			StartEffect();
		}
	}

	void StartEffect()
	{
		if (m_animator == null || !eEffect.activeSelf) return;
		// The comparisons are strict. A ratio of 0.6 plays Stamina00, 0.4 plays Stamina01, and
		// exactly 0.5 or 0.3 falls to the next clip down.
		if (m_percent > SECOND_LINE)
		{
			m_animator.Play("Stamina00");
		}
		else if (m_percent > THIRD_LINE)
		{
			m_animator.Play("Stamina01");
		}
		else
		{
			m_animator.Play("Stamina02");
		}
	}
}


public class HeaderType : MonoBehaviour
{
	public GameObject eFriendIcon;
	public GameObject eBarcodeIcon;

	public void SetParam(Player _player)
	{
		if (_player != null)
		{
			// フレンドアイコン
			if (eFriendIcon != null)
			{
				// The friend icon mirrors IsHelper. A null player leaves both icons as they were.
				if (_player.IsHelper)
				{
					eFriendIcon.SetActive(true);
				}
				else
				{
					eFriendIcon.SetActive(false);
				}
			}

			if (eBarcodeIcon != null)
			{
				eBarcodeIcon.SetActive(false);
			}
		}
	}
}
}
