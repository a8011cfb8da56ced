/*
 * Runs a scrolling ticker of text messages. Init loads ordered and random message lists for the
 * user's division, CreateMessage builds the play order, and StartAdvertiseTelop arms one message.
 * UpdateAdvertiseTelop, called each frame, steps the message through an intro animation, a pause
 * and a manual slide to the left, then sets up the next message and reshuffles after the last one.
 * PreInit must run before Init and StartAdvertiseTelop, because both restore the text to the
 * position PreInit records.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[Serializable]
public class AdvertiseTelopManager
{
	public Text e_TelopText;
	public Animator e_advertiseTelopAnim;
	public AnimationControler e_advertiseTelopAnimCtrl;

	public TelopManagerConstParam m_telopManagerConstParam = new TelopManagerConstParam();

	private TelopManagerConstParam.STATE m_state;

	private int m_index;				// 現在表示しているテロップの格納場所
	private int m_indexMaxNum;			// Telopの件数
	private float m_waitTime;			// 待機時間
	private float m_endPosX;				// 終了位置

	private Vector2 m_default_pos;

	List<string> m_messages = new List<string>();

	List<string> m_str_random_list = new List<string>();
	List<string> m_str_order_list = new List<string>();

	public void PreInit()
	{
		m_default_pos = e_TelopText.rectTransform.anchoredPosition;
	}

	// 初期化
	public void Init()
	{
		m_state = TelopManagerConstParam.STATE.NONE;	// 状態
		m_index = 0;							// テロップのindex

		m_str_random_list.Clear();
		m_str_order_list.Clear();

		// With no user data both lists stay empty, so CreateMessage produces no messages and
		// StartAdvertiseTelop never starts one.
		UserData data = GameStateManager.mUserData.mValue;
		if ( data != null )
		{
			AdvertiseTextDataManager.GetMessageDataList( data.division_id , ref m_str_random_list , ref m_str_order_list );
		}

		e_TelopText.rectTransform.anchoredPosition = m_default_pos;
	}

	// TELOPを作る
	// ランダムのテロップを分解してばらばらにする
	public void CreateMessage()
	{
		m_messages.Clear();

		foreach( string str in m_str_order_list )
		{
			m_messages.Add( str );
		}

		// ランダム
		List<string> list = new List<string>( m_str_random_list );
		// Picking at random and removing each pick places every random message exactly once, after
		// all the ordered ones, in a new order on each call.
		while( list.Count > 0 )
		{
			int index = UnityEngine.Random.Range( 0 , list.Count );
			m_messages.Add( list[ index ] );
			list.RemoveAt( index );
		}

		m_indexMaxNum = m_messages.Count;
	}

	// 広告テロップを表示開始
	public void StartAdvertiseTelop( int index )
	{
		// Indices at or past the count are ignored, which covers every index when there are no
		// messages.
		if ( index >= m_indexMaxNum )
		{
			// 配列外の指定なので異常
			return;
		}

		// 状態を設定
		m_state = TelopManagerConstParam.STATE.INIT;

		// Textを設定する
		e_TelopText.text = StringTagAnalyzer.TagAnalyze(m_messages[index]);

		e_TelopText.rectTransform.anchoredPosition = m_default_pos;

		// インデックスを保存しておく
		m_index = index;
	}

	// 広告テキスト更新
	public void UpdateAdvertiseTelop()
	{
		switch( m_state )
		{
			case TelopManagerConstParam.STATE.NONE:	
				break;
			case TelopManagerConstParam.STATE.INIT:
				InitAdvertiseTelop();
				break;
			case TelopManagerConstParam.STATE.IN:
				// 出現アニメーション終了判定
				if( e_advertiseTelopAnimCtrl.m_IsFinish )
				{
					e_advertiseTelopAnim.Play( "Wait" );
					m_waitTime = m_telopManagerConstParam.TELOP_WAIT_TIME;
					m_state = TelopManagerConstParam.STATE.WAIT;
				}
				break;
			case TelopManagerConstParam.STATE.WAIT:
				// 一定時間待つ
				m_waitTime -= m_telopManagerConstParam.TELOP_WAIT_TIME * Time.deltaTime;
				// The wait starts at TELOP_WAIT_TIME and loses that same amount per second, so it
				// lasts about one second; a value of 3 drops by 3 each second.
				if( m_waitTime < 0.0f )
				{
					m_state = TelopManagerConstParam.STATE.MOVE;
					// The animator is switched off so it stops driving the text, and the manual
					// move below takes over the position.
					e_advertiseTelopAnim.enabled = false;
				}
				break;
			case TelopManagerConstParam.STATE.MOVE:
				// 終了判定
				if( e_TelopText.rectTransform.anchoredPosition.x < m_endPosX )
				{
					// The end check runs before this frame's step, so the text moves once more
					// before the next message is set.
					m_state = TelopManagerConstParam.STATE.NEXT_SETTING;
				}
				// 移動
				e_TelopText.rectTransform.anchoredPosition -= Vector2.right * m_telopManagerConstParam.TELOP_MOVE_WIDTH * Time.deltaTime;
				break;
			case TelopManagerConstParam.STATE.NEXT_SETTING:
				// 次のTelopをセットする
				m_index++;
				// After the last message the order is rebuilt, which reshuffles the random
				// messages.
				if( m_index >= m_indexMaxNum )
				{
					// 最後までいったので最初に戻る
					// 600ここは最初のダイアログ表示終わって最初に帰った時に
					// ランダムで再生する
					CreateMessage();
					m_index = 0;
				}

				StartAdvertiseTelop( m_index );
				break;
		}
	}

	/// <summary>
	/// Sets the end x to minus the text width minus the end margin: width 800 and margin 50 end the
	/// slide once x drops below -850.
	/// </summary>
	public void InitAdvertiseTelop()
	{
		// 状態を初期化
		m_state = TelopManagerConstParam.STATE.IN;

		// 終了位置
		m_endPosX = 0f - e_TelopText.rectTransform.sizeDelta.x - m_telopManagerConstParam.TELOP_MARGIN_OFFSET_END;

		// アニメーションを有効化
		e_advertiseTelopAnim.enabled = true;

		// アニメーション開始
		e_advertiseTelopAnim.Play( "In" );

		// アニメーション終了フラグを下ろす
		e_advertiseTelopAnimCtrl.m_IsFinish = false;
	}
	/// <summary>
	/// Stops the ticker, re-enables the animator that MOVE switched off, and puts the text back at
	/// its recorded position.
	/// </summary>
	public void EndAdvertiseTelop()
	{
		// 状態を初期化
		m_state = TelopManagerConstParam.STATE.NONE;

		// アニメーションを有効化
		e_advertiseTelopAnim.enabled = true;

		// アニメーションの開始位置へ
		e_advertiseTelopAnim.Play( "Normal" );

		// 座標を初期化
		e_TelopText.rectTransform.anchoredPosition = m_default_pos;
	}

}
