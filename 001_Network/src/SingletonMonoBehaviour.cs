using UnityEngine;

//使い方
//	MonoBehaviourを継承したクラスを作成する。
//	次のように宣言する。
//	public sealed class クラス名 : BellevoSingletonMonoBehaviour<クラス名>




public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// The instance.
	/// </summary>
	protected static T s_instance = null;
	protected static GameObject s_instanceObject = null;

	/// <summary>
	/// Gets the instance, creating it when it does not exist yet.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (s_instance == null)
			{
				CreateInstance();
			}
			return s_instance;
		}
	}

	public static void CreateInstance()
	{
		// The object is named after T.
		s_instanceObject = new GameObject(typeof(T).Name);
		s_instance = s_instanceObject.AddComponent<T>();
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		if (s_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		// AddComponent runs Awake before s_instance is assigned, so the created object gets here
		// and survives scene loads. Once s_instance is set, any later copy destroys itself.
		s_instance = this as T;
		s_instanceObject = gameObject;
		DontDestroyOnLoad(gameObject);
	}
}
