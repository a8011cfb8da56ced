using UnityEngine;

/// <summary>
/// 勝利のリザルトシーン。チュートリアルの通信エラー時は CutScene が GUI カメラを消す。
/// </summary>
public class Result_Win : MonoBehaviour
{
	public GameObject GUICamera;
}
