/*
 * Shows a team on a court of ten field-player panels and one goalkeeper panel. Awake caches each
 * panel's PlayerPanel, so SetTeamPlayer, SetPlayer, SetPos and UpdateParam all act on those
 * caches. Indexes follow one rule: -1 is the goalkeeper and 0 to 9 are field players.
 */
using UnityEngine;

//! The フィールドプレイヤーマネージャークラス
public class FieldPlayerManager : MonoBehaviour
{

	[Header("コート表示")]
	public GameObject[]			ePlayer = new GameObject[10];						//!< 一般フィールドプレイヤーのパネル
	/// <summary>
	/// Field coordinates are multiplied by this in SetPos, with X mirrored.
	/// </summary>
	public float				ePositionScale	= 20.0f;							//!< フィールドの座標の８０分の１の座標
	[Header("ゴールキーパー表示")]
	public GameObject			eGoalKeeper;										//!< ゴールキーパーのパネル
	public Vector2				eGoalKeeperOffset;									//!< ゴールキーパーのオフセット
	[Header("自陣の位置表示")]
	public bool					mIsOpponentPos;										//!< 現在の位置が相手のフィールド視点かどうか
	public Vector2				eOwnedOffset;										//!< 自陣視点のオフセット
	public Vector2				eOpponentOffset;									//!< 相手陣視点のオフセット

	private PlayerPanel[]		m_fieldPlayer 	= new PlayerPanel[10];				//!< フィールドプレイヤーのパネルクラス
	private PlayerPanel			m_goalKeeper;										//!< ゴールキーパーのパネルクラス


	
	private void Awake()
	{
		// Expects ePlayer to hold ten objects that each carry a PlayerPanel; otherwise this
		// throws.
		for ( int i = 0; i < 10; i++ )
		{
			// 配列に渡しておく
			m_fieldPlayer[i] = ePlayer[i].GetComponent<PlayerPanel>();
		}


		m_goalKeeper = eGoalKeeper.GetComponent<PlayerPanel>();
	}
	
	private void Start()
	{
		// ゴールキーパーのオフセット
		m_goalKeeper.SetPos( eGoalKeeperOffset, false );
	}
	
	/// <summary>
	/// パネル内の選手を設定
	/// </summary>
	public void SetTeamPlayer( Team team )
	{
		// A missing team leaves the panels unchanged. Otherwise mFieldPlayers must have at least
		// ten entries.
		if ( !team ) return;
		FieldPlayer fieldPlayer = null;
		
		for ( int i = 0; i < 10; i++ )
		{
			fieldPlayer = team.mFieldPlayers[i].GetComponent<FieldPlayer>();
			m_fieldPlayer[i].SetPlayer( fieldPlayer, PlayerPanelBase.Category.Invalid, true );
		}
		
		fieldPlayer = team.mGoalKeeper.GetComponent<FieldPlayer>();
		m_goalKeeper.SetPlayer( fieldPlayer, PlayerPanelBase.Category.Invalid, true );
	}

	/// <summary>
	/// 選手情報を再表示
	/// 選手をベンチに揚げたりした際に表示を戻す
	/// </summary>
	public void UpdateParam()
	{
		for ( int i = 0; i < 10; i++ ){
			m_fieldPlayer[i].UpdateParam();
		}
		m_goalKeeper.UpdateParam();
	}

	/// <summary>
	/// 特定選手を入れ替える
	/// </summary>
	/// <param name="_player">入れ替える選手</param>
	/// <param name="_index">-1でゴールキーパー 0 ～9 フィールドプレイヤー</param>
	public void SetPlayer( Player _player, int _index=-1 )
	{
		// Indexes outside -1 to 9 are ignored.
		if( _index==-1 ){
			m_goalKeeper.ResetImage();
			m_goalKeeper.SetPlayer( _player, PlayerPanelBase.Category.Invalid, true );
		}else if( _index>=0 && _index<10){
			m_fieldPlayer[_index].ResetImage();
			m_fieldPlayer[_index].SetPlayer( _player, PlayerPanelBase.Category.Invalid, true );
		}
	}
	
	/// <summary>
	/// 引数で渡されたプレイヤーを移動する
	/// </summary>
	/// <param name="_move">プレイヤーに対する移動先座標</param>
	/// <param name="_end">移動完了時に呼び出す関数を引き渡す</param>
	/// <param name="_anim">アニメーションONOFF</param>
	/// <param name="_index">-1がゴールキーパー、0から9がフィールドプレイヤー</param>
	public void SetPos( Vector2 _move, PlayerPanelBase.OnMoveEndCallback _end, bool _anim, int _index=-1 )
	{
		//! インデックスの値が間違っていれば何も返さない
		if ( !( _index >= -1 && _index <= 9 ) ) return;
		
		if ( _index == -1 )
		{
			m_goalKeeper.SetMoveEndCallback( _end );
			m_goalKeeper.SetPos( _move + eGoalKeeperOffset, _anim );
		}
		else
		{
			// Example: with a scale of 20, (2, 0.5) becomes (-40, 10) before the goalkeeper offset
			// is added, which both branches use.
			Vector2 result	= _move;
			
			// Xを反転してスケールをかける
			result.x *= -ePositionScale;
			result.y *= ePositionScale;
			m_fieldPlayer[_index].SetMoveEndCallback( _end );
			m_fieldPlayer[_index].SetPos( result + eGoalKeeperOffset, _anim );
		}
	}

	/// <summary>
	/// 指定位置に駒を移動（初期化用）
	/// 自陣視点で表示する場合と相手陣視点で表示する場合がある
	/// </summary>
	public void ResetPanelPosition( bool _opponent )
	{
		// The goalkeeper gets the offset with X mirrored. The offset is then divided by the scale
		// so SetPos scales it back, and every field panel lands on the same point. Example: (40,
		// 10) at scale 20 becomes (2, 0.5), and each panel ends at (-40, 10) plus the offset.
		Vector2 offset	= _opponent ? eOpponentOffset : eOwnedOffset;
		
		mIsOpponentPos = _opponent;
		
		// x軸を反転
		offset.x *= -1;
		
		SetPos( offset, null, false );
		
		offset.x *= -1;
		offset /= ePositionScale;
		
		for ( int i = 0; i < 10; i++ )
		{
			SetPos( offset, null, false, i );
		}
	}
	
	// パネルをリセット
	public void ResetPanel()
	{
		for ( int i = 0; i < m_fieldPlayer.Length; i++ )
		{
			m_fieldPlayer[i].Reset();
		}
		
		m_goalKeeper.Reset();
	}

}
