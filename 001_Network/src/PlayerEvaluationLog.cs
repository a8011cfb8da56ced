using UnityEngine;

public class PlayerEvaluationLog : MonoBehaviour {

	/// <summary>
	/// 監督･プレイヤーの評価用ログ
	/// </summary>
	public enum Log {
		// 得点関連
		GOAL_SHOOTER = 0,					// 得点・シューター
		/// <summary>
		/// Entries take consecutive values from 0 and serve as indexes into mCount, so inserting
		/// one shifts every later index.
		/// </summary>
		GOAL_SHOOTER_PK,					// 得点・シューター（PK）
		GOAL_LAST_PASS,						// 得点・アシスト
		GOAL_OFFENCE_PLAYER,				// 得点・オフェンス（おとり・フォロー）
		GOAL_OUT_OF_OFFENCE,				// 得点・オフェンスに絡まない選手
		GOAL_GK,							// 得点・失点時のゴールキーパー

		GOAL_GKPK,							// 得点・PK時のゴールキーパー

		GOAL_SHOOTER_OPPONENT,				// 得点・（相手）シューター
		GOAL_DEFENCE_PLAYER,				// 得点・ディフェンス
		GOAL_OUT_OF_DEFENCE,				// 得点・ディフェンスに絡まない選手
		// シュート失敗関連
		SHOT_FAILED_SHOOTER,				// シュート失敗・シューター
		SHOT_FAILED_LAST_PASS,				// シュート失敗・アシスター
		SHOT_FAILED_OFFENCE_PLAYER, 		// シュート失敗・オフェンス（おとり・フォロー）
		SHOT_FAILED_OUT_OF_OFFENCE,         // シュート失敗・オフェンスに絡まない選手
		SHOT_FAILED_SHOOTER_OPPONENT,		// シュート失敗・（相手）シューター
		SHOT_FAILED_DEFENCE_PLAYER,			// シュート失敗・ディフェンス
		SHOT_FAILED_OUT_OF_DEFENCE,			// シュート失敗・ディフェンスに絡まない選手


		// ゴールセーブ関連
		SHOT_SAVED_SHOOTER,					// ゴールセーブされた・シューター
		SHOT_SAVED_SHOOTER_PK,				// ゴールセーブされた・シューター（PK）
		SHOT_SAVED_LAST_PASS,				// ゴールセーブされた・アシスター
		SHOT_SAVED_OFFENCE_PLAYER,			// ゴールセーブされた・オフェンス（おとり・フォロー）
		SHOT_SAVED_OUT_OF_OFFENCE,			// ゴールセーブされた・オフェンスに絡まない選手
		SHOT_SAVED_GK,						// ゴールセーブ・GK
		SHOT_SAVED_GKPK,					// ゴールセーブされた・GK（PK）
		SHOT_SAVED_SHOOTER_OPPONENT,		// ゴールセーブされた・（相手）シューター
		SHOT_SAVED_DEFENCE_PLAYER,			// ゴールセーブされた・ディフェンス
		SHOT_SAVED_OUT_OF_DEFENCE,			// ゴールセーブされた・ディフェンスに絡まない選手

		// 受けたファール関連
		FOULED_SHOOTER,						// ファール受けた・シューター
		FOULED_LAST_PASS,					// ファール受けた・アシスター
		FOULED_OFFENCE_PLAYER,				// ファール受けた・オフェンス
		FOULED_OUT_OF_OFFENCE,	    		// ファール受けた・オフェンスに絡まない選手
		FOULED_FK,							// ファール受けた・FK
		FOULED_PK,							// ファール受けた・PK
		FOULED_DEFENCE_PLAYER,				// ファール受けた・ディフェンス
		FOULED_OUT_OF_DEFENCE, 				// ファール受けた・ディフェンスに絡まない選手
		// スキル発動関連
		SKILL_COMMON,						// スキル発動・パス絡み以外
		SKILL_INTERCEPT,                    // スキル発動・パスカット（相手ディフェンスとの接触）

		/// <summary>
		/// Not a log; it sizes the counter arrays.
		/// </summary>
		MAX
	};

	public bool   mIsStartingMember;			// スターティングメンバーかどうか
	public bool   mHasBackUp;					// バックアップを所持しているかどうか
	private bool  m_backupIsStartingMember;				// スターティングメンバーかどうかを保持するバックアップ変数
	/// <summary>
	/// One counter per Log value; the array length is Log.MAX, so new entries must go before MAX.
	/// </summary>
	public int[]  mCount = new int[(int)Log.MAX];			// ログのカウント数
	private int[] m_backupCount = new int[(int)Log.MAX];	// ログのカウント用バックアップ変数

	// Use this for initialization
	void Start () 
	{
		// Resets counts at start, which clears any values set before Start runs.
		for( int i = 0; i < mCount.Length; i++ )
		{
			mCount[i] = 0;
		}
	}

	/// <summary>
	/// ログを保存する
	/// </summary>
	public void SetBackUp()
	{
		for( int i = 0; i < mCount.Length; i++ )
		{
			// Element-wise copy so later changes to mCount leave the backup unchanged.
			m_backupCount[i] = mCount[i];
		}
		m_backupIsStartingMember = mIsStartingMember;
		// The flag stays true after a restore, so the same backup can be restored again.
		mHasBackUp = true;
	}

	/// <summary>
	/// ログを戻す
	/// </summary>
	public void RestoreBackUp()
	{
		// Without a prior SetBackUp, nothing changes, which keeps counts from being zeroed by the
		// empty backup array.
		if( mHasBackUp == true )
		{
			for( int i = 0; i < mCount.Length; i++ )
			{
				mCount[i] = m_backupCount[i];
			}
			mIsStartingMember = m_backupIsStartingMember;
		}
	}
}
