using UnityEngine;

namespace MiniGame
{
	/// <summary>
	/// 鬼ドリのラインの表示 (MiniGameManager が表示を切り替える)
	/// </summary>
	public class HardChaserLineRender : MonoBehaviour
	{
	}
}
