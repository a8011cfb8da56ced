// Stand-in of the engine (UnityEngine): Transform and RectTransform, a real hierarchy holding values.
// No layout runs: a RectTransform's rect comes from its anchors, pivot and size as set.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_parent != null) { t = t.m_parent; }
				return t;
			}
		}

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index) { return m_children[index]; }

		/// <summary>
		/// Walks a copy of the child list taken at the call, so children moved or removed during
		/// the loop are still visited once each; Unity's enumerator reads the live children by
		/// index instead.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_parent) { return; }
			for (Transform t = parent; t != null; t = t.m_parent)
			{
				if (t == this) { return; }
			}
			Vector3 position = this.position, scale = LossyScale;
			Quaternion rotation = this.rotation;
			bool wasActive = m_gameObject.activeInHierarchy;
			if (m_parent != null) { m_parent.m_children.Remove(this); }
			m_parent = parent;
			if (parent != null) { parent.m_children.Add(this); m_gameObject.m_scene = parent.root.m_gameObject.m_scene; }
			if (worldPositionStays)
			{
				this.position = position;
				this.rotation = rotation;
				Vector3 parentScale = parent != null ? parent.LossyScale : Vector3.one;
				m_localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
			}
			if (wasActive != m_gameObject.activeInHierarchy) { EngineHost.ActiveChanged(m_gameObject, !wasActive); }
		}

		static float Div(float a, float b) { return b != 0f ? a / b : 0f; }

		public void SetAsFirstSibling()
		{
			if (m_parent != null) { m_parent.m_children.Remove(this); m_parent.m_children.Insert(0, this); }
		}

		public void SetAsLastSibling()
		{
			if (m_parent != null) { m_parent.m_children.Remove(this); m_parent.m_children.Add(this); }
		}

		// A child by name, or a path of names separated by '/'; inactive children count. A placeholder
		// (whose prefab hierarchy is missing) answers a path it lacks with blank placeholder children.
		public Transform Find(string name)
		{
			if (name == null) { return null; }
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_children)
				{
					if (child.m_gameObject.m_name == part && !child.m_destroyed) { next = child; break; }
				}
				if (next == null && current.m_gameObject.m_placeholder)
				{
					next = Placeholders.NewObject(part, current, current.m_gameObject.m_placeholderDepth + 1).m_transform;
				}
				if (next == null) { return null; }
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale { get { return LossyScale; } }

		internal Vector3 LossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.LossyScale, m_localScale); }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.LossyScale, m_localPosition); }
			set
			{
				if (m_parent == null) { m_localPosition = value; return; }
				Vector3 local = m_parent.rotation.Inverse * (value - m_parent.position);
				Vector3 s = m_parent.LossyScale;
				m_localPosition = new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
			}
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : m_parent.rotation.Inverse * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Matrix4x4 worldToLocalMatrix { get { return Matrix4x4.InverseTRS(position, rotation, LossyScale); } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(Vector3 translation) { position += TransformDirection(translation); }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 forward = worldPosition - position;
			if (forward != Vector3.zero) { rotation = Quaternion.LookRotation(forward, worldUp); }
		}
	}

	public sealed class RectTransform : Transform
	{
		internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
		internal Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
		internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);
		internal Vector2 m_sizeDelta = new Vector2(100f, 100f);

		internal RectTransform() { }

		public Vector2 anchorMin { get { return m_anchorMin; } set { KeepPosition(() => m_anchorMin = value); } }
		public Vector2 anchorMax { get { return m_anchorMax; } set { KeepPosition(() => m_anchorMax = value); } }
		public Vector2 pivot { get { return m_pivot; } set { m_pivot = value; } }
		public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }

		// The anchored position stays when the anchors move, as in the engine.
		void KeepPosition(System.Action change)
		{
			Vector2 anchored = anchoredPosition;
			change();
			anchoredPosition = anchored;
		}

		Rect ParentRect { get { return m_parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); } }

		// Where the anchors' reference point lies in the parent's local space.
		Vector2 AnchorReference
		{
			get
			{
				Rect p = ParentRect;
				return new Vector2(
					p.x + p.width * (m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x),
					p.y + p.height * (m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y));
			}
		}

		public Vector2 anchoredPosition
		{
			get { Vector2 r = AnchorReference; return new Vector2(m_localPosition.x - r.x, m_localPosition.y - r.y); }
			set { Vector2 r = AnchorReference; m_localPosition = new Vector3(value.x + r.x, value.y + r.y, m_localPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, m_localPosition.z); }
			set { anchoredPosition = new Vector2(value.x, value.y); m_localPosition.z = value.z; }
		}

		public Rect rect
		{
			get
			{
				Rect p = ParentRect;
				float w = m_sizeDelta.x + p.width * (m_anchorMax.x - m_anchorMin.x);
				float h = m_sizeDelta.y + p.height * (m_anchorMax.y - m_anchorMin.y);
				return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
			}
		}

		// The rectangle's corners in world space: bottom left, top left, top right, bottom right.
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			Vector3[] local = { new Vector3(r.xMin, r.yMin, 0f), new Vector3(r.xMin, r.yMax, 0f), new Vector3(r.xMax, r.yMax, 0f), new Vector3(r.xMax, r.yMin, 0f) };
			Vector3 p = position, s = LossyScale;
			Quaternion q = rotation;
			// An array shorter than four gets only its first corners, and a null one throws here;
			// Unity logs an error and fills nothing when the array is null or holds fewer than
			// four.
			for (int i = 0; i < 4 && i < fourCornersArray.Length; i++) { fourCornersArray[i] = p + q * Vector3.Scale(s, local[i]); }
		}

		public Vector2 offsetMin
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x - m_sizeDelta.x * m_pivot.x, a.y - m_sizeDelta.y * m_pivot.y); }
			set
			{
				Vector2 d = value - offsetMin;
				m_sizeDelta -= d;
				anchoredPosition += new Vector2(d.x * (1f - m_pivot.x), d.y * (1f - m_pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x + m_sizeDelta.x * (1f - m_pivot.x), a.y + m_sizeDelta.y * (1f - m_pivot.y)); }
			set
			{
				Vector2 d = value - offsetMax;
				m_sizeDelta += d;
				anchoredPosition += new Vector2(d.x * m_pivot.x, d.y * m_pivot.y);
			}
		}
	}

	public static class RectTransformUtility
	{
		// No camera projection: screen points are taken as world points on the rectangle's plane.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			// The camera and the rectangle's rotation are ignored, and the call always returns
			// true, whereas Unity casts a ray from the camera and returns false when it misses the
			// rectangle's plane.
			worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			return true;
		}

		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : new Vector2(worldPoint.x, worldPoint.y);
		}
	}
}
