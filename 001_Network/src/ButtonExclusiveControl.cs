//----------------------------------------------------------
// @file  複数のボタンの同時押し制御
//----------------------------------------------------------


using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// ボタンの排他制御.
/// </summary>
internal class ButtonExclusiveControl
{
	// ロックLayer
	public enum Layer
	{
		Global = 0,	// Global : ボタンを全てを制御する場合に使用
		Num,        // 設定用

	}

	private bool[] m_IsLock = new bool[ (int)Layer.Num ];

	private static ButtonExclusiveControl m_Instance = null;

	//***********************************************************************
	// 関数.
	//***********************************************************************

	/// <summary>
	/// ボタンロック.
	/// </summary>
	/// <param name="lyr">
	/// lyr : Layerの種類
	/// </param>
	public bool Lock( Layer lyr = Layer.Global )
	{
		// Returns false if the layer is already locked. The caller must call Unlock, otherwise
		// every later Lock on that layer keeps failing.
		if( m_IsLock[ (int)lyr ] ) { return false; }
		m_IsLock[ (int)lyr ] = true;

		return true;
	}

	/// <summary>
	/// ボタンアンロック.
	/// </summary>
	/// <param name="lyr">
	/// lyr : Layerの種類
	/// </param>
	public void Unlock( Layer lyr = Layer.Global )
	{
		// Unlock takes no ownership check, so any caller can release a lock another caller took.
		m_IsLock[ (int)lyr ] = false;
	}

	/// <summary>
	/// ExclusiveButtonを取得できる.
	/// </summary>
	/// <returns>
	/// ExclusiveButton クラスのポインタ
	/// </returns>
	public static ButtonExclusiveControl GetInstance()
	{
		if( m_Instance == null )
		{
			m_Instance = new ButtonExclusiveControl();
		}

		return m_Instance;
	}

}
