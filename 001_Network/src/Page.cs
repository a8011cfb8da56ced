/*
 * Holds the page arrow buttons and the current and maximum page texts, and destroys this component
 * when the application quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class Page : MonoBehaviour
{

	public Button eButtonArrowL;
	public Text eTextCurrentPage;
	public Text eTextMaxPage;
	public Text eTextSeparator;
	public Button eButtonArrowR;

    public void OnApplicationQuit()
    {
        Object.Destroy(this);
    }
}
