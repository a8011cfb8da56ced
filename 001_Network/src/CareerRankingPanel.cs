/*
 * Fills one row of the career league ranking table from a ranking entry, given as a RankingParam
 * or as separate values. Ranks 1 to 3 are shown as an icon and every other rank as formatted text.
 * Display strings come from TextDataManager format keys, and the emblem and nationality images are
 * set from their IDs through GameCommonManager. SetAnimation does not touch the data and only
 * plays a named state on the row's animator.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャリア対戦結果ランキングパネルクラス
/// </summary>
public class CareerRankingPanel : MonoBehaviour
{
    // ランキングの種類
    private enum RankingType
    {
        /// <summary>
        /// RANK_1 starts at 1 so a rank casts straight to this enum, and rank minus one indexes
        /// eRankingIconTexture.
        /// </summary>
        RANK_1 = 1,
        RANK_2,
        RANK_3
    }

    // ランキングで使うテクスチャの数
    static readonly int RANKING_TEXTURE_NUM = 3;

    //========================================================
    // メンバ変数
    //========================================================
    public Text eRankText;               // ランキングテキスト
    public RawImage eEmblem;             // エンブレム
    public Text eUserName;               // チーム名
    public RawImage eNationality;        // 国
    public Text eWin;                    // 勝利数
    public Text eDraw;                   // 引き分け
    public Text eLose;                   // 敗北数
    public Text eScore;                  // 得点数
    public Text ePts;                    // 勝敗点
    public Animator e_Anim;              // ランク更新時のアニメーション
    public RawImage eRankingIcon;        // ランキングアイコン
    public RectTransform eRectTransform; // スクロールバー用
    // ランキングのアイコンのテクスチャ
    public Texture[] eRankingIconTexture = new Texture[(int)RANKING_TEXTURE_NUM];

    /// <summary>
    /// ランキングパラメータ
    /// </summary>
    public class RankingParam
    {
        /// <summary>
        /// The scene sets this to the row's index in its list and reads it back to find the
        /// player's row; the panel's SetParam does not forward it.
        /// </summary>
        public int mId;               // 表示するためのID
        public int mRank;             // ランキング
        public int mEmblemId;         // エンブレムID
        public string mName;          // ユーザ名
        public int mNationalityId;    // 国ID
        public int mWin;              // 勝利数
        public int mDraw;             // 引き分け数
        public int mLose;             // 敗北数
        /// <summary>
        /// Passed as the score argument of SetParam and shown with the goal-number format.
        /// </summary>
        public int mGoalDiff;         // 得点
        public int mPts;              // 勝敗点
    };

    // パラメータ設定
    public void SetParam( RankingParam param )
    {
        // A null entry leaves the row showing whatever it held before.
        if( param == null )
        {
            return;
        }

        SetParam( param.mRank, param.mEmblemId, param.mName, param.mNationalityId, param.mWin, param.mDraw, param.mLose, param.mGoalDiff, param.mPts );
    }

    /// <summary>
    /// パラメータ設定
    /// </summary>
    /// <param name="rank">ランキング</param>
    /// <param name="emblem_id">エンブレムのID</param>
    /// <param name="name">ユーザ名</param>
    /// <param name="nationality_id">国のID</param>
    /// <param name="win">勝利数</param>
    /// <param name="draw">引き分け数</param>
    /// <param name="lose">敗北数</param>
    /// <param name="score">得点</param>
    /// <param name="pts">勝敗点</param>
    public void SetParam( int rank, int emblem_id, string name, int nationality_id, int win, int draw, int lose, int score, int pts )
    {
		// Both rank widgets are hidden first so that exactly one is shown below, even when the row
		// previously showed the other kind.
		eRankingIcon.gameObject.SetActive( false );
		eRankText.gameObject.SetActive( false );

        RankingType rankingType = (RankingType)rank;
		// For example, rank 2 casts to RANK_2 and selects eRankingIconTexture[1].
		if( rankingType == RankingType.RANK_1 )
		{
			eRankingIcon.gameObject.SetActive( true );
			eRankingIcon.texture = eRankingIconTexture[rank - 1];
		}
		else if( rankingType == RankingType.RANK_2 )
		{
			eRankingIcon.gameObject.SetActive( true );
			eRankingIcon.texture = eRankingIconTexture[rank - 1];
		}
		else if( rankingType == RankingType.RANK_3 )
		{
			eRankingIcon.gameObject.SetActive( true );
			eRankingIcon.texture = eRankingIconTexture[rank - 1];
		}
		else if( rank == 0 )
		{
			// The scene passes rank 0 when the player's own ranking is 0, and the rank format is
			// then filled with a hyphen text instead of a number.
			eRankText.gameObject.SetActive( true );
			eRankText.text = System.String.Format( TextDataManager.Change( "MSG_RANKING_T_RANKINGNUMBER" ), TextDataManager.Change( "MSG_COMMON_T_HYPHEN" ) );
		}
		else
		{
			// Every other value, including ranks above 3 and negative ones, is written as a number
			// into the rank format.
			eRankText.gameObject.SetActive( true );
			eRankText.text = System.String.Format( TextDataManager.Change( "MSG_RANKING_T_RANKINGNUMBER" ), rank );
		}

		GameCommonManager.SetEmblemItemImage( eEmblem.gameObject, emblem_id );

        eUserName.text = name;
        GameCommonManager.SetNationalityImage( eNationality.gameObject, nationality_id );
		eWin.text = System.String.Format( TextDataManager.Change( "MSG_RANKING_T_WINNUMBER" ), win);
		eDraw.text = System.String.Format( TextDataManager.Change( "MSG_RANKING_T_DRAWNUMBER" ), draw);
		eLose.text = System.String.Format( TextDataManager.Change( "MSG_RANKING_T_LOSENUMBER" ), lose);
		eScore.text = System.String.Format( TextDataManager.Change( "MSG_RANKING_T_GOALNUMBER" ), score);
		ePts.text = System.String.Format( TextDataManager.Change( "MSG_RANKING_T_POINTSNUMBER" ), pts);
    }

    /// <summary>
    /// アニメーション
    /// </summary>
    /// <param name="str"></param>
    public void SetAnimation( string str )
	{
		// The animator is enabled before Play so the state starts even if the component was
		// disabled.
		e_Anim.enabled = true;
		e_Anim.Play( str );
	}
}
