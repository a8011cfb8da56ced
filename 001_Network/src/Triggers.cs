using UnityEngine;

/// <summary>
/// カットシーン内のトリガーの基底クラス。トリガーが操作するカットシーンを持つ。
/// </summary>
public abstract class Triggers : MonoBehaviour
{
	protected CutScene cutScene;	///< トリガーが操作するカットシーン (派生クラスの Start で取得する)

	protected Triggers()
	{}
}
