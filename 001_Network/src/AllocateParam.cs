/*
 * Runs one allocatable parameter row with a label, base value, bonus value, and long-press minus
 * and plus buttons. Init stores the row's type, keeper flag, starting bonus and callback, then
 * applies the first bonus. A press on either button reports the type, the keeper flag and the
 * direction to the callback. SetBonus redraws the bonus and sets the button locks: minus is locked
 * while the bonus equals the starting bonus, and plus is locked at the limit or when no points are
 * left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AllocateParam : MonoBehaviour
{
	public delegate void CallBackClick( AllocateWindow.PLAYER_PARAM _type , bool _keeper , bool _up );
	private CallBackClick m_callback;

	public LongPress eMinusBtn;
	public LongPress ePlusBtn;

	private LockButton m_minusLock;
	private LockButton m_plusLock;

	public Text eLabelText;
	public Text eBaseText;
	public Text eBonusText;

	private bool m_isKeeper;

	private int m_baseParam;
	private int m_bonusParam;
	private int m_firstBonusParam;

	private AllocateWindow.PLAYER_PARAM m_type;

	public void Init(AllocateWindow.PLAYER_PARAM _type,bool _keeper,string _label, int _base, int _bonus, int allocatePoint, bool _limit, CallBackClick _cb)
	{
		m_type = _type;
		m_isKeeper = _keeper ;
		m_baseParam = _base;
		// The starting bonus must be stored before SetBonus, so that the minus button starts
		// locked.
		m_firstBonusParam = _bonus;
		m_callback = _cb;

		if (eLabelText)
		{
			eLabelText.text = _label;
		}

		if ( eBaseText )
		{
			string tempStr = TextDataManager.Change("MSG_PLAYERLIST_T_STUTAS_01");
			eBaseText.text = string.Format( tempStr , m_baseParam.ToString() );
		}

		//ボタンイベント登録
		if( eMinusBtn )
		{
			eMinusBtn.onLongPress.AddListener(OnClickMinusButton);
			eMinusBtn.eCallEventFirstPress = true;//長押ししなくても、press開始時にイベント発火
			m_minusLock = eMinusBtn.gameObject.GetComponent<LockButton>();
		}
		if ( ePlusBtn )
		{
			ePlusBtn.onLongPress.AddListener(OnClickPlusButton);
			ePlusBtn.eCallEventFirstPress = true;//長押ししなくても、press開始時にイベント発火
			m_plusLock = ePlusBtn.gameObject.GetComponent<LockButton>();
		}

		SetBonus( _bonus , _limit );

		// This runs after SetBonus, so having no points to allocate overrides a plus button that
		// _limit left unlocked.
		if (allocatePoint <= 0)
		{
			m_plusLock.mLocked = true;
		}
	}

	public void SetBonus( int _bonus , bool _limit )
	{
		SetBonusText( _bonus );

		if (m_plusLock != null)
		{
			if (_limit)
			{
				m_plusLock.mLocked = true;
			}
			else
			{
				m_plusLock.mLocked = false;
			}
		}
		
		if (m_minusLock != null)
		{
			// For example, with a starting bonus of 3, minus is locked at 3 and unlocked at 4, so
			// the bonus cannot go below its starting value.
			if (_bonus == m_firstBonusParam )
			{
				m_minusLock.mLocked = true;
			}
			else
			{
				m_minusLock.mLocked = false;
			}
		}
	}

	/// <summary>
	/// Locks only the plus button and leaves the minus lock as it is.
	/// </summary>
	public void LimitLock()
	{
		if( m_plusLock != null )
		{
			m_plusLock.mLocked = true ;
		}
	}

	private void SetBonusText( int _bonus )
	{
		m_bonusParam = _bonus;

		if ( eBonusText )
		{
			string tempStr = TextDataManager.Change("MSG_PLAYERLIST_T_STUTAS_01_02");
			eBonusText.text = string.Format( tempStr , m_bonusParam.ToString() );
		}
	}

	public void Reset()
	{
	}

	public void OnClickMinusButton( )
	{
		if( m_callback != null )
		{
			// false means a decrease and true means an increase.
			m_callback( m_type , m_isKeeper , false );
		}
	}

	public void OnClickPlusButton()
	{
		if( m_callback != null )
		{
			m_callback( m_type , m_isKeeper , true );
			
		}
	}
}
