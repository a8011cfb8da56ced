using UnityEngine;

namespace Scout
{
	/// <summary>
	/// ガチャの詳細情報を表示するUI（表示の切り替えのみ）
	/// </summary>
	public class ScoutDetailBox : ScoutBase
	{
	}
}
