using UnityEngine;
using UnityEngine.UI;

using System;

/// <summary>
/// ChoiceWindow that reports choices through a callback and can stay open after a choice.
/// </summary>
public class CustomChoiceWindow : ChoiceWindow 
{
	private Action<int> m_selectIndexCallback = null;
	private Action m_closeCallback = null;

	private bool m_flagForceClose = true;

	public override void Select( int index )
	{
		m_selectedIndex = index;
		// With force-close off the window stays open; the callback still runs either way, after
		// closing when force-close is on.
		if( m_flagForceClose ) closeWindow();

		OnSelect( index );
	}

	/// <summary>
	/// 項目選択のコールバック
	/// </summary>
	/// <param name="index">選択したインデックス番号.</param>
	public void OnSelect( int index )
	{
		if( m_selectIndexCallback != null ) m_selectIndexCallback( index );
	}

	/// <summary>
	/// 強制的に閉じることが出来る
	/// </summary>
	public void ForceClose()
	{
		// The close callback runs only here, not on a choice or the close button.
		if( m_closeCallback != null ) m_closeCallback(); 
		closeWindow();
	}

	/// <summary>
	/// <c>Select</c> を処理した後に <c>closeWindow</c> を呼ぶかどうかを設定する
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public void SetForceCloseEnabled( bool b )
	{
		m_flagForceClose = b;
	}

	/// <summary>
	/// 項目選択時のコールバックを登録する
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void SetSelectIndexCallback( Action<int> callback )
	{
		m_selectIndexCallback = callback;
	}

	public void SetCloseCallback( Action callback )
	{
		m_closeCallback = callback;
	}
}
