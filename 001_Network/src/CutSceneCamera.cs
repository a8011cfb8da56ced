/*
 * Turns the cut scene camera toward the ball, the shooter or the target, in LateUpdate normally or
 * in FixedUpdate when isFixed is set.
 */
using UnityEngine;

public class CutSceneCamera : MonoBehaviour {

    public CutScene cutScene;

    public bool lookAtBall;

    public bool lookAtShooter;

    public bool lookAtTarget;

    public GameObject ball;

    private Transform shooter;

    public Transform target;

    public bool isFixed;

    /// <summary>
    /// The shooter is cached once here, so a shooter assigned to the cut scene later is not picked
    /// up.
    /// </summary>
    void Start() {
        if (cutScene.shooter != null) {
            shooter = cutScene.shooter.transform;
        }
    }

    void LateUpdate() {
        if (isFixed) {
            return;
        }
        // When several flags are set, each LookAt overrides the one before it, so the target wins
        // over the shooter and the shooter wins over the ball.
        if (lookAtBall) {
            this.gameObject.transform.LookAt(ball.transform);
        }
        if (lookAtShooter) {
            this.gameObject.transform.LookAt(shooter);
        }
        if (lookAtTarget && target != null) {
            this.gameObject.transform.LookAt(target);
        }
    }

    void FixedUpdate() {
        if (!isFixed) {
            return;
        }
        if (lookAtBall) {
            this.gameObject.transform.LookAt(ball.transform);
        }
        if (lookAtShooter) {
            this.gameObject.transform.LookAt(shooter);
        }
        if (lookAtTarget && target != null) {
            this.gameObject.transform.LookAt(target);
        }
    }
}
