/*
 * Scrolls a notice message across a Text as a looping banner, driven by a state machine. It is a
 * plain serializable class, so its owner must call Update each frame, and the banner does not
 * advance while paused. SetNoticesTelopMessage stores the tag-processed message, clears the banner
 * when the message changes or becomes empty, and starts it when a name Text is given. From there
 * the states run INIT, IN, WAIT and MOVE, then return to INIT after the text scrolls off. Exit
 * restores the start position and shows the name Text again.
 */
using UnityEngine;

[System.Serializable]
public class CompulsoryNoticesTelopManager
{
	public UnityEngine.UI.Text	e_TelopText = null;
	public Animator e_Anim = null;				//テロップアニメーションコントローラ
	public AnimationControler e_AnimCtrl = null;	//アニメーション完了取得用
	
	public TelopManagerConstParam m_telopManagerConstParam = new TelopManagerConstParam();		//テロップ定数
	
	TelopManagerConstParam.STATE m_state = TelopManagerConstParam.STATE.NONE;	//テロップ状態管理
	
	private Vector2 m_defaultPos;	//テロップ初期位置
	private float m_waitTime;		//テロップ待ち時間
	private float m_endPosX;		//テロップ移動の限界位置
	
	//.めんどくさいで生データとってる
	private UnityEngine.UI.Text m_clubName = null; //.オーナープロフィールリンク用
	
	private string m_noticeTelopMessage;	//.お知らせ

	private bool m_isFirstInit = false;
	private bool m_isPause = false;

	//----------------------------------------.
	// 初期化
	//----------------------------------------.
	public void Init()
	{
		m_state = TelopManagerConstParam.STATE.NONE;
		
		FirstInit();
		e_TelopText.enabled = true;
	}
	
	void FirstInit()
	{
		// Captures the start position only once, so later Init calls made after scrolling keep the
		// original spot.
		if( m_isFirstInit )return;
		m_defaultPos = e_TelopText.rectTransform.anchoredPosition;
		m_isFirstInit = true;
	}

	public bool IsPause()
	{
		return m_isPause;
	}
	public void Pause( bool isPause )
	{
		m_isPause = isPause;
	}

	public void ReStart()
	{
		// While paused this only resumes; otherwise it restarts from the beginning with the name
		// Text saved by the last Start.
		if( m_isPause ){
			Pause( false );
		}
		else{
			Init();
			Start( m_clubName );
		}
	}
	
	public void Exit()
	{
		m_state = TelopManagerConstParam.STATE.NONE;
		
		// MOVE disables the animator, so it is re-enabled here before returning to the Normal
		// state.
		e_Anim.enabled = true;
		e_Anim.Play( "Normal" );
		e_TelopText.rectTransform.anchoredPosition = m_defaultPos;
		
		if( m_clubName )m_clubName.enabled = true;
		e_TelopText.enabled = false;

		m_isPause = false;
	}
	
	//----------------------------------------.
	//.テロップ内容セット
	//----------------------------------------.
	//.str == お知らせ
	public void SetNoticesTelopMessage( string str, UnityEngine.UI.Text club_name = null )
	{
		string oldStr = m_noticeTelopMessage;
		
		//.お知らせ
		if( !string.IsNullOrEmpty( str ) ){
			m_noticeTelopMessage = StringTagAnalyzer.TagAnalyze( str );
		}
		else {
			m_noticeTelopMessage = null;
		}
		
		//.一度表示した後に、何も表示しない場合は一旦消しておこう
		//.何か違う内容を表示する場合は、とりあえず消しておこう
		if( m_noticeTelopMessage == null || m_noticeTelopMessage != oldStr ) Exit();
		
		
		//.表示から更新を行うと消されてしまい、アニメーションが再生されない
		//.表示中の更新では呼ばない 
		if( club_name != null && m_noticeTelopMessage != null ){
			// Restarts on a new message, or on the same message when the banner is idle and its
			// text is visible.
			if( m_noticeTelopMessage != oldStr || ( m_state == TelopManagerConstParam.STATE.NONE && this.e_TelopText.gameObject.activeInHierarchy ) )
			{
				Init();
				Start( club_name );
			}
		}
	}
	
	//----------------------------------------.
	//.テロップ開始
	//----------------------------------------.
	public void Start( UnityEngine.UI.Text club_name )
	{
		//.テキストがないなら
		if( m_noticeTelopMessage == null ){
			e_TelopText.enabled = false;
			return;
		}

		// ポーズ中ならポーズ解除のみ
		if( m_isPause )
		{
			Pause( false );
			return;
		}
		
		m_state = TelopManagerConstParam.STATE.INIT;
		e_TelopText.enabled = true;
		
		//.テロップ内容
		e_TelopText.text = m_noticeTelopMessage;
		
		//.テロップ初期位置
		e_TelopText.rectTransform.anchoredPosition = m_defaultPos;

		// Kept so that initProc can hide it during the banner and Exit or ReStart can use it
		// later.
		m_clubName = club_name;
	}
	
	//----------------------------------------.
	//.テロップ更新
	//----------------------------------------.
	public void Update()
	{
		// ポーズ中なら中断
		if( m_isPause ) return;
		
		switch( m_state )
		{
		case TelopManagerConstParam.STATE.NONE:
			break;
			
		case TelopManagerConstParam.STATE.INIT:
			initProc();
			break;
			
		case TelopManagerConstParam.STATE.IN:
			inProc();
			break;
		case TelopManagerConstParam.STATE.WAIT:
			waitProc();
			break;

		case TelopManagerConstParam.STATE.MOVE:
			moveProc();
			break;
		}
	}

	private void initProc()
	{
		m_state = TelopManagerConstParam.STATE.IN;
		
		//.テロップ流す
		m_endPosX = 0f - ( e_TelopText.rectTransform.sizeDelta.x + m_telopManagerConstParam.TELOP_MARGIN_OFFSET_END );
		
		e_Anim.enabled = true;
		e_Anim.Play( "TelopIn" );
		// Cleared so that inProc waits for this intro to finish and not a previous one.
		e_AnimCtrl.m_IsFinish = false;
		
		//.オーナー画像とかはここで非表示にしとく
		if( m_clubName )m_clubName.enabled = false;
	}

	private void inProc()
	{
		if( e_AnimCtrl.m_IsFinish ){
			e_Anim.Play( "TelopWait" );
			m_waitTime = m_telopManagerConstParam.TELOP_WAIT_TIME;
			m_state = TelopManagerConstParam.STATE.WAIT;
		}
	}

	private void waitProc()
	{
		m_waitTime -= m_telopManagerConstParam.TELOP_WAIT_TIME * Time.deltaTime;
		if( m_waitTime < 0.0f ){
			m_state = TelopManagerConstParam.STATE.MOVE;
			// The animator is stopped before MOVE, where the script shifts the position itself.
			e_Anim.enabled = false;
		}
	}

	private void moveProc()
	{
		// Once past the end, the text snaps back and INIT replays the intro, so the banner repeats
		// until Exit.
		if( e_TelopText.rectTransform.anchoredPosition.x < m_endPosX ){
			m_state = TelopManagerConstParam.STATE.INIT;	//.ループ
			e_TelopText.rectTransform.anchoredPosition = m_defaultPos;
			return;
		}
		
		// Moves left by TELOP_MOVE_WIDTH units per second, scaled by the frame time.
		e_TelopText.rectTransform.anchoredPosition -= ( Vector2.right * m_telopManagerConstParam.TELOP_MOVE_WIDTH * Time.deltaTime );
	}
}
