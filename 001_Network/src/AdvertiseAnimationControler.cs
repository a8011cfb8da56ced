/*
 * Holds two flags cleared in Awake; ChangeNextSceneTiming and SceneAnimationEndTiming raise them,
 * the matching Is methods report them, and nothing in this class clears them again.
 */
using UnityEngine;

/// <summary>
/// 
/// アニメーションシーンを再生するクラス
/// 
/// </summary>
public class AdvertiseAnimationControler : SceneBase
{
	private bool			m_isChangeSceneTiming;
	private bool			m_isEndAnimation;

	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void Awake()
	{
		m_isChangeSceneTiming			= false;
		m_isEndAnimation				= false;
	}

	public bool IsChangeSceneTiming()
	{
		return m_isChangeSceneTiming;
	}

	public bool IsEndAnimation()
	{
		return m_isEndAnimation;
	}

	public void SceneAnimationStartTiming()
	{
	}

	public void ChangeNextSceneTiming()
	{
		m_isChangeSceneTiming	= true;
	}

	public void SceneAnimationEndTiming()
	{
		m_isEndAnimation = true;
	}
}
