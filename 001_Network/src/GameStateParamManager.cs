using UnityEngine;
using System.Collections.Generic;

//! [Game State Parameters Setting]
public class GameStateParamManager
{
	//! Callback.
	public delegate void CallbackFinish (bool isSuccessAll);

	//! Callback List.
	private static List<CallbackFinish> m_callbackList = new List<CallbackFinish> ();

	/** 
	 * CallbackFinishをセットする
	 * 
	 * @param callback GameStateParamCallbackの引数の関数ポインタ
	 * @return なし
	 */
	public static void AddFinish (CallbackFinish callback)
	{
		// A null callback is ignored, so the list never holds null entries.
		if (callback == null) {
			return;
		}

		// 既に登録済み
		if (m_callbackList.IndexOf (callback) >= 0) {
			// Duplicate registrations are dropped; each callback is kept at most once, so
			// RemoveFinish with Remove clears it fully.
			return;
		}

		m_callbackList.Add (callback);
	}

	/** 
	 * CallbackFinishの関数を退登録する
	 * 
	 * @param なし
	 * @return なし
	 */
	public static void RemoveFinish (CallbackFinish callback)
	{
		m_callbackList.Remove (callback);
	}

	/** 
	 * CallbackFinishのリストをクリアする
	 * 
	 * @param なし
	 * @return なし
	 */
	public static void ClearFinish ()
	{
		m_callbackList.Clear ();
	}
}

//! [ゲーム状態のパラメータ設定]
/**
 * 任意のゲーム状態のパラメータ設定クラス
 * 
 * @param <TData> 制御するデータ
 * @return なし
 */
public class GameStateParam<TData> : GameStateParamManager
	where TData : class
{
	//! Callback.
	public delegate void CallbackSetup (TData value);

	//! 自動設定完了通知
	public event CallbackSetup mOnSetup;
	//! 自動設定確認
	private bool m_isExecute;
	//! 値
	private TData m_value;
	//! 以前値
	private TData m_prevValue;

	/** 
	 * コンストラクタ
	 */
	public GameStateParam ()
	{
		// Goes through the setter, so a fresh instance starts with both value and previous value
		// null.
		ClearData();
	}

	/** 
	 * 自動設定確認のアクセッサ(get/set)
	 * 
	 * @param isExecute 自動設定確認
	 * @return 自動設定確認
	 */
	public bool mIsExecute {
		get {
			return m_isExecute;
		}
		set {
			m_isExecute = value;
		}
	}

	/** 
	 * 値のアクセッサ
	 * 
	 * @param value 値
	 * @return 値
	 */
	public TData mValue {
		get {
			return m_value;
		}
		private set {
			// The old value is saved before the new one is stored, so mPrevValue is always the
			// value from the call before.
			mPrevValue = m_value;
			m_value = value;
			
			if (mOnSetup != null) {
				// Listeners fire on every assignment, even when the new value equals the old one.
				mOnSetup (mValue);
			}
		}
	}

	/** 
	 * 以前値のアクセッサ(get/set)
	 * 
	 * @param prevValue 以前値
	 * @return 以前値
	 */
	public TData mPrevValue {
		get {
			return m_prevValue;
		}
		private set {
			m_prevValue = value;
		}
	}

	/** 
	 * SetupされるListenerを削除する
	 * SetupはDataが変更されたときに自動でCallされます
	 * @param なし
	 * @return なし
	 */
	public void ResetOnSetup ()
	{
		// Drops every listener at once, including ones added by other code.
		mOnSetup = null;
	}

	/** 
	 * データをクリアをする
	 * 
	 * @param なし
	 * @return なし
	 */
	public void ClearData ()
	{
		// データ初期化
		InitialData (null);
	}

	/** 
	 * 前回と今回のデータを初期化
	 * @param value 指定値
	 * @return なし
	 */
	public void InitialData (TData value)
	{
		// 前回と今回が一致
		m_value = value;
		// 値.
		mValue = value;
	}

	/** 
	 * 値を変更する
	 * 
	 * @param value 指定値
	 * @return なし
	 */
	public void UpdateData (TData value)
	{
		// After this call, mPrevValue holds the value that was current before it.
		mValue = value;
	}
}
