using UnityEngine;

/// <summary>
/// Adjusts the field of view of the camera on the same object once, at start, so the framing is
/// kept at other screen shapes.
/// </summary>
public class HorizontalFOV : MonoBehaviour
{
		
	// Desired aspect ratio
	private readonly float DEFAULT_RESOLUTION = 1.7777778f;

	// Use this for initialization
	void Start ()
	{
		Camera camera = this.gameObject.GetComponent<Camera> ();
		
		if (camera != null) {
			// make the vertical FOV smaller to match this aspect ratio
			float fov = camera.fieldOfView;
			
			// Scales the FOV by 16:9 over the screen aspect. For example, at 4:3 (1.333) a 60 FOV
			// becomes 60 × 1.7778 / 1.3333 = 80.
			camera.fieldOfView = fov * DEFAULT_RESOLUTION / ((float)camera.pixelWidth / (float)camera.pixelHeight);
		}
	}
}
