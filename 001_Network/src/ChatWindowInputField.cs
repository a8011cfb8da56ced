using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チャットの入力欄（ChatWindow が入力文字列を読み、送信後に消す）
/// </summary>
public class ChatWindowInputField : MonoBehaviour
{
	public InputField	e_InputField;
	public Text			e_Text;			// 入力中の文字列
}
