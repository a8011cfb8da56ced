// Stand-in of iTween 2.0 (Pixelplacement): one iTween component per tween on its target, eased over frames by Time.deltaTime (at once when time and delay are 0); onupdate/oncomplete through SendMessage.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MoveTo, ScaleTo, ScaleBy, RotateTo, RotateAdd and ValueTo take a Hash of named arguments
/// (keys in any case). Each call adds an iTween to the target; it starts after "delay", runs for
/// "time" seconds (or distance / "speed"), and is removed when done unless it loops.
/// </summary>
public class iTween : MonoBehaviour
{
	// Member order of iTween 2.0: scenes store these as numbers.
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInQuint,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		linear,
		spring,
		easeInBounce,
		easeOutBounce,
		easeInOutBounce,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInElastic,
		easeOutElastic,
		easeInOutElastic,
		punch
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	// "move", "scale", "rotate" or "value", and "to", "by" or "add".
	public string type;
	public string method;
	public float time;
	public float delay;
	public EaseType easeType;
	public LoopType loopType;
	public bool isRunning;
	public bool isPaused;

	private Hashtable m_args;
	private bool m_realTime;
	private bool m_isLocal;
	private bool m_started;
	private bool m_reverse;
	private float m_waited;
	private float m_elapsed;
	// Start and end of a move, scale or rotate; the control points of a path move.
	private Vector3 m_from;
	private Vector3 m_to;
	private Vector3[] m_path;
	// Start and end of a value tween, as up to four floats of the kind given.
	private float[] m_valueFrom;
	private float[] m_valueTo;
	private Type m_valueType;

	//------------------------------------------------------------------
	// Calls

	/// <summary>
	/// Pairs of name and value, e.g. Hash("time", 1f, "x", 3f).
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "to");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "to");
	}

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "by");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "to");
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, Hash("rotation", rotation, "time", time), "rotate", "to");
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "add");
	}

	/// <summary>
	/// Tweens "from" to "to" (float, Vector2, Vector3 or Color) and sends each step's value to
	/// "onupdate" on "onupdatetarget" (the target when absent).
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value", "to");
	}

	/// <summary>
	/// Removes every tween of the target.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	/// <summary>
	/// Removes the target's tweens whose type and method begin with the given name, e.g. "move" or
	/// "MoveTo".
	/// </summary>
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			string name = tween.type + tween.method;
			if (name.Length >= type.Length && string.Compare(name.Substring(0, type.Length), type, StringComparison.OrdinalIgnoreCase) == 0)
			{
				tween.Dispose();
			}
		}
	}

	/// <summary>
	/// Holds every tween of the target where it is.
	/// </summary>
	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.isPaused = true;
			tween.enabled = false;
		}
	}

	/// <summary>
	/// Not in iTween itself: sets a bool parameter of the target's Animator.
	/// </summary>
	public static void AnimatorBoolState(GameObject target, string name, bool value)
	{
		target.GetComponent<Animator>().SetBool(name, value);
	}

	//------------------------------------------------------------------
	// Running

	private static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		// Keys are matched in lower case, and whole numbers count as floats.
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry entry in args)
		{
			object value = entry.Value;
			if (value is int || value is double || value is long)
			{
				value = Convert.ToSingle(value);
			}
			clean[entry.Key.ToString().ToLowerInvariant()] = value;
		}

		// A running tween of the same kind gives way to the new one, unless both are identical.
		foreach (iTween other in target.GetComponents<iTween>())
		{
			if (other.isRunning && other.type == type && other.method == method && type != "value")
			{
				if (SameArgs(other.m_args, clean))
				{
					return;
				}
				other.Dispose();
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.Setup(clean, type, method);
	}

	private static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		foreach (DictionaryEntry entry in b)
		{
			if (!a.ContainsKey(entry.Key) || !Equals(a[entry.Key], entry.Value))
			{
				return false;
			}
		}
		return true;
	}

	private void Setup(Hashtable args, string tweenType, string tweenMethod)
	{
		m_args = args;
		type = tweenType;
		method = tweenMethod;
		time = args.ContainsKey("time") ? (float)args["time"] : 1f;
		delay = args.ContainsKey("delay") ? (float)args["delay"] : 0f;
		easeType = args.ContainsKey("easetype") ? ToEaseType(args["easetype"]) : EaseType.easeOutExpo;
		loopType = args.ContainsKey("looptype") ? ToLoopType(args["looptype"]) : LoopType.none;
		m_realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		m_isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		isRunning = true;

		if (delay <= 0f)
		{
			Begin();
			if (time <= 0f)
			{
				Step(0f);
			}
		}
	}

	void Update()
	{
		if (!isRunning || isPaused)
		{
			return;
		}
		Step(m_realTime ? Time.unscaledDeltaTime : Time.deltaTime);
	}

	private void Step(float deltaTime)
	{
		if (m_waited < delay)
		{
			m_waited += deltaTime;
			if (m_waited < delay)
			{
				return;
			}
			deltaTime = m_waited - delay;
			if (!m_started)
			{
				Begin();
			}
		}

		m_elapsed += deltaTime;
		if (m_elapsed < time)
		{
			Apply(Ease(easeType, m_reverse ? 1f - m_elapsed / time : m_elapsed / time));
			CallBack("onupdate");
			return;
		}

		// Done: the end is set exactly, then oncomplete; a loop starts over, a pingPong turns back.
		Apply(m_reverse ? 0f : 1f);
		CallBack("onupdate");
		if (loopType == LoopType.none)
		{
			Dispose();
		}
		else
		{
			if (loopType == LoopType.pingPong)
			{
				m_reverse = !m_reverse;
			}
			m_elapsed = 0f;
			m_waited = 0f;
		}
		CallBack("oncomplete");
	}

	private void Dispose()
	{
		isRunning = false;
		enabled = false;
		Destroy(this);
	}

	// Takes the start and end values when the tween starts (after its delay).
	private void Begin()
	{
		m_started = true;
		Transform t = transform;
		switch (type)
		{
			case "move":
				m_from = m_isLocal ? t.localPosition : t.position;
				if (m_args.ContainsKey("path"))
				{
					BeginPath();
				}
				else
				{
					m_to = m_from;
					if (m_args.ContainsKey("position"))
					{
						m_to = m_args["position"] is Transform ? (m_isLocal ? ((Transform)m_args["position"]).localPosition : ((Transform)m_args["position"]).position) : (Vector3)m_args["position"];
					}
					m_to = Axes(m_to);
					SpeedToTime(Distance(m_from, m_to));
				}
				break;
			case "scale":
				m_from = t.localScale;
				if (method == "by")
				{
					Vector3 amount = (Vector3)m_args["amount"];
					m_to = new Vector3(m_from.x * amount.x, m_from.y * amount.y, m_from.z * amount.z);
				}
				else
				{
					m_to = m_args.ContainsKey("scale") ? (m_args["scale"] is Transform ? ((Transform)m_args["scale"]).localScale : (Vector3)m_args["scale"]) : m_from;
					m_to = Axes(m_to);
				}
				break;
			case "rotate":
				m_from = m_isLocal ? t.localEulerAngles : t.eulerAngles;
				if (method == "add")
				{
					m_to = m_from + (Vector3)m_args["amount"];
				}
				else
				{
					Vector3 to = m_args.ContainsKey("rotation") ? (m_args["rotation"] is Transform ? ((Transform)m_args["rotation"]).eulerAngles : (Vector3)m_args["rotation"]) : m_from;
					to = Axes(to);
					// The short way round on each axis.
					m_to = new Vector3(m_from.x + ShortAngle(m_from.x, to.x), m_from.y + ShortAngle(m_from.y, to.y), m_from.z + ShortAngle(m_from.z, to.z));
				}
				break;
			case "value":
				m_valueType = m_args["from"].GetType();
				m_valueFrom = ToFloats(m_args["from"]);
				m_valueTo = ToFloats(m_args["to"]);
				break;
		}
	}

	// Path move: a Catmull-Rom curve through the points (from where the target is, when
	// "movetopath" is not false), with one extra control point at each end.
	private void BeginPath()
	{
		Vector3[] given = (Vector3[])m_args["path"];
		bool plotStart = given[0] != m_from && (!m_args.ContainsKey("movetopath") || (bool)m_args["movetopath"]);
		int start = plotStart ? 2 : 1;
		m_path = new Vector3[given.Length + start + 1];
		if (plotStart)
		{
			m_path[1] = m_from;
		}
		Array.Copy(given, 0, m_path, start, given.Length);
		int last = m_path.Length - 1;
		m_path[0] = m_path[1] + (m_path[1] - m_path[2]);
		m_path[last] = m_path[last - 1] + (m_path[last - 1] - m_path[last - 2]);

		float length = 0f;
		for (int i = 1; i < last - 1; i++)
		{
			length += Distance(m_path[i], m_path[i + 1]);
		}
		SpeedToTime(length);
	}

	private void SpeedToTime(float distance)
	{
		if (m_args.ContainsKey("speed"))
		{
			time = distance / (float)m_args["speed"];
		}
	}

	// Overrides single axes given as "x", "y" and "z".
	private Vector3 Axes(Vector3 v)
	{
		if (m_args.ContainsKey("x"))
		{
			v.x = (float)m_args["x"];
		}
		if (m_args.ContainsKey("y"))
		{
			v.y = (float)m_args["y"];
		}
		if (m_args.ContainsKey("z"))
		{
			v.z = (float)m_args["z"];
		}
		return v;
	}

	private void Apply(float e)
	{
		Transform t = transform;
		switch (type)
		{
			case "move":
				Vector3 position = m_path != null ? PathPoint(e) : Lerp(m_from, m_to, e);
				if (m_isLocal)
				{
					t.localPosition = position;
				}
				else
				{
					t.position = position;
				}
				if (m_args.ContainsKey("looktarget") && m_args["looktarget"] != null)
				{
					t.LookAt(m_args["looktarget"] is Transform ? ((Transform)m_args["looktarget"]).position : (Vector3)m_args["looktarget"]);
				}
				else if (m_path != null && m_args.ContainsKey("orienttopath") && (bool)m_args["orienttopath"] && e < 1f)
				{
					t.LookAt(PathPoint(Math.Min(1f, e + 0.05f)));
				}
				break;
			case "scale":
				t.localScale = Lerp(m_from, m_to, e);
				break;
			case "rotate":
				if (m_isLocal)
				{
					t.localEulerAngles = Lerp(m_from, m_to, e);
				}
				else
				{
					t.eulerAngles = Lerp(m_from, m_to, e);
				}
				break;
			case "value":
				float[] v = new float[4];
				for (int i = 0; i < 4; i++)
				{
					v[i] = m_valueFrom[i] + (m_valueTo[i] - m_valueFrom[i]) * e;
				}
				// The value goes out as onupdate's argument.
				m_args["onupdateparams"] = FromFloats(v);
				break;
		}
	}

	private Vector3 PathPoint(float e)
	{
		int sections = m_path.Length - 3;
		int i = Math.Min((int)Math.Floor(e * sections), sections - 1);
		float u = e * sections - i;
		Vector3 a = m_path[i], b = m_path[i + 1], c = m_path[i + 2], d = m_path[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	// Sends a callback by name to its target (this object when absent), with "<name>params".
	private void CallBack(string name)
	{
		if (!m_args.ContainsKey(name))
		{
			return;
		}
		GameObject target = m_args.ContainsKey(name + "target") ? (GameObject)m_args[name + "target"] : gameObject;
		target.SendMessage((string)m_args[name], m_args[name + "params"]);
	}

	//------------------------------------------------------------------
	// Values

	private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return a + (b - a) * e;
	}

	private static float Distance(Vector3 a, Vector3 b)
	{
		Vector3 d = b - a;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
	}

	private static float ShortAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f)
		{
			d -= 360f;
		}
		else if (d < -180f)
		{
			d += 360f;
		}
		return d;
	}

	private static float[] ToFloats(object value)
	{
		if (value is Color)
		{
			Color c = (Color)value;
			return new float[] { c.r, c.g, c.b, c.a };
		}
		if (value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return new float[] { v.x, v.y, v.z, 0f };
		}
		if (value is Vector2)
		{
			Vector2 v = (Vector2)value;
			return new float[] { v.x, v.y, 0f, 0f };
		}
		return new float[] { Convert.ToSingle(value), 0f, 0f, 0f };
	}

	private object FromFloats(float[] v)
	{
		if (m_valueType == typeof(Color))
		{
			return new Color(v[0], v[1], v[2], v[3]);
		}
		if (m_valueType == typeof(Vector3))
		{
			return new Vector3(v[0], v[1], v[2]);
		}
		if (m_valueType == typeof(Vector2))
		{
			return new Vector2(v[0], v[1]);
		}
		return v[0];
	}

	private static EaseType ToEaseType(object value)
	{
		return value is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)value, true) : (EaseType)value;
	}

	private static LoopType ToLoopType(object value)
	{
		return value is string ? (LoopType)Enum.Parse(typeof(LoopType), (string)value, true) : (LoopType)value;
	}

	/// <summary>
	/// Eased progress for a linear progress t from 0 to 1 (Robert Penner's curves): each "out"
	/// curve is the "in" curve mirrored, each "inOut" the "in" curve on both halves.
	/// </summary>
	private static float Ease(EaseType ease, float t)
	{
		string name = ease.ToString();
		if (ease == EaseType.linear || ease == EaseType.punch)
		{
			return t;
		}
		if (ease == EaseType.spring)
		{
			return (float)((Math.Sin(t * Math.PI * (0.2 + 2.5 * t * t * t)) * Math.Pow(1 - t, 2.2) + t) * (1 + 1.2 * (1 - t)));
		}
		string curve = name.StartsWith("easeInOut") ? name.Substring(9) : name.StartsWith("easeOut") ? name.Substring(7) : name.Substring(6);
		if (name.StartsWith("easeInOut"))
		{
			return t < 0.5f ? EaseIn(curve, t * 2f) / 2f : 1f - EaseIn(curve, 2f - t * 2f) / 2f;
		}
		if (name.StartsWith("easeOut"))
		{
			return 1f - EaseIn(curve, 1f - t);
		}
		return EaseIn(curve, t);
	}

	private static float EaseIn(string curve, float t)
	{
		switch (curve)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return (float)(1 - Math.Cos(t * Math.PI / 2));
			case "Expo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case "Circ": return (float)(1 - Math.Sqrt(1 - t * t));
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			case "Elastic": return t <= 0f || t >= 1f ? t : (float)(-Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
			case "Bounce": return 1f - BounceOut(1f - t);
		}
		return t;
	}

	private static float BounceOut(float t)
	{
		if (t < 1f / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
