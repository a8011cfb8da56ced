/*
 * Converts this object's world position to screen coordinates through a camera and caches the
 * result; if no camera is assigned, it looks one up by a fixed scene path.
 */
using UnityEngine;

public class ChangeLineController : MonoBehaviour
{
	public Camera eCamera;

	private bool m_inited = false;

	private Vector3 m_posLine = new Vector3(0f,0f,0f);
	public Vector3 mLinePos
	{
		get
		{
			if (m_inited == false)
			{
				// This is retried on every read until it succeeds. After that, the stored position
				// is returned even if the object or camera later moves.
				m_inited = SetLinePos();
			}
			return m_posLine;
		}
	}

	private bool SetLinePos()
	{
		/// カメラが指定されていない場合
		if (eCamera == null)
		{
			/// カメラを探して格納
			GameObject formation_camera = GameObject.Find("Formation/Camera/Main Camera");
			if (formation_camera == null)
			{
				return false;
			}
			eCamera = formation_camera.gameObject.GetComponent<Camera>( );
			/// 見つからなかった場合
			if(eCamera == null)
			{
				/// falseを返して終了
				return false;
			}
		}
		m_posLine = eCamera.WorldToScreenPoint(base.gameObject.transform.position);
		return true;
	}
}
