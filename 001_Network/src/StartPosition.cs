/*
 * Draws a unit cube gizmo in gizmoColor at this object's position.
 */
using UnityEngine;

public class StartPosition : MonoBehaviour
{
	public Color gizmoColor;

	void OnDrawGizmos()
	{
		Gizmos.color = gizmoColor;
		Gizmos.DrawCube(transform.position, new Vector3(1.0f, 1.0f, 1.0f));
	}
}
