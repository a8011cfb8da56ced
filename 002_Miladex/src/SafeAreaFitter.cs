/*
 * Sizes the attached RectTransform to the rect reported by SafeArea, converted into the units of
 * the parent CanvasScaler's reference resolution. Awake caches the RectTransform and CanvasScaler
 * and fits once. The Start coroutine then loops for the object's lifetime: after each frame it
 * asks the safe-area CachedAspectRatio whether it is expired for the current SafeArea, and refits
 * if so. The reference-screen and safe-area ratios each have their own CachedAspectRatio, and the
 * whole-screen ratio uses one shared static instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class SafeAreaFitter : MonoBehaviour
{
	private float referenceScreenAspectRatio
	{
		get
		{
			return this.m_referenceScreenAspectRatio.Get(this.referenceScreen);
		}
	}

	private float safeAreaAspectRatio
	{
		get
		{
			return this.m_safeAreaAspectRatio.Get(this.SafeArea);
		}
	}

	public static float screenAspectRatio
	{
		get
		{
			return SafeAreaFitter.s_screenAspectRatio.Get(SafeAreaFitter.WholeScreen);
		}
	}

	private Rect referenceScreen
	{
		get
		{
			return new Rect(0f, 0f, (float)this.m_canvasScaler.referenceResolution.x, (float)this.m_canvasScaler.referenceResolution.y);
		}
	}

	public static Rect WholeScreen
	{
		get
		{
			return new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
		}
	}

	public Rect SafeArea
	{
		get
		{
			return this.safeAreaAndroid();
		}
	}

	/// <summary>
	/// SafeArea resolves here, and this returns the full screen rect, so fitting with FitWidth or
	/// FitHeight set gives the same rect as with them cleared.
	/// </summary>
	private Rect safeAreaAndroid()
	{
		return SafeAreaFitter.WholeScreen;
	}

	private Rect safeAreaGeneric()
	{
		if (SafeAreaFitter.screenAspectRatio <= this.referenceScreenAspectRatio)
		{
			return SafeAreaFitter.WholeScreen;
		}
		float num = (SafeAreaFitter.screenAspectRatio - this.referenceScreenAspectRatio) / 2f;
		int num2 = (int)((float)Screen.width * num);
		return new Rect((float)num2, 0f, (float)Screen.height * this.referenceScreenAspectRatio, (float)Screen.height);
	}

	private void fitToSafeArea()
	{
		// The position is saved before anchors, pivot and offsets change, and restored after them,
		// so refitting never moves the object.
		Vector3 localPosition = this.m_rectTransform.localPosition;
		if (this.ForceTopCenterAnchorAndPivot)
		{
			Vector2 vector = new Vector2(0.5f, 1f);
			this.m_rectTransform.anchorMin = vector;
			this.m_rectTransform.anchorMax = vector;
			this.m_rectTransform.pivot = vector;
		}
		bool flag = SafeAreaFitter.screenAspectRatio < this.referenceScreenAspectRatio;
		// When the screen ratio is below the reference ratio, widths set the pixel-to-reference
		// scale, otherwise heights do; e.g. a reference height of 1920 on a 960-pixel-high screen
		// gives 2.
		float num = (!flag) ? ((float)this.referenceScreen.height / (float)Screen.height) : ((float)this.referenceScreen.width / (float)Screen.width);
		Rect rect = (!this.FitWidth) ? SafeAreaFitter.WholeScreen : this.SafeArea;
		Rect rect2 = (!this.FitHeight) ? SafeAreaFitter.WholeScreen : this.SafeArea;
		// Offsets are computed in screen pixels; e.g. a whole screen of 540x960 gives offsetMin
		// (-270, 0) and offsetMax (270, 960), which scale by 2 to (-540, 0) and (540, 1920).
		Vector2 vector2 = new Vector2(-rect.width / 2f, rect2.height - rect2.yMax);
		Vector2 vector3 = new Vector2(rect.width / 2f, rect2.height - rect2.yMin);
		vector2 *= num;
		vector3 *= num;
		this.m_rectTransform.offsetMin = vector2;
		this.m_rectTransform.offsetMax = vector3;
		this.m_rectTransform.localPosition = localPosition;
		Debug.Log(string.Format("screen = {0}, referenceScreen = {1}, reference_aspect_ratio = {2}, safe_area_aspect_ratio = {3}, rect_trans = {4}, safe area = {5}, anchor = {6}-{7}, offset = {8}-{9}", new object[]
		{
			SafeAreaFitter.WholeScreen,
			this.referenceScreen,
			this.referenceScreenAspectRatio,
			this.safeAreaAspectRatio,
			this.m_rectTransform.rect,
			this.SafeArea,
			this.m_rectTransform.anchorMin,
			this.m_rectTransform.anchorMax,
			this.m_rectTransform.offsetMin,
			this.m_rectTransform.offsetMax
		}));
	}

	private void Awake()
	{
		this.m_rectTransform = base.GetComponent<RectTransform>();
		// Found on this object or a parent; referenceScreen reads its referenceResolution, so
		// without a CanvasScaler the fitting throws a NullReferenceException.
		this.m_canvasScaler = base.gameObject.GetComponentInParent<CanvasScaler>();
		this.fitToSafeArea();
	}

	private IEnumerator Start()
	{
		for (;;)
		{
			// The check runs at the end of each frame, after that frame's rendering.
			yield return new WaitForEndOfFrame();
			if (this.m_safeAreaAspectRatio.IsExpired(this.SafeArea))
			{
				float safeAreaAspectRatio = this.safeAreaAspectRatio;
				this.fitToSafeArea();
			}
		}
	}

	private RectTransform m_rectTransform;

	private CanvasScaler m_canvasScaler;

	/// <summary>
	/// When false, the horizontal extent comes from WholeScreen instead of SafeArea; FitHeight does
	/// the same vertically.
	/// </summary>
	public bool FitWidth = true;

	public bool FitHeight = true;

	public bool ForceTopCenterAnchorAndPivot = true;

	private CachedAspectRatio m_referenceScreenAspectRatio = new CachedAspectRatio();

	private CachedAspectRatio m_safeAreaAspectRatio = new CachedAspectRatio();

	/// <summary>
	/// Static, so every SafeAreaFitter and the public screenAspectRatio share this one instance.
	/// </summary>
	private static CachedAspectRatio s_screenAspectRatio = new CachedAspectRatio();
}
