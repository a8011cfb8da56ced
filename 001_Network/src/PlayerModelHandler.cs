using UnityEngine;

/// <summary>
/// カットシーンの選手モデルのアニメーションを扱う。インターセプトの演出 (FinishPattern.Intercepted) が使う。
/// </summary>
public class PlayerModelHandler : MonoBehaviour
{
	/// <summary>
	/// ポリゴン演出の種類
	/// </summary>
	public enum AnimationParams
	{
		PolygonalDefensing,		// 守備側のポリゴン演出
		PolygonalFumbled,		// ボールをこぼしたポリゴン演出
	}

	public PlayerState mPlayerState = new PlayerState();

	private Animator m_animator;

	/// <summary>
	/// 再生中のアニメーションの状態 (レイヤー0)
	/// </summary>
	public AnimatorStateInfo animatorState
	{
		get { return GetAnimator().GetCurrentAnimatorStateInfo(0); }
	}

	/// <summary>
	/// 倒れる
	/// </summary>
	public void goDown()
	{
		GetAnimator().SetTrigger("goDown");
	}

	/// <summary>
	/// ボールを奪う構えをとる
	/// </summary>
	public void prepareGrab()
	{
		GetAnimator().SetTrigger("prepareGrab");
	}

	/// <summary>
	/// ポリゴン演出を再生する
	/// </summary>
	public void PlayPolygonal(AnimationParams param)
	{
		GetAnimator().SetTrigger(param.ToString());
	}

	private Animator GetAnimator()
	{
		if (m_animator == null)
		{
			m_animator = GetComponentInChildren<Animator>();
		}
		return m_animator;
	}
}
