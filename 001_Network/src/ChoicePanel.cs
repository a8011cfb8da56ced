/*
 * A clickable list row that shows a name and, on click, plays the decide sound and passes its
 * index to its ChoiceWindow.
 */
using UnityEngine;
using UnityEngine.UI;


public class ChoicePanel : MonoBehaviour 
{
	public Text e_TextName = null;

	private ChoiceWindow m_window = null;
	private int m_index = 0;
	
	public void OnClick()
	{
		if( m_window != null )
		{
			Sound.PlayDecideSE();
			m_window.Select( m_index );
		}
	}
	
	public void SetWindow( ChoiceWindow window, int index )
	{
		m_window = window;
		m_index = index;
	}
	
	public void SetName( string name )
	{
		e_TextName.text = name;
	}
}
