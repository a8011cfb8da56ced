/*
 * Holds the free-kick minigame's pieces as nested MonoBehaviours. Each piece keeps its own state,
 * takes commands from outside and advances itself per frame in Update or LateUpdate. Kicker counts
 * time from Kick and reports the kick moment once. Keeper slides sideways toward a goal, Target
 * sways with a sine, and FollowCamera trails its target at a fixed offset. Reset, where a piece
 * has it, returns that piece to idle.
 */
using UnityEngine;

/// <summary>
/// フリーキック (日替わりシュート) のミニゲームの部品。キッカー、キーパー、ボール、的、着弾マーク、
/// フリックの軌跡、ボールを追うカメラ。FreeKickScene がそれぞれを動かし、判定は FreeKickScene が行う。
/// </summary>
public static class FreeKick
{
	/// <summary>
	/// キッカー。Kick で助走を始め、e_KickTime 後にボールを蹴る (IsKick がその時 true)。
	/// </summary>
	public class Kicker : MonoBehaviour
	{
		public enum PreferredFoot
		{
			RIGHT = 0,
			LEFT,
		}

		public float e_KickTime = 0.5f;		///< 助走を始めてから蹴るまで (秒)
		public Animator eAnimator;			///< キッカーのアニメーター

		private PreferredFoot m_foot = PreferredFoot.RIGHT;
		private int m_footballerId = -1;
		private UniformItemSet m_uniform;
		private bool m_isRun;
		private bool m_isKicked;
		private float m_time;

		/// <summary>
		/// 利き足と見た目 (footballer_id が負なら既定の選手)
		/// </summary>
		public void Init(PreferredFoot foot, int footballer_id, UniformItemSet uniform)
		{
			m_footballerId = footballer_id;
			m_uniform = uniform;
			SetPreferredFoot(foot);
			Reset();
		}

		public void SetPreferredFoot(PreferredFoot foot)
		{
			m_foot = foot;
			Vector3 scale = transform.localScale;
			// Mirroring the z scale flips the model for a left-footed kicker. Abs makes the sign
			// follow the foot alone, so calling twice with LEFT stays negative rather than
			// toggling back.
			scale.z = (m_foot == PreferredFoot.LEFT) ? -Mathf.Abs(scale.z) : Mathf.Abs(scale.z);
			transform.localScale = scale;
		}

		public void Kick()
		{
			m_isRun = true;
			m_isKicked = false;
			m_time = 0f;
			if (eAnimator != null) eAnimator.Play("Kick");
		}

		/// <summary>
		/// ボールを蹴った瞬間か (1回だけ true)
		/// </summary>
		public bool IsKick()
		{
			// m_isKicked latches, so only the first call after e_KickTime returns true. With 0.5 s
			// and 60 fps that is around the 30th frame; after that it stays false until Kick or
			// Reset.
			if (m_isRun && !m_isKicked && m_time >= e_KickTime)
			{
				m_isKicked = true;
				return true;
			}
			return false;
		}

		public void Reset()
		{
			m_isRun = false;
			m_isKicked = false;
			m_time = 0f;
			if (eAnimator != null) eAnimator.Play("Idle");
		}

		void Update()
		{
			if (m_isRun)
			{
				m_time += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// キーパー。レベルごとに体格 (S/M/L) の違う選手が立ち、ボールの向きへ動いて跳ぶ。
	/// </summary>
	public class Keeper : MonoBehaviour
	{
		public float e_MoveSpeed = 2.0f;	///< 横に動く速さ
		public Animator eAnimator;			///< キーパーのアニメーター

		private int[] m_footballerIds;
		private UniformItemSet[] m_uniforms;
		private int m_level;
		private Vector3 m_basePosition;
		private Vector3 m_destination;
		private bool m_isMove;

		public void Init(int[] footballer_ids, UniformItemSet[] uniforms = null)
		{
			m_footballerIds = footballer_ids;
			m_uniforms = uniforms;
			// Taken at Init, so Move and Reset work relative to where the keeper stood then.
			m_basePosition = transform.localPosition;
			Reset();
		}

		/// <summary>
		/// レベルの選手 (S/M/L の順、足りなければ最後)
		/// </summary>
		public void SetInternalState(int level)
		{
			m_level = level;
		}

		/// <summary>
		/// ボールの向かう先へ横に動く
		/// </summary>
		public void Move(Vector3 destination)
		{
			// Only the destination's z is used, added to the base, so the keeper moves sideways
			// while keeping its base x and y. With base z 0 and destination z 1.5, the goal z is
			// 1.5.
			m_destination = new Vector3(m_basePosition.x, m_basePosition.y, m_basePosition.z + destination.z);
			m_isMove = true;
		}

		public void Jump()
		{
			m_isMove = false;
			if (eAnimator != null) eAnimator.Play("Jump");
		}

		public void Reset()
		{
			m_isMove = false;
			transform.localPosition = m_basePosition;
			if (eAnimator != null) eAnimator.Play("Idle");
		}

		void Update()
		{
			if (m_isMove)
			{
				Vector3 diff = m_destination - transform.localPosition;
				float step = e_MoveSpeed * Time.deltaTime;
				// Moves at most one step per frame and snaps onto the goal once within a step, so
				// it never overshoots. With speed 2 and 0.02 s frames, each step is 0.04.
				transform.localPosition = (diff.magnitude <= step) ? m_destination : transform.localPosition + diff * (step / diff.magnitude);
			}
		}
	}

	/// <summary>
	/// ボール。通った位置を覚える。
	/// </summary>
	public class Ball : MonoBehaviour
	{
		private Vector3 m_lastPosition;

		/// <summary>
		/// 今のボールの位置
		/// </summary>
		public Vector3 GetPositions()
		{
			return transform.position;
		}

		public void Reset()
		{
			// Stops a Rigidbody ball by zeroing both velocities; without a Rigidbody only the
			// position is recorded.
			Rigidbody body = GetComponent<Rigidbody>();
			if (body != null)
			{
				body.velocity = Vector3.zero;
				body.angularVelocity = Vector3.zero;
			}
			m_lastPosition = transform.position;
		}
	}

	/// <summary>
	/// ゴールの的。大きさ、高さ、動く速さをレベルごとに抽選される。
	/// </summary>
	public class Target : MonoBehaviour
	{
		public enum Size
		{
			LARGE,
			MIDDLE,
			SMALL,
		}

		public enum Speed
		{
			NONE,
			LOW,
			MIDDLE,
		}

		public enum Area
		{
			LOW,
			MIDDLE,
			HIGH,
		}

		public float[] e_SizeScale = { 1.5f, 1.0f, 0.6f };	///< Size ごとの大きさ
		public float[] e_SpeedRate = { 0f, 1f, 2f };		///< Speed ごとの速さの倍率
		public float[] e_AreaHeight = { 0.5f, 1.2f, 2.0f };	///< Area ごとの高さ
		public float e_MoveWidth = 3.0f;					///< 横に動く幅

		private Vector3 m_basePosition;
		private float m_baseSpeed = 1f;
		private Size m_size = Size.LARGE;
		private Speed m_speed = Speed.NONE;
		private Area m_area = Area.LOW;
		private bool m_isMove;
		private float m_time;
		private int m_level;

		public void SetBasePosition(Vector3 position)
		{
			m_basePosition = position;
		}

		public void SetBaseSpeed(float speed)
		{
			m_baseSpeed = speed;
		}

		public void SetInternalState(int level)
		{
			m_level = level;
		}

		public void SetSize(Size size)
		{
			m_size = size;
			// The enum value indexes e_SizeScale, so the array needs an entry for each Size. By
			// default LARGE is 1.5, MIDDLE 1.0 and SMALL 0.6, applied uniformly.
			float scale = e_SizeScale[(int)size];
			transform.localScale = new Vector3(scale, scale, scale);
		}

		public void SetSpeed(Speed speed)
		{
			m_speed = speed;
		}

		public void SetArea(Area area)
		{
			m_area = area;
			Vector3 position = transform.localPosition;
			// Sets y to base y plus the area's height, so base y 0 with HIGH gives 2.0; x and z
			// keep their current values.
			position.y = m_basePosition.y + e_AreaHeight[(int)area];
			transform.localPosition = position;
		}

		public void Move()
		{
			m_isMove = true;
		}

		public void Stop()
		{
			m_isMove = false;
		}

		public void Reset()
		{
			m_isMove = false;
			m_time = 0f;
			// Restores the base position first so that reapplying the stored size and area lays
			// the height on top of it.
			transform.localPosition = m_basePosition;
			SetSize(m_size);
			SetArea(m_area);
		}

		void Update()
		{
			if (!m_isMove)
			{
				return;
			}
			// The phase grows with time scaled by base speed and the Speed rate. With NONE's rate
			// of 0, the target stays still even after Move.
			m_time += Time.deltaTime * m_baseSpeed * e_SpeedRate[(int)m_speed];
			Vector3 position = transform.localPosition;
			// z equals base z plus sin(phase) times e_MoveWidth, so by default it swings between
			// base −3 and +3, reaching +3 at phase π/2.
			position.z = m_basePosition.z + (float)System.Math.Sin(m_time) * e_MoveWidth;
			transform.localPosition = position;
		}
	}

	/// <summary>
	/// 着弾マーク
	/// </summary>
	public class HitMark : MonoBehaviour
	{
		public GameObject eSuccess;		///< 的に当たった印
		public GameObject eFailure;		///< 外れた印

		private bool m_isFailure;

		public void SetPosition(Vector3 position)
		{
			transform.position = position;
		}

		public void Failure()
		{
			m_isFailure = true;
		}

		/// <summary>
		/// 印を出す
		/// </summary>
		public void Enable()
		{
			// Shows exactly one of the two marks, chosen by the Failure flag.
			if (eSuccess != null) eSuccess.SetActive(!m_isFailure);
			if (eFailure != null) eFailure.SetActive(m_isFailure);
		}

		public void Reset()
		{
			m_isFailure = false;
			if (eSuccess != null) eSuccess.SetActive(false);
			if (eFailure != null) eFailure.SetActive(false);
		}
	}

	/// <summary>
	/// フリックの軌跡。フリックにかけられる時間の進み具合を表示する。
	/// </summary>
	public class FlickLocus : MonoBehaviour
	{
		public Flick eFlick;			///< フリックの入力
		public UnityEngine.UI.Image eProgress;	///< 進み具合

		public void SetProgress(float progress)
		{
			if (eProgress != null)
			{
				// Clamp01 keeps the fill between 0 and 1, so an input of 1.3 shows a full bar.
				eProgress.fillAmount = Mathf.Clamp01(progress);
			}
		}

		public void Reset()
		{
			SetProgress(0f);
		}
	}

	/// <summary>
	/// 蹴ったボールを追うカメラ
	/// </summary>
	public class FollowCamera : MonoBehaviour
	{
		public Transform eTarget;				///< 追うもの (ボール)
		public float e_SmoothTime = 0.3f;		///< 追従の遅れ

		private bool m_isEnable;
		private Vector3 m_velocity;
		private Vector3 m_offset;

		public void Enable()
		{
			m_isEnable = true;
			if (eTarget != null)
			{
				// The offset is recorded at Enable, so the camera keeps the relative position it
				// had at that moment.
				m_offset = transform.position - eTarget.position;
			}
		}

		public void Disable()
		{
			m_isEnable = false;
		}

		void LateUpdate()
		{
			if (!m_isEnable || eTarget == null)
			{
				return;
			}
			// Runs in LateUpdate so it follows the target's position for this frame, easing toward
			// it with a lag of about e_SmoothTime.
			transform.position = Vector3.SmoothDamp(transform.position, eTarget.position + m_offset, ref m_velocity, e_SmoothTime);
		}
	}
}
