/*
 * Places a target icon midway between two ball animators that are posed and frozen at set times.
 * SetTarget reads fade timings from the manager, so Init must be called first. SetTarget passes
 * the first ball the current motion's hit time and the second the next motion's offset, possibly
 * shifted by setBlend. Disp only queues a show or hide. LateUpdate applies it, positions the icon
 * and starts or ends the cursor ring with the stored time.
 */
using UnityEngine;

public class LiftingTarget : MonoBehaviour {

	public GameObject eTargetIcon;				// ターゲットアイコン
    public Animator eBallAnimator;              // ボールのアニメーター
    public Animator eBall2Animator;	            // ボールのアニメーター2
    public Camera eBallCamera;					// ボール用のカメラ
    public GameObject eTargetTapEffect;         // タッチエフェクト
    public RectTransform eCanvasRect;

    private RectTransform m_targetRect;			// ターゲットランドマーク用RectTransform
    private GameObject m_targetball;            // ターゲットボール
    private GameObject m_targetball2;            // ターゲットボール2

    private Lifting.PlayerAnim m_anim;          // アニメーション
    private Lifting.PlayerAnim m_nextAnim;      // 次のアニメーション
    private LiftingMotionManager m_manager;     // 管理
    
    private bool m_requestDisp;                 // 表示切り替えリクエスト
    private bool m_requestDispVal;              // 表示するかどうか

    private float m_cursol_time;
    public TargetRing eCursolRing;

	// Use this for initialization
	void Start () {
		// Both ball animators must be assigned before Start, because their GameObjects are read
		// here.
		m_targetball = eBallAnimator.gameObject;
        m_targetball2 = eBall2Animator.gameObject;
		eTargetIcon.SetActive( false );
	}

    /**
    管理の初期化
    */
    public void Init( LiftingMotionManager _manager )
    {
        m_manager = _manager;
    }
    /**
    LateUpdate
    */
    void LateUpdate()
    {
        // 要求があった場合
        if( m_requestDisp )
        {
            // 表示
            if( m_requestDispVal )
            {
                // Positioning happens in LateUpdate so it reads the ball positions after this
                // frame's animation has been applied.
                LookTo();
                eTargetIcon.SetActive( true );
                // カーソル用
                eCursolRing.StartTargetRing( eTargetIcon, m_cursol_time, null );
            }
            // 非表示
            else
            {
                eTargetIcon.SetActive( false );
                // カーソル用
                eCursolRing.EndTargetRing(  );
            }
            // Clearing the request means several Disp calls in one frame apply once, with the last
            // value.
            m_requestDisp = false;
        }
    }

    /**
    目標をセット
    */
    public void SetTarget( Lifting.PlayerAnim _anim, Lifting.PlayerAnim _nextAnim, float _cursol_time = 0f )
    {
        m_anim = _anim;
        m_nextAnim = _nextAnim;
        m_cursol_time=_cursol_time;
        // mHit poses the first ball and mOffset the second.
        Lifting.CrossFadeInfo info = m_manager.GetFadeInfo( _anim, _nextAnim );
        Lifting.AnimData data;
        
        // 足が着く
        data = LiftingDefineManager.MotionList[(int)m_anim];
        A.af.aqh( eBallAnimator, data.mStateName, 0, info.mHit );
        // Speed 0 holds the animator on that pose instead of letting it play on.
        eBallAnimator.speed = 0f;

        // 次足が着く
        data = LiftingDefineManager.MotionList[(int)m_nextAnim];
        // blendデフォルト
        float _base = 1f;
        float _blend = 0f;
        float offset = info.mOffset;
        // setBlend may move offset forward by the overlapped share of the fade time.
        setBlend( info, ref _base, ref _blend, ref offset );
        A.af.aqh( eBall2Animator, data.mStateName, 0, offset );
        eBall2Animator.speed = 0f;
    }

    /**
    重ねたときの値を設定
    */
    private void setBlend(Lifting.CrossFadeInfo _fade, ref float _base, ref float _blend, ref float _offset)
    {
        // ベース
        float _baseLen = _fade.mHit - _fade.mStart;
        // A hit at or before the fade start leaves nothing to overlap, so the defaults stay and
        // offset is unchanged.
        if (_baseLen <= 0f)
        {
            _base = 1f;
            _blend = 0f;
            return;
        }
        // ブレンド
        Lifting.AnimData _data = LiftingDefineManager.MotionList[(int)m_nextAnim];
        Lifting.PlayerAnim _playAnim = LiftingDefineManager.GetPlayAnim(_data.mNextMark, Lifting.Mark.RightFoot);
        Lifting.CrossFadeInfo _nextFade = m_manager.GetFadeInfo(m_nextAnim, _playAnim);
        float _blendLen = _fade.mFadeTime * _nextFade.mTime;
        // _blendLen scales this fade time by the following motion's time, and _fin scales the span
        // from start to hit by this fade's time.
        float _fin = _baseLen * _fade.mTime;

        if (_blendLen <= 0f)
        {// ゼロ割対策
            _base = 1f;
            _blend = 0f;
            return;
        }
        // Example: mStart 0.2, mHit 0.6 and mTime 1 give _fin 0.4. mFadeTime 0.5 and a next mTime
        // of 2 give _blendLen 1.0. The rate is then 0.4, so base becomes 0.6 and offset grows by
        // 0.2.
        float _blendRate = _fin / _blendLen;
        // A rate of 1 or more is a full overlap, and offset is then left as it was.
        if (_blendRate >= 1f)
        {
            _base = 0f;
            _blend = 1f;
            return;
        }
        // 重ねられる
        _blend = _blendRate;
        _base = 1f - _blendRate;
        _offset = _offset + _blendRate * _fade.mFadeTime;
    }
    /**
    表示切り替え
    */
    public void Disp( bool _disp )
    {
        // Nothing changes on screen until the next LateUpdate reads these two fields.
        m_requestDisp = true;
        m_requestDispVal = _disp;
    }

    /**
    目標への偏差更新
    */
    private void LookTo()
    {
        if (eBallCamera != null && m_targetball != null && m_targetball2!=null)
        {
            Vector3 screenPos;
            Vector2 _pos;
            //アイコンのスクリーンポジション
            screenPos = eBallCamera.WorldToViewportPoint(m_targetball.transform.position);
            // Centred viewport coordinates are scaled by the canvas size, giving positions
            // measured from the canvas centre in canvas units.
            _pos = new Vector2((screenPos.x - 0.5f) * eCanvasRect.sizeDelta.x,
                                           (screenPos.y - 0.5f) * eCanvasRect.sizeDelta.y);
            //アイコンのスクリーンポジション
            screenPos = eBallCamera.WorldToViewportPoint(m_targetball2.transform.position);
            Vector2 _pos2 = new Vector2((screenPos.x - 0.5f) * eCanvasRect.sizeDelta.x,
                                           (screenPos.y - 0.5f) * eCanvasRect.sizeDelta.y);
            if (m_targetRect == null)
            {
                // The icon's RectTransform is fetched on first use and then reused.
                m_targetRect = eTargetIcon.GetComponent<RectTransform>();
            }
            //２球間の中心に配置してあげる
            m_targetRect.anchoredPosition = (_pos + _pos2) / 2;
            
        }
    }
}
