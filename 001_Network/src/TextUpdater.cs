/*
 * Applies colours that iTween sends to its ColorHandler callback to the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextUpdater : MonoBehaviour
{
    private Text m_text;

    void Awake()
    {
        m_text = this.gameObject.GetComponent<Text>();
    }

    public void ColorHandler(Color _col)
    {
        m_text.color = _col;
    }
}
