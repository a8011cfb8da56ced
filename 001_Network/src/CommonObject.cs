using UnityEngine;

/// <summary>
/// 常駐オブジェクトの親．
/// The managers that live for the whole run (scene changer, fader, dialog manager, network…)
/// are put under this one object, which survives scene loads.
/// </summary>
public class CommonObject : MonoBehaviour
{
	private static CommonObject		s_instance;

	public static CommonObject Instance
	{
		get {
			if ( s_instance == null ) {
				GameObject obj = new GameObject( "CommonObject" );
				s_instance = obj.AddComponent<CommonObject>();
				DontDestroyOnLoad( obj );
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Puts obj under the common object, keeping its world position.
	/// </summary>
	public void Attach( GameObject obj )
	{
		obj.transform.SetParent( transform, true );
	}
}
