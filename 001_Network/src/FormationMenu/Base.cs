using UnityEngine;

namespace FormationMenu
{
	//------------------------------------------------------------------------------
	// フォーメーション画面のメニュー基底
	//------------------------------------------------------------------------------
	// A menu of the formation scene asks to leave by setting mNext; FormationScene reads it while
	// the menu is touchable, then clears it with ResetNext.
	public class Base : MonoBehaviour
	{
		/// <summary>
		/// Menus and exits of the formation scene. FORMATION is the only menu slot; a request of
		/// 5 or below that is not an exit of its own opens the stockyard (the club house).
		/// ForceEnd accepts IAP through BACK.
		/// </summary>
		public enum STATE
		{
			INVALID = -1,
			FORMATION = 0,		// フォーメーション編集
			IAP,				// ショップ
			CLUBHOUSEEND,		// 部室へ
			GAMEEND,			// 試合開始
			END,				// 終了
			GAMESTOPEND,		// 試合中断
			GIVEUPEND,			// 棄権
			BACK,				// 戻る
			MAX,
		}

		private STATE	m_next = STATE.INVALID;
		private bool	m_touchable = false;

		/// <summary>
		/// 次の状態（INVALID で要求なし）
		/// </summary>
		public STATE mNext
		{
			get { return m_next; }
			protected set { m_next = value; }
		}

		/// <summary>
		/// 操作可能か
		/// </summary>
		public bool mTouchable
		{
			get { return m_touchable; }
			set { m_touchable = value; }
		}

		void Awake()
		{
			awake();
		}

		/// <summary>
		/// Unity の Awake から呼ぶ．サブクラスで拡張
		/// </summary>
		public virtual void awake()
		{
			m_next = STATE.INVALID;
			m_touchable = false;
		}

		/// <summary>
		/// メニュー表示時
		/// </summary>
		public virtual void Init()
		{
		}

		/// <summary>
		/// メニュー終了時
		/// </summary>
		public virtual void Exit()
		{
		}

		/// <summary>
		/// 要求を消す
		/// </summary>
		public void ResetNext()
		{
			m_next = STATE.INVALID;
		}
	}
}
