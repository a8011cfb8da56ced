using UnityEngine;

namespace Sys
{
    /// <summary>
    /// シングルトンクラス
    /// サンプル使用方法＞
    /// 
    /// public class GLData : Singleton<GLData>
    /// {	
    ///		public int Count;	
    /// }
    ///
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>
        /// 移動しても破棄しない機能　使わないようにしたい。
        /// </summary>
        public bool IsDontDestroy = false;

        /// <summary>
        /// シングルトン生成変数
        /// </summary>
        public static T Instance;

        /// <summary>
        /// オブジェクト開始時最初に呼び出される
        /// </summary>
        void Awake()
        {
            // A second instance is destroyed while the first still has a live GameObject, so
            // Instance keeps pointing at the first one.
            if (Instance != null && Instance.gameObject != null)
            {
                DestroyImmediate(gameObject);

            }
            else
            {
                // Instance is set to this object, the one that survives.
                Instance = this as T;

                if (IsDontDestroy)
                {
                    DontDestroyOnLoad(Instance.gameObject);
                }

                // Constructor runs only on the instance that survives; a destroyed duplicate never
                // reaches it.
                Constructor();
            }
        }

        /// <summary>
        /// コンストラクタ　デストラクタ類の代わり
        /// </summary>
        protected virtual void Constructor() { }

    }
}
