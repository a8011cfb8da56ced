/*
 * Drives the camera with iTweenEvent components copied from a path object instead of a named path.
 * Start lets B fall back to A and swaps them under the reverse flag. After the base class's
 * checks, afterWaiting picks the path object by team and half and destroys every iTweenEvent and
 * iTween already on the camera. It then adds one event per source event, each taking that event's
 * type and Values. Finally the trigger deactivates itself and fades the black screen in.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// カメラパラメータの調整はTweenEventで行われる（パスを使用しない）シーン用トリガー
/// </summary>
public class CameraTweenEventTrigger : CutSceneTriggerBase
{
	public GameObject eCamera;		///< 調整を行うカメラ
	public GameObject cameraPathA;	///< 敵側の場合に利用するパスを持ったGameObject
	public GameObject cameraPathB;	///< 味方側の場合に利用するパスを持ったGameObject

	/// <summary>
	/// 調整時に注視するオブジェクトの指定
	/// </summary>
	public enum LookTarget
	{
		None,			///< 何も注視しない
		Initiator,		///< ゲーム起動者
		LastPasser,		///< ボールを渡していたプレイヤー
		Shooter,		///< シュートを打ったプレイヤー
	}

	public LookTarget eLookTarget;	///< 調整時に注視するオブジェクト
	
	override protected void Start()
	{
		base.Start();
		if (cameraPathB == null) {
			cameraPathB = cameraPathA;
		}

		if (cutScene.reverseFlag) {
			GameObject temp = cameraPathA;
			cameraPathA		= cameraPathB;
			cameraPathB		= temp;
		}
	}

	/// <summary>
	/// 衝突判定に利用されるBoxColliderのTriggerに入ったときの動作
	/// </summary>
	/// <param name="target">Target.</param>
	public override IEnumerator OnTriggerEnter(Collider target)
	{
		if (m_isEnter == false) {
			m_isEnter = true;
			StartCoroutine(base.OnTriggerEnter(target));
			yield return true;
		}
	}

	protected override void afterWaiting()
	{
		base.afterWaiting();

		GameObject thePath;
		// Same choice as the named-path trigger: the player team in the first half, or the other
		// team in the second half, takes A.
		if (cutScene.team == cutScene.theResult.playerTeam) {
			if (cutScene.is2ndHalf == false) {
				thePath = cameraPathA;
			} else {
				thePath = cameraPathB;
			}
		} else if (cutScene.is2ndHalf == false) {
			thePath = cameraPathB;
		} else {
			thePath = cameraPathA;
		}

		// Destroy takes effect at the end of the frame, so the old events and tweens stay until
		// then.
		iTweenEvent[] olds = eCamera.GetComponents<iTweenEvent>();
		for (int i = 0; i < olds.Length; i++) {
			Destroy(olds[i]);
		}
		iTween[] olds2 = eCamera.GetComponents<iTween>();
		for (int i = 0; i < olds2.Length; i++) {
			Destroy(olds2[i]);
		}

		if (thePath != null) {
			iTweenEvent[] evs = thePath.GetComponents<iTweenEvent>();
			Rigidbody rigb = eCamera.GetComponent<Rigidbody>();
			for (int op = 0; op < evs.Length; op++) {
				iTweenEvent camEv = eCamera.AddComponent<iTweenEvent>();
				camEv.type = evs[op].type;
				// Only an undelayed MoveTo on a camera with a Rigidbody snaps the camera to the
				// first point of the path whose name is stored under "path".
				if (rigb != null && camEv.type == iTweenEvent.TweenType.MoveTo && evs[op].delay == 0) {
					foreach (System.Collections.Generic.KeyValuePair<string, object> pair in evs[op].Values) {
						if (pair.Key == "path") {
							Vector3[] path = iTweenPath.GetPath((string)pair.Value);
							eCamera.transform.position = path[0];
						}
					}
				}
				// The transform is written into the source event's own Values, so on later calls
				// that key is no longer null and is not refilled.
				if (eLookTarget != LookTarget.None && evs[op].Values.ContainsKey("looktarget")  && evs[op].Values["looktarget"] == null) {
					evs[op].Values["looktarget"] = GetLookTargetTransform();
				}
				camEv.Values = evs[op].Values;
			}

            if (cutScene != null)
            {
                cutScene.ClearParamBoardsAtCameraChange();
            }
		}

		// Deactivating the object stops its FixedUpdate, and together with m_isEnter it prevents a
		// second run.
		this.gameObject.SetActive(false);

		cutScene.blackScreen.FadeIn();
	}

	Transform GetLookTargetTransform()
	{
		switch(eLookTarget){
		case LookTarget.Initiator:
			return cutScene.initiator.transform;
		case LookTarget.LastPasser:
			return cutScene.lastPasser.transform;
		case LookTarget.Shooter:
			return cutScene.shooter.transform;
		default:
			// Reached only for None, which afterWaiting never passes here.
			return cutScene.theBall.transform;
		}
	}
}
