// Stand-in of the engine (UnityEngine): rendering, animation, physics, audio and canvas components.
// Nothing is drawn, simulated or heard: they hold their values. Animators and Animations advance their
// time each frame so that a played state reaches its end (normalizedTime >= 1) and waits on it end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
	public enum LightShadows { None, Hard, Soft }

	public sealed class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		// No projection: screen space is taken as world space.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		/// <summary>
		/// Viewport coordinates here are the position divided by the pixel size with z kept, e.g. x
		/// 540 on a 1080-wide screen gives 0.5; Unity projects through the camera instead.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }

		/// <summary>
		/// Empty in this stub; Unity's Render draws the camera's view at once.
		/// </summary>
		public void Render() { }
	}

	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public LightRenderMode renderMode { get; set; }
		public float shadowBias { get; set; } = 0.05f;
		public float shadowNormalBias { get; set; } = 0.4f;
		public float shadowStrength { get; set; } = 1f;
		public LightShadows shadows { get; set; }
	}

	public class Renderer : Component
	{
		internal Material[] m_materials = { new Material() };

		public bool enabled { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		public Material[] materials { get { return m_materials; } set { m_materials = value ?? new Material[0]; } }
		/// <summary>
		/// Both properties give the same array here, so no material is ever copied; in Unity,
		/// materials and material give per-renderer instances while the shared ones are the assets.
		/// </summary>
		public Material[] sharedMaterials { get { return m_materials; } set { materials = value; } }

		public Material material
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set
			{
				if (m_materials.Length == 0) { m_materials = new Material[1]; }
				m_materials[0] = value;
			}
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public Mesh sharedMesh { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal int m_fullPathHash;
		internal int m_shortNameHash;
		internal float m_normalizedTime;
		internal float m_length;

		public int fullPathHash { get { return m_fullPathHash; } }
		public int nameHash { get { return m_fullPathHash; } }
		public int shortNameHash { get { return m_shortNameHash; } }
		public float normalizedTime { get { return m_normalizedTime; } }
		public float length { get { return m_length; } }
	}

	public sealed class AnimatorControllerParameter
	{
		public string name { get; internal set; }
	}

	// A state machine without a controller: Play and SetTrigger start a state of one second; time advances
	// each frame (speed applies), so normalizedTime passes 1. Parameters are stored.
	public sealed class Animator : Behaviour
	{
		static readonly List<Animator> s_all = new List<Animator>();
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		int m_stateHash;
		int m_stateShortHash;
		float m_stateTime;

		public Animator()
		{
			lock (s_all) { s_all.Add(this); }
		}

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }
		/// <summary>
		/// Fixed at one in this stub; Unity counts the controller's layers.
		/// </summary>
		public int layerCount { get { return 1; } }

		public AnimatorControllerParameter[] parameters
		{
			get
			{
				List<AnimatorControllerParameter> list = new List<AnimatorControllerParameter>();
				// Only names given to SetBool are listed here; Unity lists the controller's
				// parameters of every type.
				foreach (string key in m_bools.Keys)
				{
					list.Add(new AnimatorControllerParameter { name = key });
				}
				return list.ToArray();
			}
		}

		// The engine's hash of a state or parameter name (CRC-32).
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) { crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1; }
			}
			return (int)~crc;
		}

		public void Play(string stateName) { Play(stateName, -1, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			int dot = stateName.LastIndexOf('.');
			string shortName = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
			Play(StringToHash(dot >= 0 ? stateName : "Base Layer." + stateName), layer, normalizedTime);
			m_stateShortHash = StringToHash(shortName);
		}

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			m_stateHash = stateNameHash;
			m_stateShortHash = stateNameHash;
			m_stateTime = float.IsNegativeInfinity(normalizedTime) || normalizedTime < 0f ? 0f : normalizedTime;
		}

		/// <summary>
		/// True whenever a controller is set, whatever the state ID, unlike Unity, which checks
		/// that the state exists on that layer.
		/// </summary>
		public bool HasState(int layerIndex, int stateID) { return runtimeAnimatorController != null; }

		// A trigger moves to the next state: its time starts again.
		public void SetTrigger(string name) { m_stateTime = 0f; }

		public void ResetTrigger(string name) { }

		public void SetBool(string name, bool value) { m_bools[name] = value; }

		public bool GetBool(string name) { return m_bools.TryGetValue(name, out bool value) && value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_fullPathHash = m_stateHash, m_shortNameHash = m_stateShortHash, m_normalizedTime = m_stateTime, m_length = 1f };
		}

		public void Rebind() { m_stateTime = 0f; }

		public void Update(float deltaTime) { m_stateTime += deltaTime * speed; }

		public void Stop() { }

		internal static void AdvanceAll(float deltaTime)
		{
			Animator[] all;
			lock (s_all) { s_all.RemoveAll(a => a.m_destroyed); all = s_all.ToArray(); }
			foreach (Animator a in all)
			{
				if (a.m_enabled && a.m_gameObject != null && a.m_gameObject.activeInHierarchy)
				{
					a.Update(a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : deltaTime);
				}
			}
			Animation.AdvanceAll(deltaTime);
		}

		internal static void Clear()
		{
			lock (s_all) { s_all.Clear(); }
			Animation.Clear();
		}
	}

	public sealed class AnimationState : TrackedReference
	{
		internal bool m_playing;

		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public float length { get { return clip != null ? clip.length : 1f; } }
		internal AnimationClip clip { get; set; }

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	// Legacy animation: a played state runs for its clip's length (one second when there is none).
	public sealed class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> s_all = new List<Animation>();
		readonly List<AnimationState> m_states = new List<AnimationState>();

		public Animation()
		{
			lock (s_all) { s_all.Add(this); }
		}

		public bool animatePhysics { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name adds a new empty state here; Unity returns null.
				AnimationState state = m_states.Find(s => s.name == name);
				if (state == null)
				{
					state = new AnimationState { name = name };
					m_states.Add(state);
				}
				return state;
			}
		}

		public bool isPlaying { get { return m_states.Exists(s => s.m_playing); } }

		public bool IsPlaying(string name) { return m_states.Exists(s => s.m_playing && s.name == name); }

		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; }

		public AnimationClip GetClip(string name)
		{
			AnimationState state = m_states.Find(s => s.name == name);
			return state != null ? state.clip : null;
		}

		public bool Play(PlayMode mode) { return m_states.Count > 0 && Play(m_states[0].name, mode); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			foreach (AnimationState s in m_states) { s.m_playing = false; s.enabled = false; }
			AnimationState state = this[animation];
			state.time = 0f;
			state.m_playing = true;
			state.enabled = true;
			state.weight = 1f;
			// Always true here, even for a name with no clip; Unity returns false when the
			// animation can't be played.
			return true;
		}

		/// <summary>
		/// No fade in this stub: the state starts at once, as Play does.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Stop()
		{
			foreach (AnimationState s in m_states)
			{
				s.m_playing = false;
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			if (s != null)
			{
				s.m_playing = false;
				s.enabled = false;
				s.time = 0f;
			}
		}

		internal static void AdvanceAll(float deltaTime)
		{
			Animation[] all;
			lock (s_all) { s_all.RemoveAll(a => a.m_destroyed); all = s_all.ToArray(); }
			foreach (Animation a in all)
			{
				if (!a.m_enabled || a.m_gameObject == null || !a.m_gameObject.activeInHierarchy) { continue; }
				foreach (AnimationState s in a.m_states)
				{
					if (s.m_playing)
					{
						s.time += deltaTime * s.speed;
						if (s.time >= s.length) { s.m_playing = false; s.enabled = false; }
					}
				}
			}
		}

		internal static void Clear()
		{
			lock (s_all) { s_all.Clear(); }
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float startDelay { get; set; }
		public float time { get; set; }
		public void Play() { }
		public void Stop() { }
		public void Clear() { time = 0f; }
	}

	public class AudioBehaviour : Behaviour
	{
	}

	// Silent: a played clip counts as playing until stopped.
	public sealed class AudioSource : AudioBehaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { isPlaying = false; }
	}

	// No physics step: forces change the velocity, nothing moves by itself.
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyInterpolation interpolation { get; set; }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Mass is ignored (as if it were 1): Force and Acceleration both add force times
			// fixedDeltaTime, e.g. (0, 10, 0) with a step of 0.02 adds (0, 0.2, 0); Unity divides
			// Force and Impulse by the mass.
			if (!isKinematic) { velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime; }
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (!isKinematic) { angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime; }
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class SphereCollider : Collider
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public int sortingOrder { get; set; }
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
	}

	public sealed class CanvasGroup : Component
	{
		public bool blocksRaycasts { get; set; } = true;
		public float alpha { get; set; } = 1f;
	}
}
