using System;
using System.Linq;
using System.Runtime.Serialization;
using DataBase;

/// <summary>
/// Row of the finish pattern master; several patterns may share one cut scene id.
/// </summary>
[Serializable()]
public class FinishPatternsData : DataBasis
{
	public readonly Int32	id							= default(Int32);	/* (PK)フィニッシュパターンマスタのID */
	public readonly String	scene_name					= default(String);	/* シーン名 */
	public readonly Int32	finish_pattern_cutscene_id	= default(Int32);	/*フィニッシュパターンカットシーンマスタのID */
	/// <summary>
	/// Nonzero means the attacking direction is reversed.
	/// </summary>
	public readonly Int32	reverser_flag				= default(Int32);	/*アタック側の方向が逆かどうか */

	// "private" because only allowed to call from own singleton-class.
	private FinishPatternsData() { }

	protected FinishPatternsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	//フィニッシュパターンマスタに登録されてるフィニッシュパターンID
	public enum FinishPatternId
	{
		/// <summary>
		/// These values must equal the ids in the master table; the gaps at 41 to 100 and 104 to
		/// 200 are part of that numbering.
		/// </summary>
		CtoC_Counter = 0,		// 中→中  カウンター
		CtoC_Through = 1,		// 中→中  スルー
		CtoC_Dribble = 2,		// 中→中  ドリブル
		CtoC_Middle = 3,		// 中→中  センターから中央へ
		CtoC_PostPlay = 4,		// 中→中  中央にポストプレー

		LtoC_Cross = 5,						// 左→中	斜めからセンターへクロス
		RtoC_Cross = 6,						// 右→中	斜めからセンターへクロス
		LtoC_Cross_backpass = 7,			// 左→中	後ろからセンターへクロス
		RtoC_Cross_backpass = 8,			// 右→中	後ろからセンターへクロス
		LtoC_EarlyCross = 9,				// 左→中	左からセンターへクロス
		RtoC_EarlyCross = 10,				// 右→中	右からセンターへクロス

		LtoL_ShortPass = 11,				// 左→左	ショートパス
		RtoR_ShortPass = 12,				// 右→右	ショートパス

		CtoL_OneTwo = 13,		// 中→左	ワンツー
		CtoR_OneTwo = 14,		// 中→右	ワンツー
		CtoL_PostPlay = 15,		// 中→左	中央からサイドにポストプレー
		CtoR_PostPlay = 16,		// 中→右	中央からサイドにポストプレー

		LtoC_CutInDribble = 17,	// 左→中	カットインへのドリブル
		RtoC_CutInDribble = 18,	// 右→中	カットインへのドリブル
		LtoC_CutInShot = 19,	// 左→中	中央から左サイドに持ち込む
		RtoC_CutInShot = 20,		   // 右→中	中央から右サイドに持ち込む
		LtoL_SideBackAttack = 21,// 左→左	サイドのバック攻撃
		RtoR_SideBackAttack = 22,// 右→右	サイドのバック攻撃

		L_CornerKick = 23,				// 左→CK	左からコーナーキック
		R_CornerKick = 24,				// 右→CK	右からコーナーキック
		L_ShortCorner = 25,				// 左→CK	左からショートコーナー
		R_ShortCorner = 26,				// 右→CK	右からショートコーナー
		LtoR_FarSideVolley = 27,		// 左→右	左から右サイドへのクロス
		RtoL_FarSideVolley = 28,		// 右→左	右から左サイドへのクロス

		LtoC_GrounderCross = 29,		// 左→中	左からセンターへ鋭い横断的パス
		RtoC_GrounderCross = 30,		// 右→中	右からセンターへ鋭い横断的パス
		LtoC_Volley = 31,				// 左→中	左からセンターへずらしてのボレー
		RtoC_Volley = 32,				// 右→中	右からセンターへずらしてのボレー
		LtoL_OneTwoThree = 33,			// 左→左	左からのワンツースリー
		RtoR_OneTwoThree = 34,			// 右→右	右からのワンツースリー
		CtoL_TwoTopCounter = 35,		// 中→左	中央からのカウンター
		CtoR_TwoTopCounter = 36,		// 中→右	中央からのカウンター
		LtoC_TikiTaka = 37,				// 左→中	左からワイドに展開してワンサイド
		RtoC_TikiTaka = 38,				// 右→中	右からワイドに展開してワンサイド
		LtoC_Decoy = 39,				// 左→中	囮
		RtoC_Decoy = 40,				// 右→中	囮


		/// <summary>
		/// Set pieces are numbered from 101 and fouls from 201, apart from open play.
		/// </summary>
		L_FreeKick = 101,				// 左→左	フリーキック
		ShortRange_FreeKick = 102,		// 至近距離	フリーキック
		PenaltyKick = 103,				// ペナルティアキック
		L_IndirectFreeKick = 104,		// 左→左	間接フリーキック
		R_IndirectFreeKick = 105,		// 右→右	間接フリーキック

		Foul = 201,						// ファウル
		FoulNearPenaltyArea = 202,		// ペナルティエリア付近のファウル
		/// <summary>
		/// Stored as 203 like any other id.
		/// </summary>
		All = 203,						// 全般
	};
}
