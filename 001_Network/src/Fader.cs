using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面全体のフェード．
/// Fader.Instance is the one shared by every scene (made from the prefab on first use and kept
/// across loads); other copies of the prefab (the attract demo makes its own) fade on their own.
/// </summary>
public class Fader : MonoBehaviour
{
	public enum Type
	{
		FADE_IN,	// 黒 → 画面
		FADE_OUT,	// 画面 → 黒
	}

	private static readonly string	PREFAB = "Common/Fader";

	private static Fader			s_instance;
	private static GameObject		s_instanceObject;

	// 画面を覆う黒い画像．
	public Image					e_FadeImage;

	// 0 で透明，1 で真っ黒．
	private float					m_alpha = 0.0f;
	private float					m_startAlpha = 0.0f;
	private float					m_endAlpha = 0.0f;
	private float					m_time = 0.0f;
	private float					m_timer = 0.0f;
	private bool					m_isFade = false;

	public static Fader Instance
	{
		get {
			if ( s_instance == null ) {
				s_instanceObject = Instantiate( Resources.Load( PREFAB ) ) as GameObject;
				s_instance = s_instanceObject.GetComponent<Fader>();
				CommonObject.Instance.Attach( s_instanceObject );
				DontDestroyOnLoad( s_instanceObject );
			}
			return s_instance;
		}
	}

	public static bool IsInstance
	{
		get {
			return s_instance != null;
		}
	}

	/// <summary>
	/// Starts a fade over time seconds, counted in frame time. A new call replaces a fade in
	/// progress, which goes on from the alpha it had reached; is_reset starts it from the far end
	/// instead (fully black for FADE_IN, clear for FADE_OUT). A time of 0 or less ends at once.
	/// </summary>
	public void FadeStart( Type type, float time = 0.25f, bool is_reset = false )
	{
		m_endAlpha = ( type == Type.FADE_OUT ) ? 1.0f : 0.0f;
		if ( is_reset ) {
			m_alpha = 1.0f - m_endAlpha;
		}
		m_startAlpha = m_alpha;
		m_time = time;
		m_timer = 0.0f;
		m_isFade = true;

		if ( m_time <= 0.0f ) {
			setAlpha( m_endAlpha );
			m_isFade = false;
		} else {
			setAlpha( m_startAlpha );
		}
	}

	/// <summary>
	/// True from FadeStart until its time has passed.
	/// </summary>
	public bool IsFade()
	{
		return m_isFade;
	}

	void Update()
	{
		if ( m_isFade == false ) {
			return;
		}
		m_timer += Time.deltaTime;
		if ( m_timer >= m_time ) {
			setAlpha( m_endAlpha );
			m_isFade = false;
			return;
		}
		setAlpha( Mathf.Lerp( m_startAlpha, m_endAlpha, m_timer / m_time ) );
	}

	private void setAlpha( float alpha )
	{
		m_alpha = alpha;
		if ( e_FadeImage != null ) {
			Color color = e_FadeImage.color;
			color.a = m_alpha;
			e_FadeImage.color = color;
			// The image only blocks the screen (and its touches) while it is not clear.
			e_FadeImage.gameObject.SetActive( m_alpha > 0.0f );
		}
	}
}
