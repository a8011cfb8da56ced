/*
 * Keeps a singleton stack of up to ten GameObjects and lets only the topmost one react to an
 * Escape key press. Update records the press each frame, and screens register with AddList and
 * leave with DeleteList. BackButtonProc ignores the key during fades, network access or loading,
 * and otherwise runs the callback when its object is on top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class BackButtonManager : MonoBehaviour
{
	//*************************************************************************
	/**
	* Constant Numerical value
	**/
	//*************************************************************************
	private static readonly string PREFAB_NAME = "Common/BackButtonManager";

	private static readonly int GAMEOBJECT_LIST_NUM = 10;//---ゲームオブジェクトリスト数

	//*************************************************************************
	/**
	* variable
	**/
	//*************************************************************************

	public delegate void Callback();

	private static BackButtonManager m_instance = null;
	public static BackButtonManager Instance
	{
		get
		{
			// Instantiating the prefab runs Awake, which assigns m_instance, so the same call
			// returns it.
			if( m_instance == null )
			{
				Object prefab = Resources.Load( PREFAB_NAME ) as Object;
				Object endOb = Instantiate( prefab );
			}
			return m_instance;
		}
	}
	private List<GameObject> m_gameObjectList = new List<GameObject>( GAMEOBJECT_LIST_NUM );	// リソースBP

	private GameObject m_oldObj = null; // 初期化完了してないObjectを保持する


	//---Awake
	void Awake()
	{
		if( m_instance == null )
		{
			m_instance = this;
			CommonObject.Instance.Attach( gameObject );
		}
		else
		{
			// A second component is destroyed, so the first one stays the singleton.
			Destroy( this );
		}
	}
	bool m_isKeyDown; // 空打ちされたかどうか

	void Update()
	{
		// Overwritten every frame, so a press that IsBackKey does not consume in that frame is
		// lost.
		m_isKeyDown = Input.GetKeyDown( KeyCode.Escape );
	}

	/**
	* @brief ゲームオブジェクトをリストに追加.
	* @param obj リストに追加するゲームオブジェクト
	* @return 成功ならtrue, 失敗ならfalse
	*/
	public bool AddList( GameObject obj, bool flg = false )
	{
		// flag設定されていたら、初期化が完了してないObjectを、ポインタに持っておく
		if( flg )
		{
			// The parked object is appended right after the next normal AddList, which puts it on
			// top; that append skips the limit and duplicate checks.
			m_oldObj = obj;
			return true;
		}

		//---ゲームオブジェクトリストが上限に達した場合は何もしない.
		if( m_gameObjectList.Count >= GAMEOBJECT_LIST_NUM )
		{
			return false;
		}

		//---リストに含まれている場合は何もしない.
		if( m_gameObjectList.Contains( obj ) )
		{
			return false;
		}

		int prev = m_gameObjectList.Count;

		m_gameObjectList.Add( obj );

		//---ポインタに持っているObjectがあれば、ゲームオブジェクトリストに追加する
		if( m_oldObj != null )
		{
			m_gameObjectList.Add( m_oldObj );
			m_oldObj = null;
		}

		return true;
	}

	/**
	 * @brief ゲームオブジェクトをリストから削除.
	 * @param obj リストから削除するゲームオブジェクト
	 * @return なし
	 */
	public void DeleteList( GameObject obj )
	{
		if( m_gameObjectList.Count <= 0 )
		{
			return;
		}

		//---リストに含まれていない場合は何もしない.
		if( m_gameObjectList.Contains( obj ) == false )
		{
			return;
		}

		int prev = m_gameObjectList.Count;

		m_gameObjectList.Remove( obj );
	}

	/**
	* バックキーが押されているかどうか
	**/
	public bool IsBackKey( GameObject obj )
	{
		if( obj == null )
		{
			return false;
		}

		int count = m_gameObjectList.Count;

		if( count == 0 )
		{
			return false;
		}

		// Only the last element, the newest addition, may take the key.
		GameObject endOb = m_gameObjectList[ count - 1 ];

		if( endOb == obj )
		{
			if( m_isKeyDown )
			{
				// Cleared so any other caller in the same frame sees no press.
				m_isKeyDown = false;
				return true;
			}
		}

		return false;
	}

	/**
	* @brief 終了するとき呼ばれる.
	* @param なし
	* @return なし
	*/
	public void OnApplicationQuit()
	{
		Destroy( this );
	}

	public void BackButtonProc( GameObject obj )
	{
		BackButtonProc( obj, MenuCommon.Instance.OnButtonClickReturn );
	}

	public void BackButtonProc( GameObject obj, Callback callback )
	{
		if( Fader.Instance.IsFade() )
		{
			return;
		}

		if( DialogManager.mInstance.IsNetworkAccess )
		{
			return;
		}

		if( NowLoadingImage.Instance.IsEnable() )
		{
			return;
		}

		if( Instance.IsBackKey( obj ) )
		{
			if( callback != null )
			{
				callback();
			}
		}
	}
}
