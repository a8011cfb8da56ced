/*
 * A toggle row in a ChoiceOkWindow list: it shows a name and, only when its toggle turns on,
 * reports its stored index to the window, then refreshes its LabelToggle.
 */
using UnityEngine;
using UnityEngine.UI;



public class ChoiceOkPanel : MonoBehaviour 
{
	public Text e_TextName = null;
	public Toggle e_Toggle = null;
	public LabelToggle e_LabelToggle = null;
	
	private ChoiceOkWindow m_window = null;
	private int m_index = 0;

	public void OnToggleValueChanged()
	{
		if( e_Toggle.isOn && m_window != null )
		{
			m_window.Select( m_index, true );
		}

		e_LabelToggle.UpdateView();
	}

	public void SetWindow( ChoiceOkWindow window, int index )
	{
		m_window = window;
		m_index = index;
	}
	
	public void SetName( string name )
	{
		e_TextName.text = name;
	}
}
