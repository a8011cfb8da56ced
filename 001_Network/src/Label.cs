using UnityEngine;

/// <summary>
/// 文言IDの指定（画面側が Text に文言を入れる）
/// </summary>
public class Label : MonoBehaviour
{
	public string textId;
}
