/*
 * Each frame, edit mode included, turns toward interest, using roll's up direction.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SICamera : MonoBehaviour
{
	public Transform interest;
	public Transform roll;

	void Update ()
	{
		transform.LookAt (interest, roll.up);
	}
}
