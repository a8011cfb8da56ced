/*
 * Plays an animation on the target once the base trigger finishes waiting. It cross-fades through
 * an AvatarController when the target has one, and through a plain Animation component otherwise.
 * On reversed cut scenes with useReverseAnimation set, revAnimationID is used instead of
 * animationID. When revAnimWait is positive, FixedUpdate adds up physics time until the delay has
 * passed, then plays the animation.
 */
using UnityEngine;
using System.Collections;
using PlayerAvatar;

public class AnimationTrigger : PlayerTriggerBase
{
	public AnimationId animationID;
	public bool useReverseAnimation;

	public AnimationId	revAnimationID;	// 反転時の再生アニメーション
	public float revAnimWait;	// 反転時のアニメーション開始を遅らせる
	public float crossFadeTime;	// クロスフェード時間
	
	float m_nowRevAnimWait;
	bool m_isRevWaitStart = false;	// 反転時のアニメーション開始待ちフラグ

	public override IEnumerator OnTriggerEnter(Collider target)
	{
		// かなりだめな実装・・・
		if (m_isEnter)yield break;
		m_isEnter = true;
		
		// The base entry logic runs as its own coroutine and is awaited, so this coroutine ends
		// only after the base one has finished.
		Coroutine waitCoroutine = StartCoroutine(base.OnTriggerEnter(target));
		if (waitCoroutine != null)
		{
			yield return waitCoroutine;
		}

		yield return true;
	}

	void FixedUpdate()
	{
		base.FixedUpdate();

		// 反転時の差込開始ラグ
		if (m_isRevWaitStart)
		{
			m_nowRevAnimWait += Time.fixedDeltaTime;
			// Example: with revAnimWait at 0.5 and a 0.02 fixed step, the animation plays after
			// roughly 25 physics steps.
			if (m_nowRevAnimWait >= revAnimWait)
			{
				PlayAnimation(m_targetObj);
				m_isRevWaitStart = false;
			}
		}
	}

	void PlayAnimation(GameObject target)
	{
		base.afterWaiting();

		if (target == null)return;

		AvatarController animController = target.GetComponentInChildren<AvatarController>();
		if (animController == null)
		{
			target.GetComponentInChildren<Animation>().CrossFade(animationID.GetLabel(), crossFadeTime);
		}
		else
		{
			animController.CrossFadeAnimation(animationID, crossFadeTime);
		}

		// 戻り値指定での描画スキャンを含めた処理停止を行った場合、処理を抜ける
		if( mIsReturnBreak )	return;

		// テキストの差し込みが設定されている場合、表示コルチンを実行する
		if (m_targetObj != null)StartCoroutine(ShowCommentary());
		if (m_targetObj != null)StartCoroutine(ShowParameter(m_targetObj));
	}

	protected override void afterWaiting()
	{
		if (cutScene.reverseFlag && useReverseAnimation)
		{
			// This overwrites animationID itself, so any later play from this component also uses
			// the reverse animation.
			animationID = revAnimationID;

			if (revAnimWait > 0f)
			{
				// 反転時は開始を遅らせる
				m_isRevWaitStart = true;
				return;
			}
		}

		PlayAnimation(m_targetObj);
	}
}
