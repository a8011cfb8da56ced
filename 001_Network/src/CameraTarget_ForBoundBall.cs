/*
 * Keeps this object on the ball's x and z each frame, with its height held at no less than 1.
 */
using UnityEngine;


public class CameraTarget_ForBoundBall : MonoBehaviour
{
	public GameObject ball;
	private float Y = 1.5f;
	
	private void Update()
	{
		Y = ball.transform.position.y > 1f ? ball.transform.position.y : 1f;
		
		transform.position = 
			new Vector3(ball.transform.position.x, 
			            Y,
			            ball.transform.position.z);
	}
	
}
