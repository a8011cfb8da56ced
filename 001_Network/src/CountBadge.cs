/*
 * Shows a count on a badge and hides the badge when the count is zero unless display is forced.
 * The shown number is clamped to a limit and can be wrapped in a localized format looked up by ID.
 * SetCount stores the count and force flag so that SetLimit can redraw with them.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountBadge : MonoBehaviour
{
	public GameObject	eImage;
	public Text			eText;
	public string		eFormatID;
	static int			DEFAULT_LIMIT=999;

	int					m_count;
	int					m_dispCount;
	bool				m_forceDisp;
	public int			eLimit;
	// Use this for initialization

	void Awake()
	{
		// A limit of 0 from the inspector counts as unset and becomes 999, so a count of 1200 then
		// shows 999.
		if( eLimit==0 ) {
			eLimit=DEFAULT_LIMIT;
		}
	}

	public void SetLimit(int _limit)
	{
		eLimit=_limit;

		// Re-applies the stored count and force flag so the new limit shows at once.
		SetCount( m_count, m_forceDisp );
	}

	public bool SetCount(int _count, bool _force=false)
	{
		m_count=_count;
		m_dispCount=_count;
		m_forceDisp=_force;

		// Returning false here lets the color overload skip recoloring a hidden badge.
		if( (_force == false) && (m_count==0) ) {
			gameObject.SetActive( false );
			return( false );
		}

		// Only the shown value is clamped, and m_count keeps the real count for later SetLimit
		// calls.
		if( m_count>eLimit ) {
			m_dispCount=eLimit;
		}
		if( eText!=null ) {
			gameObject.SetActive( true );

			eText.text = getText();
		}
		return( true );
	}

	public void SetCount(int _count, Color _color, bool _force=false)
	{
		if( SetCount( _count, _force )==false ) {
			return;
		}

		if( eText!=null ) {
			eText.color=_color;
		}
	}

	private string getText()
	{
		if( string.IsNullOrEmpty(eFormatID)==false ) {
			string fmt=TextDataManager.Change( eFormatID );
			return( StringUtility.Format( fmt, m_dispCount.ToString() ) );
		}

		return( m_dispCount.ToString() );
	}
}
