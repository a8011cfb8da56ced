/*
 * Forwards footer pointer enter, exit, down and up events, with the footer index where given, to
 * the shared MenuCommon instance.
 */
using UnityEngine;

public class MenuFooter : MonoBehaviour
{

	public MenuFooter()
	{
	}

	public void OnPointerEnterFooterMenu(int index){
		MenuCommon.Instance.OnPointerEnterFooterMenu(index);
	}
	public void OnPointerExitFooterMenu(){
		MenuCommon.Instance.OnPointerExitFooterMenu();
	}
	public void OnPointerDownFooterMenu(int index){
		MenuCommon.Instance.OnPointerDownFooterMenu (index);
	}
	public void OnPointerUpFooterMenu(){
		MenuCommon.Instance.OnPointerUpFooterMenu ();
	}
}
