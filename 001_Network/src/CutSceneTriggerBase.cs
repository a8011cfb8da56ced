using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// カットシーンを発生させるトリガーとなるオブジェクトの基底クラス
/// </summary>
public abstract class CutSceneTriggerBase : Triggers
{
	protected bool canStart;

	//   以前はBoxColliderの色を変えていたが殆ど見ないので今後はギズモの色はここで設定
	public Color gizmoColor;	///< ギズモで表示する色指定

	//   前のカメラワークからのチェックを行う場合に利用
	//   以下のuseFlagとセットで使用する
	public CutScene.Progress whenStart;				///< before use flag

	//   特定のシーン間（始点と終点など）で、あるシーンの勝敗状態によって利用するかどうかを決める
	public FinishPattern.Result levelOfSuccess;		///< この勝利状態でなければ、TriggerでシーンをOnにしない
	public bool ignoreLevelOfSuccess;				///< 真なら勝利状態のチェックを行わない
	public bool reverseTheFlag;						///< 指定したパスの利用切り替えが逆になるので、その対策として

	// Trigger発生フラグだけでなく、カメラワークを都度指定した進行状況チェックもカメラワーク適用にしたいという要望が出てきました
	// ↓のWaitStart関数は、以下の2つのパラメータで使用する待機処理を行う
	public bool useFlag;						///< 進行状況チェックを行う時に利用する
	public float waitTime;						///< チェック成功後待つ時間
	
	protected bool mIsReturnBreak;				///< Triggerからそのまま抜けてOnTriggerEnterを抜けるフラグ

	protected CutSceneTriggerBase() : base()
	{}
	

	/// <summary>
	/// 利用するCutSceneコンポーネントを取得
	/// </summary>
	virtual protected void Start()
	{
		// Only one CutScene is expected in the scene; subclasses must call this before using
		// cutScene.
		cutScene = (CutScene)FindObjectOfType(typeof(CutScene));
	}


	/// <summary>
	/// カメラワーク開始に必要なチェックを行う
	/// チェック完了後に子にて実装しているafterWaiting()が呼ばれる
	/// </summary>
	/// <param name="target">Target.</param>
	virtual public IEnumerator OnTriggerEnter(Collider target)
   	{
		m_targetObj	= target.gameObject;

		// A failed result check only sets mIsReturnBreak; the camera work is never started.
		if (CheckLevelOfSuccess() == false) {
			mIsReturnBreak = true;
		} else {
			// With no progress check and a zero wait, the camera work starts at once; otherwise
			// FixedUpdate starts it later.
			if (useFlag == false && waitTime == 0f) {
				afterWaiting();
			} else {
				//   シーン開始から規定時間待つ処理を行う
				m_waitStart	= true;
			}
		}
		yield return true;
	}
	
	/// <summary>
	/// シーン遷移のタイミングを待つ
	/// </summary>
	/// <returns>The go sign.</returns>
	protected IEnumerator WaitForGoSign()
	{
		// Polls once per frame until the cut-scene progress equals whenStart.
		while( !canStart ){
			if( cutScene.progress == whenStart ){
				canStart = true;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Raises the draw gizmos event.
	/// </summary>
   	protected void OnDrawGizmos()
   	{
		// Requires a BoxCollider on the same object; the gizmo is drawn at the collider size,
		// centred on the transform.
		Vector3 sc = gameObject.GetComponent<BoxCollider>().size;
		
		Gizmos.color = gizmoColor;
		Gizmos.DrawCube( transform.position, sc );
   	}

	/// <summary>
	/// カメラシーンでターゲットにされたプレイヤーの勝敗状態を検査する
	/// </summary>
	/// <returns><c>true</c>, if level of success was checked, <c>false</c> otherwise.</returns>
	protected bool CheckLevelOfSuccess()
	{
		if (ignoreLevelOfSuccess == false) {
			// この場合trueなら勝利状態が自分と違うということになる
			if (reverseTheFlag == false && cutScene.levelOfSuccess != levelOfSuccess) {
				return false;
				// この場合trueなら勝利状態が自分と同じということになる
			} else if (reverseTheFlag == true && cutScene.levelOfSuccess == levelOfSuccess) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 進行状況チェック
	/// </summary>
	protected void FixedUpdate(){
		if (m_waitStart) {
			// With useFlag set, the wait timer counts only after the progress has reached
			// whenStart.
			if (useFlag && canStart == false) {
				if( cutScene.progress != whenStart ) return;
				canStart = true;
			}
			
			// The timer accumulates in fixed steps, so for example a waitTime of 0.5 with 0.02 s
			// steps fires on the 25th step.
			m_nowWaitTime += Time.fixedDeltaTime;
			if( m_nowWaitTime >= waitTime ){
				afterWaiting();
				// Clearing the flag means afterWaiting runs once; the timer is not reset.
				m_waitStart = false;
			}
		}
	}

	/// <summary>
	/// カメラワーク開始に更に条件が必要な場合、このメソッドをオーバーライドして判定を行う
	/// </summary>
	protected virtual void afterWaiting(){}

	protected bool m_isEnter;
	private bool	m_waitStart = false; 	///< カメラワーク開始すべきかどうか
	private float	m_nowWaitTime;		///< カメラワーク開始後、規定時間待った時間

	protected GameObject m_targetObj;	///< カメラワークがターゲットとした物
}
