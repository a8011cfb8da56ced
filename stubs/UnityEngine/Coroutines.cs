// Stand-in of the engine (UnityEngine): coroutines, yield instructions and asynchronous operations.
// Any yielded value that is not an instruction (null, true, 0, ...) waits one frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Custom, Async, Routine }

		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal bool m_done;
		internal Wait m_wait;
		internal int m_resumeFrame;
		internal float m_resumeTime;
		internal object m_waitOn;
		internal Coroutine m_nested;
		internal readonly List<Coroutine> m_waiters = new List<Coroutine>();

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_predicate;

		public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }

		public override bool keepWaiting { get { return !m_predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		static readonly List<AsyncOperation> s_pending = new List<AsyncOperation>();

		internal bool m_isDone;
		internal float m_progress;

		public bool isDone { get { return m_isDone; } }
		public float progress { get { return m_progress; } }
		public bool allowSceneActivation { get; set; } = true;

		internal void Track()
		{
			lock (s_pending) { s_pending.Add(this); }
		}

		internal virtual void Advance() { }

		internal static void AdvanceAll()
		{
			AsyncOperation[] pending;
			lock (s_pending) { pending = s_pending.ToArray(); }
			foreach (AsyncOperation op in pending)
			{
				try { op.Advance(); }
				catch (Exception e) { Debug.LogException(e); op.m_isDone = true; }
				if (op.m_isDone)
				{
					lock (s_pending) { s_pending.Remove(op); }
				}
			}
		}

		internal static void Clear()
		{
			lock (s_pending) { s_pending.Clear(); }
		}
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		/// <summary>
		/// Done at creation with progress 1 in this stub; Unity loads the bundle over later frames,
		/// so isDone starts false there.
		/// </summary>
		internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; m_isDone = true; m_progress = 1f; }

		public AssetBundle assetBundle { get; private set; }
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		/// <summary>
		/// Likewise complete at once, with the asset already set.
		/// </summary>
		internal AssetBundleRequest(Object asset) { this.asset = asset; m_isDone = true; m_progress = 1f; }

		public Object asset { get; private set; }
	}

	// Runs the coroutines: after Update (and at the end of the frame for WaitForEndOfFrame).
	internal static class Scheduler
	{
		static readonly List<Coroutine> s_running = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();
		internal static bool s_endOfFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: the routine is null.", owner); return null; }
			if (!owner.m_gameObject.activeInHierarchy || owner.m_destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!", owner);
				return null;
			}
			Coroutine c = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
			lock (s_running) { s_running.Add(c); }
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.m_done)
			{
				bool moved;
				try { moved = c.m_routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, c.m_owner); moved = false; }
				if (!moved || c.m_done) { Finish(c); return; }
				if (!SetWait(c, c.m_routine.Current)) { return; }
			}
		}

		// False when the coroutine now waits; true when it may go on at once.
		static bool SetWait(Coroutine c, object value)
		{
			c.m_waitOn = value;
			switch (value)
			{
				case WaitForSeconds seconds:
					c.m_wait = Coroutine.Wait.Seconds;
					c.m_resumeTime = Time.time + seconds.m_seconds;
					return false;
				case WaitForEndOfFrame _:
					c.m_wait = Coroutine.Wait.EndOfFrame;
					c.m_resumeFrame = s_endOfFrame ? Time.frameCount + 1 : Time.frameCount;
					return false;
				case CustomYieldInstruction _:
					c.m_wait = Coroutine.Wait.Custom;
					return false;
				case AsyncOperation _:
					c.m_wait = Coroutine.Wait.Async;
					return false;
				case Coroutine other:
					if (other.m_done)
					{
						c.m_wait = Coroutine.Wait.Frame;
						c.m_resumeFrame = Time.frameCount + 1;
						return false;
					}
					c.m_wait = Coroutine.Wait.Routine;
					other.m_waiters.Add(c);
					return false;
				case IEnumerator nested:
					Coroutine child = new Coroutine { m_owner = c.m_owner, m_routine = nested };
					lock (s_running) { s_running.Add(child); }
					c.m_nested = child;
					c.m_waitOn = child;
					c.m_wait = Coroutine.Wait.Routine;
					child.m_waiters.Add(c);
					Step(child);
					return false;
				default:
					c.m_wait = Coroutine.Wait.Frame;
					c.m_resumeFrame = Time.frameCount + 1;
					return false;
			}
		}

		static void Finish(Coroutine c)
		{
			c.m_done = true;
			lock (s_running) { s_running.Remove(c); }
			Coroutine[] waiters = c.m_waiters.ToArray();
			c.m_waiters.Clear();
			foreach (Coroutine w in waiters)
			{
				if (!w.m_done && w.m_waitOn == c) { w.m_nested = null; Step(w); }
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (endOfFrame != (c.m_wait == Coroutine.Wait.EndOfFrame)) { return false; }
			switch (c.m_wait)
			{
				case Coroutine.Wait.Frame:
					return Time.frameCount >= c.m_resumeFrame;
				case Coroutine.Wait.EndOfFrame:
					return Time.frameCount >= c.m_resumeFrame;
				case Coroutine.Wait.Seconds:
					return Time.time >= c.m_resumeTime;
				case Coroutine.Wait.Custom:
					return !((CustomYieldInstruction)c.m_waitOn).keepWaiting;
				case Coroutine.Wait.Async:
					return ((AsyncOperation)c.m_waitOn).isDone;
				default:
					return ((Coroutine)c.m_waitOn).m_done;
			}
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			Coroutine[] running;
			lock (s_running) { running = s_running.ToArray(); }
			foreach (Coroutine c in running)
			{
				bool ready;
				try { ready = !c.m_done && Ready(c, endOfFrame); }
				catch (Exception e) { Debug.LogException(e, c.m_owner); ready = true; }
				if (ready) { Step(c); }
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in Running())
			{
				if (c.m_owner == owner && c.m_routine == routine) { Stop(owner, c); }
			}
		}

		internal static void Stop(MonoBehaviour owner, Coroutine c)
		{
			if (c == null || c.m_done) { return; }
			if (c.m_nested != null) { Stop(owner, c.m_nested); }
			Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in Running())
			{
				if (ReferenceEquals(c.m_owner, owner) && !c.m_done)
				{
					c.m_done = true;
					lock (s_running) { s_running.Remove(c); }
				}
			}
		}

		static Coroutine[] Running()
		{
			lock (s_running) { return s_running.ToArray(); }
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
		{
			lock (s_invokes) { s_invokes.Add((owner, methodName, Time.time + delay)); }
		}

		internal static void RunInvokes()
		{
			List<(MonoBehaviour owner, string method, float time)> due;
			lock (s_invokes)
			{
				due = s_invokes.FindAll(entry => Time.time >= entry.time);
				s_invokes.RemoveAll(entry => Time.time >= entry.time);
			}
			foreach (var entry in due)
			{
				if (!entry.owner.m_destroyed) { Messages.Invoke(entry.owner, entry.method, null, false, out bool found); }
			}
		}

		internal static void Clear()
		{
			lock (s_running) { s_running.Clear(); }
			lock (s_invokes) { s_invokes.Clear(); }
		}
	}
}
