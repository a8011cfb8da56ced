using UnityEngine;

/// <summary>
/// Aspect ratio (width / height) of a rectangle, worked out again only when the rectangle
/// changes.
/// </summary>
public class CachedAspectRatio
{
	private bool m_hasValue = false;
	private Rect m_rect;
	private float m_aspectRatio;

	/// <summary>
	/// The ratio of rect, from the cache when rect is the one last asked for. A rectangle without
	/// height gives 0.
	/// </summary>
	public float Get(Rect rect)
	{
		if (IsExpired(rect))
		{
			m_rect = rect;
			m_aspectRatio = (rect.height != 0f) ? rect.width / rect.height : 0f;
			m_hasValue = true;
		}
		return m_aspectRatio;
	}

	/// <summary>
	/// True when rect differs from the rectangle the cached ratio belongs to, or nothing is cached
	/// yet.
	/// </summary>
	public bool IsExpired(Rect rect)
	{
		return !m_hasValue || !m_rect.Equals(rect);
	}
}
