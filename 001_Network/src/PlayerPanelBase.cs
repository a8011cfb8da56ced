/*
 * Base behaviour for a player panel: it holds a Player and a category, shows its "Panel" child
 * frame only while a player is set, and plays Pressed or Normal animator states on pointer events.
 * It also moves with an iTween tween that reports completion through a callback, and it can clone
 * itself. A clone records its source in mCopyBase, and ExchangeViewPlayer uses that link to swap
 * players on the source panels when both sides are clones. Subclasses extend setup through the
 * virtual awake, which Unity's Awake forwards to.
 */
using UnityEngine;

/// <summary>
/// 選手パネル管理基底クラス
/// </summary>
public class PlayerPanelBase : MonoBehaviour
{
	public	enum Category{
		Invalid = -1,///ゲーム中状態
		Field,		///フィールド
		Bench,		///ベンチ
		Reserve,	///控え
		ScrollList,	///スクロールリスト
		Icon,		///アイコン
		Drag,		///ドラッグ
		Potential,	///ポテンシャル
		Developement,	///育成
	};										//パネルのカテゴリー

	public	Category				ePanelCategory;		//カテゴリー
	/// <summary>
	/// Tween length in seconds for an animated SetPos.
	/// </summary>
	[RangeAttribute(0.2f,2.0f)]		public	static	readonly float	eMovingTime = 0.7f;	//移動時間
	
	protected	RectTransform	m_rectTrans;
	protected	GameObject		m_framePanel;		//フレーム表示

	protected	Animator		m_panelAnimator;

	protected	Player			m_player;			// 選手情報

	public PlayerPanelBase mCopyBase;

	//移動が終了した時に呼ばれるデリゲート
	public delegate void OnMoveEndCallback();
	protected OnMoveEndCallback m_moveEnd;

	public Player mPlayer
	{
		get{ return m_player; }
		set { m_player = value; }
	}

	/// <summary>
	/// A panel counts as a clone only while mCopyBase is set; OnDestroy clears it.
	/// </summary>
	public bool		IsClone(){
		return mCopyBase != null ? true : false;
	}

	public PlayerPanelBase GetBase(){
		PlayerPanelBase panel;
		
		// Follows one link only: a clone of a clone returns its direct source.
		if(IsClone ()){
			panel = mCopyBase;
			return panel;
		}else{
			return this;
		}
	}

	/// <summary>
	///コピー生成をする
	/// </summary>
	public virtual PlayerPanelBase Clone()
	{
		GameObject cloneObj = GameObject.Instantiate(this.gameObject) as GameObject;
		PlayerPanelBase panel = cloneObj.GetComponent<PlayerPanelBase>();
		if ( panel != null )
		{
			// Links the copy back to this panel; GetComponent returns the first PlayerPanelBase on
			// the copy, which may be a subclass.
			panel.mCopyBase = this;
		}
		return panel;
	}

	void Awake()
	{
		awake();
	}

	private void Start()
	{
		// The Animator is fetched in Start, so pointer calls before Start play nothing.
		m_panelAnimator = this.gameObject.GetComponent<Animator>();
	}

	protected virtual void awake()
	{
		m_rectTrans = this.gameObject.GetComponent<RectTransform>();

		//単一フレーム用
		Transform frameTrans =  transform.Find("Panel");
		if(frameTrans != null)
		{
			m_framePanel = frameTrans.gameObject;
		}
	}

	/// <summary>
	/// End! ゲームを終えるときに呼ばれます
	/// </summary>
	public virtual void finalize()
	{
	}

	/// <summary>
	/// 破棄
	/// </summary>
	protected virtual void OnDestroy()
	{
		m_rectTrans = null;
		m_framePanel = null;

		m_player = null;

		mCopyBase = null;
	}

	//アニメション再生
	public void OnPointerDown()
	{
		if ( m_panelAnimator != null ){
			m_panelAnimator.Play("Pressed");
		}
	}

	//アニメション再生
	public void OnPointerExit()
	{
		if ( m_panelAnimator != null ){
			m_panelAnimator.Play("Normal");
		}
	}

	//プレイヤーの入れ替え
	// ビューのみ入れ替え
	public virtual void ExchangeViewPlayer(PlayerPanelBase _panel)
	{
		if ( _panel == null )
		{
			return;
		}


		// Both panels must be clones to reach the sources; if only one is, the players on these
		// two panels are swapped instead. The other player is saved first because SetPlayer
		// overwrites it.
		if(mCopyBase != null && _panel.mCopyBase != null)
 		{
			//コピー
			PlayerPanelBase panel = _panel.mCopyBase;
			Player player = panel.m_player;
			panel.SetPlayer( m_player, Category.Invalid,true);
			mCopyBase.SetPlayer(player, Category.Invalid,true);
		}else{
			//オリジナル
			Player player = _panel.m_player;
			_panel.SetPlayer( m_player, Category.Invalid,true );
			this.SetPlayer (player, Category.Invalid,true);
		} 
	}

	public void Disp(bool _disp)
	{
		if ( m_framePanel != null ){
			m_framePanel.SetActive(_disp);

			if ( m_panelAnimator != null && _disp ){
				// 表示したら、アニメーションをノーマルに戻す
				m_panelAnimator.Play("Normal");
			}
		}
	}

	/// <summary>
	/// データのセット
	/// </summary>
	public virtual void SetPlayer(Player _player, Category _category = Category.Invalid, bool isDisp = true)
	{
		// Category.Invalid keeps the current category, so swaps never change it.
		if ( _category != Category.Invalid )
		{
			ePanelCategory = _category;
		}

		m_player = _player;

		if(isDisp)
		{
			// A null player hides the frame; isDisp false leaves visibility alone.
			Disp(m_player != null? true : false);
		}
	}

	//位置を変更する（アニメアリで）
	public virtual void SetPos(Vector2 _pos, bool _anim = false)
	{
		if(!_anim)
		{
			// Stops a running move tween so it cannot pull the panel away after the jump; MoveEnd
			// then fires at once.
			iTween.Stop(this.gameObject,"move");
			m_rectTrans.localPosition = _pos;
			MoveEnd();
		}else{
			// iTween calls MoveEnd by name on this object when the tween ends, moving in local
			// coordinates.
			iTween.MoveTo(this.gameObject, iTween.Hash(
				"x", _pos.x, "y", _pos.y,
				"time", eMovingTime,
				"easeType", iTween.EaseType.easeInOutQuad,
				"oncomplete", "MoveEnd",
				"oncompletetarget", this.gameObject,
				"islocal", true
			));
		}
	}

	/// <summary>
	/// 動きが終了
	/// </summary>
	protected void MoveEnd()
	{
		if ( m_moveEnd != null )
		{
			m_moveEnd();
		}
	}

	/// <summary>
	/// 動きが終了の通知処理をセット
	/// </summary>
	public void	SetMoveEndCallback( OnMoveEndCallback end )
	{
		// Holds a single callback; a new one replaces the old, and null turns notification off.
		m_moveEnd = end;
	}
}
