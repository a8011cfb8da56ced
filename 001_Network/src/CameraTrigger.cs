/*
 * Moves the cut-scene camera along a named iTween path when the trigger fires, then decides what
 * the camera looks at. Awake fills the B path and B target from A when they are unset. Start
 * mirrors the camera's yaw and swaps A with B when the cut scene is reversed. OnTriggerEnter
 * caches the CutSceneCamera, and the base class's checks end in afterWaiting. afterWaiting picks A
 * or B from the team and the half, starts the move, applies at most one look mode, and fades the
 * black screen in.
 */
using UnityEngine;
using System.Collections;

public class CameraTrigger : CutSceneTriggerBase
{
	protected string pathName;
	public string cameraPathA; 
	public string cameraPathB; 
	public float speed;
	public iTween.EaseType easeType;
	public bool moveToPath;		// まずはパスの始点に移動するかどうか
	public bool orientToPath = true; 	// パスの移動にカメラの正面を合わせるかどうか
	
	protected CutSceneCamera cutSceneCamera;
	public bool lookAtBall;		// カメラがボールを注視するかどうか
	public bool lookAtShooter;	// カメラがシュートした選手を注視するかどうか
	public bool lookAtTarget;	// カメラがターゲットを注視するかどうか
	protected Transform cameraTarget;
	public Transform cameraTargetA;
	public Transform cameraTargetB;
	
	public bool rotationOn;		// 角度変更を適用（そのカメラがシーン中で注視する場所が明確な時に利用）するかどうか
	public Vector3 rotateTo;	// 変更する角度
	public float rotationTime;
	public iTween.EaseType rotationEaseType;

	protected void Awake()
	{
		// An empty B path name or a missing B target makes B reuse A, so a trigger with only A set
		// uses A in every case.
		if (cameraPathB.Length == 0) {
			cameraPathB = cameraPathA;
		}
		if (cameraTargetB == null) {
			cameraTargetB = cameraTargetA;
		}
	}
	
	override protected void Start()
	{
		base.Start();

		// Negates the yaw, so 30° becomes -30°. It also swaps A with B, so the team/half choice in
		// afterWaiting lands on the opposite side.
		if (cutScene.reverseFlag) {
			Vector3 euler = cutScene.SceneCamera.transform.rotation.eulerAngles;
			euler.y = -euler.y;
			Quaternion rot = Quaternion.Euler(euler);
			cutScene.SceneCamera.transform.rotation		= rot;

			string tempPath = cameraPathA;
			cameraPathA		= cameraPathB;
			cameraPathB		= tempPath;

			Transform targets = cameraTargetA;
			cameraTargetA		= cameraTargetB;
			cameraTargetB		= targets;
		}
	}

	public override IEnumerator OnTriggerEnter(Collider target)
	{
		// Only the first entry acts. cutSceneCamera must be fetched here because afterWaiting,
		// reached through the base coroutine, uses it.
		if (m_isEnter == false) {
			m_isEnter = true;
			cutSceneCamera = cutScene.SceneCamera.GetComponent<CutSceneCamera>();
			StartCoroutine(base.OnTriggerEnter(target));
			yield return true;
		}
	}

	protected override void afterWaiting()
	{
		base.afterWaiting();

		// The player team in the first half, or the other team in the second half, uses A. The
		// other two cases use B. For example, the opposing team in the second half gets A.
		if (cutScene.team == cutScene.theResult.playerTeam) {
			if (cutScene.is2ndHalf == false) {
				pathName	= cameraPathA;
				cameraTarget = cameraTargetA;
			} else {
				pathName	= cameraPathB;
				cameraTarget = cameraTargetB;
			}
		} else if (cutScene.is2ndHalf == false) {
				pathName	= cameraPathB;
				cameraTarget = cameraTargetB;
		} else {
				pathName	= cameraPathA;
				cameraTarget = cameraTargetA;
		}

		if (pathName.Length != 0 && cutScene != null && cutScene.SceneCamera != null) {
			Rigidbody rigb = cutSceneCamera.GetComponent<Rigidbody>();
			// With a Rigidbody, the camera is snapped to the path's first point before the tween
			// starts.
			if (rigb != null) {
				Vector3[] path = iTweenPath.GetPath(pathName);
				cutSceneCamera.gameObject.transform.position = path[0];
			}
			iTween.MoveTo(cutScene.SceneCamera, iTween.Hash("path", iTweenPath.GetPath(pathName), "speed", speed, 
					"easeType", easeType, "movetopath", moveToPath, "orienttopath", orientToPath));

            if (cutScene != null)
            {
                cutScene.ClearParamBoardsAtCameraChange();
            }
		}

		//   Triggerによって処理が増える可能性があるので
		//   ここは変更しないでください
		if (lookAtBall) {	
			// The look modes are checked in order: ball, then shooter, then target (only with a
			// non-null target), then a fixed rotation. Each branch clears the modes it does not
			// use.
			cutSceneCamera.lookAtBall	= true;
			cutSceneCamera.lookAtShooter = false;
			cutSceneCamera.lookAtTarget = false;
		} else {
			cutSceneCamera.lookAtBall	= false;
			if (lookAtShooter) {
				cutSceneCamera.lookAtShooter	= true;
				cutSceneCamera.lookAtTarget = false;
			} else {
				cutSceneCamera.lookAtShooter	= false;
				if (lookAtTarget && cameraTarget != null) {
					cutSceneCamera.lookAtTarget = true;
                    cutSceneCamera.target = cameraTarget;
				} else {
					cutSceneCamera.lookAtTarget = false;
					if (rotationOn) {
						if (cutScene.reverseFlag) {
							// Negates the stored field itself, so each further call under the
							// reverse flag flips the sign again.
							rotateTo.y = -rotateTo.y;
						}
						if (cutScene != null && cutScene.SceneCamera != null) {
							iTween.RotateTo(cutScene.SceneCamera, iTween.Hash("rotation", rotateTo, "time", rotationTime,
								"easeType", rotationEaseType));
						}
					}
				}
			}
		}

		// The fade runs whether or not a path or look mode was applied.
		cutScene.blackScreen.FadeIn();
	}
}
