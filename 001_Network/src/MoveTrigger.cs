/*
 * Moves, rotates and animates the first object to enter the trigger. OnTriggerEnter records that
 * object and starts the base trigger coroutine. afterWaiting then starts an iTween move along the
 * named path and an additive rotation, but only for a target with a box or sphere collider and a
 * Rigidbody. It then starts coroutines for animation, commentary and parameter display. In reverse
 * cut playback, the rotation's y amount is negated and an alternate animation can be used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveTrigger : PlayerTriggerBase
{
	public		string					pathName;
	public		bool					animationPlay;
	public		bool					useReverseAnimation;
	public		PlayerAvatar.AnimationId animationID;
	public		PlayerAvatar.AnimationId revAnimationID;
	public		float					revAnimWait;
	public		float					crossFadeTime;
	public		float					speed;
	public		iTween.EaseType			easeType;
	public		bool					moveToPath;
	public		bool					orientToPath= true;
	
	public		bool					rotationOn;
	public		Vector3					rotateTo;
	public		float					rotationTime;
	public		iTween.EaseType			rotationEaseType;
	public		iTween.LoopType			loop;


	/// <summary>
	/// A negative value sends no look-ahead time to iTween; zero or more is added to the MoveTo
	/// hash, e.g. 0.5 adds "looktime", 0.5.
	/// </summary>
	public		double					m_LookTime	= -1;

	void Start() {
		base.Start();
	}


	/// <summary>
	/// True only with a BoxCollider or SphereCollider plus a Rigidbody; a target with only a
	/// CapsuleCollider and a Rigidbody returns false, so no move or rotation starts for it.
	/// </summary>
	bool CheckColliderAndRigidBody( GameObject target )
	{
		//Rigidbody と Collider がセットになっていることを確認。
		//どちらか足りていなかったら、Moveトリガーなどのプログラムで何かしら弊害がでるので、それを防ぐ意味
		BoxCollider		col			= target.GetComponent<BoxCollider>( );
		SphereCollider	col2		= target.GetComponent<SphereCollider>( );
		Rigidbody		rigidBody	= target.GetComponent<Rigidbody>();
		
		if( (col == null && col2 == null) || rigidBody == null )
			return false;
		
		return true;
	}
	
	
	//トリガーと接していた時、何をするか
	public override IEnumerator OnTriggerEnter( Collider target )
	{
		// Only the first entry is acted on; nothing in this class clears m_isEnter, so later
		// entrants never replace m_targetObj.
		if( m_isEnter == false )
		{
			m_isEnter = true;

			m_targetObj = target.gameObject;
			StartCoroutine( base.OnTriggerEnter( target ) );
			
			yield return true;
		}
	}
	
	
	//カットイベントの後に、何かするか
	protected override void afterWaiting()
	{
		base.afterWaiting();
		// When the base step set mIsReturnBreak, nothing below starts: no movement, animation or
		// display.
		if( mIsReturnBreak )
			return;

        canStart = false;
		
		// An empty pathName skips only the move; rotation and animation below can still run.
		if( pathName.Length > 0 && m_targetObj != null && CheckColliderAndRigidBody( m_targetObj ) )	//移動させる軌道が設定されていたら
		{
			//パスに沿って移動させる
			if  (m_LookTime < 0 ) {
                iTween.MoveTo( m_targetObj, iTween.Hash ( "path", iTweenPath.GetPath( pathName ),
                                                          "speed", (float)speed,
                                                          "easetype", easeType,
                                                          "movetopath", moveToPath,
                                                          "orienttopath", orientToPath ) );
			}
			else {
				iTween.MoveTo( m_targetObj, iTween.Hash ( "path", iTweenPath.GetPath( pathName ),
				                                         "speed", (float)speed,
		                                                 "easetype", easeType,
		                                                 "movetopath", moveToPath,
		                                                 "orienttopath", orientToPath,
		                                                 "looktime", m_LookTime ) );
			}
		}
		
		//回転オプションが設定されていたら
		if( rotationOn && m_targetObj != null && CheckColliderAndRigidBody( m_targetObj ) )
		{
			if( cutScene.reverseFlag == true )	//カットを逆再生している時は、回転方向を逆にする
				rotateTo.y *= -1.0f;
            iTween.RotateAdd( m_targetObj, iTween.Hash("amount", rotateTo, "time", rotationTime, "easetype", rotationEaseType, "looptype", loop) );
		}
		
		if( animationPlay && m_targetObj != null )
			StartCoroutine( PlayAnimation( m_targetObj ) );
		
		if( m_targetObj != null )
			StartCoroutine( ShowCommentary( ) );
		
		if( m_targetObj != null )
			StartCoroutine( ShowParameter( m_targetObj ) );	//パラメーターを表示
	}
	
	
	//指定したアニメーションを再生させる
	private IEnumerator PlayAnimation( GameObject target )
	{
		// In reverse playback with useReverseAnimation set, it waits revAnimWait seconds if that
		// is positive, then plays revAnimationID instead.
		if ( cutScene.reverseFlag == true )	//カットを逆再生している時は
		{
			if( useReverseAnimation == true )	//逆再生用のアニメーションを使うオプションが設定されているか
			{
				if( revAnimWait > 0.0f )		//待ち時間が設定されていたら
					yield return new WaitForSeconds( revAnimWait );
				
				animationID = revAnimationID;
			}
		}
		
		if( target != null )
		{
			PlayerAvatar.AvatarController avatarController = target.GetComponentInChildren<PlayerAvatar.AvatarController>();
			// With no AvatarController in the target's children, a legacy Animation clip is
			// cross-faded by the id's label.
			if (avatarController == null) {
				target.GetComponentInChildren<Animation>( ).CrossFade( animationID.GetLabel(),crossFadeTime );
			}
			else {
				avatarController.CrossFadeAnimation(animationID,crossFadeTime);
			}
			yield return true;
		}
	}
}
