using System.Collections.Generic;
using UnityEngine;
using Lifting;

/// <summary>
/// リフティングのモーション進行。選手とボールのアニメーターで今のモーションを再生し、次のモーション、
/// クロスフェード、ボールが体に当たるタイミング (ヒット) とカーソルの表示期間を扱う。
/// A motion runs for mTime of its cross fade (scaled by the speed). The next motion starts at
/// mStart of that time (IsCrossFadeTrigger), the ball meets the body at mHit, and the cursor shows
/// from the start of a motion that has a hit until GOOD_TIMING after the hit. The trigger methods
/// report the frame on which Update passed each point.
/// </summary>
public class LiftingMotionManager
{
	// タイミングの幅 (ヒットの前後、秒)
	private const float GOOD_TIMING = 0.1f;
	private const float MARVELOUS_TIMING = 0.04f;

	private Animator m_player;
	private Animator m_ball;
	private int m_foot;

	private PlayerAnim m_currentAnim = PlayerAnim.Invalid;
	private PlayerAnim m_nextAnim = PlayerAnim.Invalid;
	private CrossFadeInfo m_fade;

	private float m_speed = 1f;
	private float m_time;			// 今のモーションの経過時間 (秒)
	private float m_motionTime;		// 今のモーションの長さ
	private float m_hitTime;		// ヒットの時間 (負ならヒットしない)
	private bool m_isPlay;

	private bool m_isCursolStartPending;	// 次の Update でカーソルを出す
	private bool m_isCrossFaded;			// 今のモーションで次へ移る点を過ぎたか
	private bool m_isCursolEnded;			// 今のモーションでカーソルが終わったか
	private bool m_isCrossFadeTrigger;
	private bool m_isCursolStartTrigger;
	private bool m_isCursolEndTrigger;

	/// <summary>
	/// 次のモーションが入力を受け付けるか
	/// </summary>
	public bool mCheckNext { get; set; }

	public PlayerAnim CurrentAnim { get { return m_currentAnim; } }
	public PlayerAnim NextAnim { get { return m_nextAnim; } }

	/// <summary>
	/// 初期化 (foot : 利き足 1なら左)
	/// </summary>
	public void Init(int foot, Animator player, Animator ball)
	{
		m_foot = foot;
		m_player = player;
		m_ball = ball;
	}

	/// <summary>
	/// 開始前の状態にする (利き足での蹴り上げから始める)
	/// </summary>
	public void StartSetting()
	{
		m_isPlay = false;
		m_currentAnim = PlayerAnim.Invalid;
		m_nextAnim = (m_foot == 1) ? PlayerAnim.KickUpLeft : PlayerAnim.KickUpRight;
		mCheckNext = false;
		clearTrigger();
	}

	/// <summary>
	/// 次のモーションを決める。今 (または次) のモーションでボールが行く部位から始まるモーションを抽選する
	/// (トリック中はトリックのモーション)。next_anim を指定すればそれにする。決まらなければ false。
	/// </summary>
	public bool RequestNextMotion(bool is_trick, PlayerAnim next_anim)
	{
		if (next_anim != PlayerAnim.Invalid)
		{
			m_nextAnim = next_anim;
			mCheckNext = true;
			return true;
		}

		PlayerAnim from = (m_currentAnim != PlayerAnim.Invalid) ? m_currentAnim : m_nextAnim;
		if (from == PlayerAnim.Invalid || !m_isPlay)
		{
			// 開始前は蹴り上げ (StartSetting) のまま
			mCheckNext = (m_nextAnim != PlayerAnim.Invalid);
			return mCheckNext;
		}

		Mark mark = LiftingDefineManager.MotionList[(int)from].mNextMark;
		List<PlayerAnim> candidates = new List<PlayerAnim>();
		for (int i = 0; i < LiftingDefineManager.MotionList.Length; ++i)
		{
			AnimData data = LiftingDefineManager.MotionList[i];
			bool trick = data.mStateName.StartsWith("Trick");
			if (data.mMark == mark && mark != Mark.Invalid && trick == is_trick)
			{
				candidates.Add((PlayerAnim)i);
			}
		}

		if (candidates.Count == 0)
		{
			m_nextAnim = PlayerAnim.Invalid;
			mCheckNext = false;
			return false;
		}

		m_nextAnim = candidates[UnityEngine.Random.Range(0, candidates.Count)];
		mCheckNext = true;
		return true;
	}

	/// <summary>
	/// 次のモーションを直接指定する
	/// </summary>
	public void SetNextMotion(bool is_trick, PlayerAnim anim)
	{
		m_nextAnim = anim;
	}

	/// <summary>
	/// 最初のモーションを開始する
	/// </summary>
	public void StartMotion(float speed)
	{
		m_isPlay = true;
		PlayMotion(speed);
	}

	/// <summary>
	/// 次のモーションに移る。ボールが体に当たるモーションなら true。
	/// The motion after it is drawn at once (of the same kind, trick or not), so that NextAnim
	/// names where the ball goes from this motion's hit (the target shows it).
	/// </summary>
	public bool PlayMotion(float speed)
	{
		if (m_nextAnim == PlayerAnim.Invalid)
		{
			return false;
		}

		PlayerAnim pre = m_currentAnim;
		m_currentAnim = m_nextAnim;
		m_nextAnim = PlayerAnim.Invalid;
		m_speed = speed;
		m_time = 0f;
		m_motionTime = 0f;
		m_isCrossFaded = false;
		m_isCursolEnded = false;
		// This frame's triggers stay: the end of the last motion's cursor may fall on the frame of
		// its cross fade, and the caller reads it after starting the next motion.

		AnimData data = LiftingDefineManager.MotionList[(int)m_currentAnim];
		m_fade = (pre != PlayerAnim.Invalid) ? GetFadeInfo(pre, m_currentAnim) : GetFadeInfo(m_currentAnim, m_currentAnim);
		SetNextHitInfo(speed, data.mNextMark != Mark.Invalid);

		playAnimator(m_player, data.mStateName, m_fade.mFadeTime);
		playAnimator(m_ball, data.mStateName, m_fade.mFadeTime);

		RequestNextMotion(data.mStateName.StartsWith("Trick"), PlayerAnim.Invalid);

		// カーソルはヒットのあるモーションの始めから出す
		m_isCursolStartPending = (m_hitTime >= 0f);
		return m_hitTime >= 0f;
	}

	/// <summary>
	/// ボールを落とすモーションを再生する
	/// </summary>
	public void PlayFailedMotion(bool has_next)
	{
		m_currentAnim = PlayerAnim.Failed;
		m_nextAnim = PlayerAnim.Invalid;
		m_isPlay = false;
		mCheckNext = false;
		m_isCursolStartPending = false;
		clearTrigger();
		playAnimator(m_player, PlayerAnim.Failed.ToString(), 0f);
		playAnimator(m_ball, PlayerAnim.Failed.ToString(), 0f);
	}

	public void SetSpeed(float speed)
	{
		m_speed = speed;
		if (m_player != null) m_player.speed = speed;
		if (m_ball != null) m_ball.speed = speed;
	}

	/// <summary>
	/// 今のモーションの長さとヒットの時間を速さから決める
	/// </summary>
	public void SetNextHitInfo(float speed, bool has_hit)
	{
		CrossFadeInfo fade = (m_fade != null) ? m_fade : LiftingDefineManager.FadeList[0];
		float scale = (speed > 0f) ? speed : 1f;
		float motionTime = fade.mTime / scale;
		// A motion whose speed changes keeps how far it has run (as an animator's normalized time does).
		if (m_motionTime > 0f)
		{
			m_time = m_time * motionTime / m_motionTime;
		}
		m_motionTime = motionTime;
		m_hitTime = has_hit ? fade.mHit * m_motionTime : -1f;
	}

	/// <summary>
	/// カーソルを表示する時間 (モーションの始めからヒットまで)
	/// </summary>
	public float GetCursolShowTime()
	{
		return Mathf.Max(m_hitTime - m_time, 0f);
	}

	public CrossFadeInfo GetFadeInfo(PlayerAnim pre, PlayerAnim next)
	{
		return LiftingDefineManager.GetFadeInfo(pre, next);
	}

	public bool IsCrossFadeTrigger()		{ return m_isCrossFadeTrigger; }
	public bool IsCursolStartTrigger()		{ return m_isCursolStartTrigger; }
	public bool IsCursolEndTrigger()		{ return m_isCursolEndTrigger; }

	public bool IsGoodTiming()
	{
		return m_hitTime >= 0f && Mathf.Abs(m_time - m_hitTime) <= GOOD_TIMING;
	}

	public bool IsMoverousTiming()
	{
		return m_hitTime >= 0f && Mathf.Abs(m_time - m_hitTime) <= MARVELOUS_TIMING;
	}

	/// <summary>
	/// 時間を進め、このフレームで通過した点のトリガーを立てる
	/// </summary>
	public void Update()
	{
		clearTrigger();
		if (!m_isPlay || m_currentAnim == PlayerAnim.Invalid)
		{
			return;
		}
		if (m_isCursolStartPending)
		{
			m_isCursolStartTrigger = true;
			m_isCursolStartPending = false;
		}

		m_time += Time.deltaTime;

		// Each point is passed once a motion, even when a change of speed has moved it.
		float crossFade = (m_fade != null ? m_fade.mStart : 1f) * m_motionTime;
		if (!m_isCrossFaded && m_time >= crossFade)
		{
			m_isCrossFadeTrigger = true;
			m_isCrossFaded = true;
		}
		if (m_hitTime >= 0f && !m_isCursolEnded && m_time >= m_hitTime + GOOD_TIMING)
		{
			m_isCursolEndTrigger = true;
			m_isCursolEnded = true;
		}
	}

	private void clearTrigger()
	{
		m_isCrossFadeTrigger = false;
		m_isCursolStartTrigger = false;
		m_isCursolEndTrigger = false;
	}

	private void playAnimator(Animator animator, string state, float fade)
	{
		if (animator == null)
		{
			return;
		}
		animator.speed = m_speed;
		animator.Play(state);
	}
}
