/*
 * Creates on first access a GameObject named after T, adds a T component to it as the shared
 * instance, and hands that object to CommonObject.Instance.Attach; later accesses return the
 * stored instance.
 */
using UnityEngine;

public class BellevoSingletonMonoBehaviour<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
    public static new T Instance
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

    public static new void CreateInstance()
    {
        s_instanceObject = new GameObject(typeof(T).Name);
        s_instance = s_instanceObject.AddComponent<T>();
        CommonObject.Instance.Attach(s_instanceObject);
    }
}
