/*
 * Serializable formation master row with ten position bonus columns, sixty offense priority
 * columns and sixty defense adjustment columns, all filled through SerializeHelper. AfterSetup
 * copies each group of numbered columns into an array whose index is the column number minus one,
 * so callers can loop over slots instead of naming columns. The three arrays are NonSerialized and
 * stay null until AfterSetup runs. LoadIcon reads the row's image texture from the locally loaded
 * "formations" asset bundle.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using DataBase;
using UnityEngine;

[Serializable()]
public class FormationData : DataBasis
{
	/// <summary>
	/// Static bundle name shared by every row. LoadIcon passes it to AssetBundleLoader, so all
	/// formation icons come from one bundle.
	/// </summary>
	public static readonly string FORMATION_BUNDLE_NAME					= "formations";
	public readonly Int32	id							= default(Int32); /* (PK)フォーメーションマスタのID */
	public readonly String	name						= default(String); /* フォーメーション名 */
	/// <summary>
	/// First of ten columns. AfterSetup copies position_bonus_1 to 10 into position_bonus[0] to
	/// [9], so position_bonus_3 is read as position_bonus[2].
	/// </summary>
	public readonly Int32	position_bonus_1			= default(Int32); /* 第一ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[1].
	/// </summary>
	public readonly Int32	position_bonus_2			= default(Int32); /* 第二ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[2].
	/// </summary>
	public readonly Int32	position_bonus_3			= default(Int32); /* 第三ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[3].
	/// </summary>
	public readonly Int32	position_bonus_4			= default(Int32); /* 第四ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[4].
	/// </summary>
	public readonly Int32	position_bonus_5			= default(Int32); /* 第五ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[5].
	/// </summary>
	public readonly Int32	position_bonus_6			= default(Int32); /* 第六ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[6].
	/// </summary>
	public readonly Int32	position_bonus_7			= default(Int32); /* 第七ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[7].
	/// </summary>
	public readonly Int32	position_bonus_8			= default(Int32); /* 第八ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[8].
	/// </summary>
	public readonly Int32	position_bonus_9			= default(Int32); /* 第九ポジションの前衛後衛補正率 */
	/// <summary>
	/// Copied to position_bonus[9], the last slot of the ten-element array.
	/// </summary>
	public readonly Int32	position_bonus_10			= default(Int32); /* 第十ポジションの前衛後衛補正率 */
	/// <summary>
	/// First of sixty columns. AfterSetup copies offense_priority_1 to 60 into offense_priority[0]
	/// to [59] in column order, so offense_priority_25 is read as offense_priority[24].
	/// </summary>
	public readonly Int32	offense_priority_1			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[1].
	/// </summary>
	public readonly Int32	offense_priority_2			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[2].
	/// </summary>
	public readonly Int32	offense_priority_3			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[3].
	/// </summary>
	public readonly Int32	offense_priority_4			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[4].
	/// </summary>
	public readonly Int32	offense_priority_5			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[5].
	/// </summary>
	public readonly Int32	offense_priority_6			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[6].
	/// </summary>
	public readonly Int32	offense_priority_7			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[7].
	/// </summary>
	public readonly Int32	offense_priority_8			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[8].
	/// </summary>
	public readonly Int32	offense_priority_9			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[9].
	/// </summary>
	public readonly Int32	offense_priority_10			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[10].
	/// </summary>
	public readonly Int32	offense_priority_11			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[11].
	/// </summary>
	public readonly Int32	offense_priority_12			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[12].
	/// </summary>
	public readonly Int32	offense_priority_13			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[13].
	/// </summary>
	public readonly Int32	offense_priority_14			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[14].
	/// </summary>
	public readonly Int32	offense_priority_15			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[15].
	/// </summary>
	public readonly Int32	offense_priority_16			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[16].
	/// </summary>
	public readonly Int32	offense_priority_17			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[17].
	/// </summary>
	public readonly Int32	offense_priority_18			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[18].
	/// </summary>
	public readonly Int32	offense_priority_19			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[19].
	/// </summary>
	public readonly Int32	offense_priority_20			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[20].
	/// </summary>
	public readonly Int32	offense_priority_21			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[21].
	/// </summary>
	public readonly Int32	offense_priority_22			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[22].
	/// </summary>
	public readonly Int32	offense_priority_23			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[23].
	/// </summary>
	public readonly Int32	offense_priority_24			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[24].
	/// </summary>
	public readonly Int32	offense_priority_25			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[25].
	/// </summary>
	public readonly Int32	offense_priority_26			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[26].
	/// </summary>
	public readonly Int32	offense_priority_27			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[27].
	/// </summary>
	public readonly Int32	offense_priority_28			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[28].
	/// </summary>
	public readonly Int32	offense_priority_29			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[29].
	/// </summary>
	public readonly Int32	offense_priority_30			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[30].
	/// </summary>
	public readonly Int32	offense_priority_31			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[31].
	/// </summary>
	public readonly Int32	offense_priority_32			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[32].
	/// </summary>
	public readonly Int32	offense_priority_33			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[33].
	/// </summary>
	public readonly Int32	offense_priority_34			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[34].
	/// </summary>
	public readonly Int32	offense_priority_35			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[35].
	/// </summary>
	public readonly Int32	offense_priority_36			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[36].
	/// </summary>
	public readonly Int32	offense_priority_37			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[37].
	/// </summary>
	public readonly Int32	offense_priority_38			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[38].
	/// </summary>
	public readonly Int32	offense_priority_39			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[39].
	/// </summary>
	public readonly Int32	offense_priority_40			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[40].
	/// </summary>
	public readonly Int32	offense_priority_41			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[41].
	/// </summary>
	public readonly Int32	offense_priority_42			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[42].
	/// </summary>
	public readonly Int32	offense_priority_43			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[43].
	/// </summary>
	public readonly Int32	offense_priority_44			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[44].
	/// </summary>
	public readonly Int32	offense_priority_45			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[45].
	/// </summary>
	public readonly Int32	offense_priority_46			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[46].
	/// </summary>
	public readonly Int32	offense_priority_47			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[47].
	/// </summary>
	public readonly Int32	offense_priority_48			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[48].
	/// </summary>
	public readonly Int32	offense_priority_49			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[49].
	/// </summary>
	public readonly Int32	offense_priority_50			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[50].
	/// </summary>
	public readonly Int32	offense_priority_51			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[51].
	/// </summary>
	public readonly Int32	offense_priority_52			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[52].
	/// </summary>
	public readonly Int32	offense_priority_53			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[53].
	/// </summary>
	public readonly Int32	offense_priority_54			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[54].
	/// </summary>
	public readonly Int32	offense_priority_55			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[55].
	/// </summary>
	public readonly Int32	offense_priority_56			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[56].
	/// </summary>
	public readonly Int32	offense_priority_57			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[57].
	/// </summary>
	public readonly Int32	offense_priority_58			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[58].
	/// </summary>
	public readonly Int32	offense_priority_59			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// Copied to offense_priority[59], the last slot of the sixty-element array.
	/// </summary>
	public readonly Int32	offense_priority_60			= default(Int32); /* 1ゲーム中に攻撃参加する優先順位 */
	/// <summary>
	/// First of sixty columns. AfterSetup copies defense_adjustment_1 to 60 into
	/// defense_adjustment[0] to [59] in column order, so defense_adjustment_60 is read as
	/// defense_adjustment[59].
	/// </summary>
	public readonly Int32	defense_adjustment_1		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[1].
	/// </summary>
	public readonly Int32	defense_adjustment_2		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[2].
	/// </summary>
	public readonly Int32	defense_adjustment_3		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[3].
	/// </summary>
	public readonly Int32	defense_adjustment_4		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[4].
	/// </summary>
	public readonly Int32	defense_adjustment_5		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[5].
	/// </summary>
	public readonly Int32	defense_adjustment_6		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[6].
	/// </summary>
	public readonly Int32	defense_adjustment_7		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[7].
	/// </summary>
	public readonly Int32	defense_adjustment_8		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[8].
	/// </summary>
	public readonly Int32	defense_adjustment_9		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[9].
	/// </summary>
	public readonly Int32	defense_adjustment_10		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[10].
	/// </summary>
	public readonly Int32	defense_adjustment_11		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[11].
	/// </summary>
	public readonly Int32	defense_adjustment_12		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[12].
	/// </summary>
	public readonly Int32	defense_adjustment_13		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[13].
	/// </summary>
	public readonly Int32	defense_adjustment_14		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[14].
	/// </summary>
	public readonly Int32	defense_adjustment_15		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[15].
	/// </summary>
	public readonly Int32	defense_adjustment_16		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[16].
	/// </summary>
	public readonly Int32	defense_adjustment_17		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[17].
	/// </summary>
	public readonly Int32	defense_adjustment_18		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[18].
	/// </summary>
	public readonly Int32	defense_adjustment_19		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[19].
	/// </summary>
	public readonly Int32	defense_adjustment_20		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[20].
	/// </summary>
	public readonly Int32	defense_adjustment_21		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[21].
	/// </summary>
	public readonly Int32	defense_adjustment_22		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[22].
	/// </summary>
	public readonly Int32	defense_adjustment_23		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[23].
	/// </summary>
	public readonly Int32	defense_adjustment_24		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[24].
	/// </summary>
	public readonly Int32	defense_adjustment_25		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[25].
	/// </summary>
	public readonly Int32	defense_adjustment_26		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[26].
	/// </summary>
	public readonly Int32	defense_adjustment_27		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[27].
	/// </summary>
	public readonly Int32	defense_adjustment_28		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[28].
	/// </summary>
	public readonly Int32	defense_adjustment_29		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[29].
	/// </summary>
	public readonly Int32	defense_adjustment_30		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[30].
	/// </summary>
	public readonly Int32	defense_adjustment_31		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[31].
	/// </summary>
	public readonly Int32	defense_adjustment_32		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[32].
	/// </summary>
	public readonly Int32	defense_adjustment_33		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[33].
	/// </summary>
	public readonly Int32	defense_adjustment_34		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[34].
	/// </summary>
	public readonly Int32	defense_adjustment_35		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[35].
	/// </summary>
	public readonly Int32	defense_adjustment_36		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[36].
	/// </summary>
	public readonly Int32	defense_adjustment_37		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[37].
	/// </summary>
	public readonly Int32	defense_adjustment_38		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[38].
	/// </summary>
	public readonly Int32	defense_adjustment_39		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[39].
	/// </summary>
	public readonly Int32	defense_adjustment_40		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[40].
	/// </summary>
	public readonly Int32	defense_adjustment_41		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[41].
	/// </summary>
	public readonly Int32	defense_adjustment_42		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[42].
	/// </summary>
	public readonly Int32	defense_adjustment_43		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[43].
	/// </summary>
	public readonly Int32	defense_adjustment_44		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[44].
	/// </summary>
	public readonly Int32	defense_adjustment_45		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[45].
	/// </summary>
	public readonly Int32	defense_adjustment_46		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[46].
	/// </summary>
	public readonly Int32	defense_adjustment_47		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[47].
	/// </summary>
	public readonly Int32	defense_adjustment_48		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[48].
	/// </summary>
	public readonly Int32	defense_adjustment_49		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[49].
	/// </summary>
	public readonly Int32	defense_adjustment_50		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[50].
	/// </summary>
	public readonly Int32	defense_adjustment_51		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[51].
	/// </summary>
	public readonly Int32	defense_adjustment_52		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[52].
	/// </summary>
	public readonly Int32	defense_adjustment_53		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[53].
	/// </summary>
	public readonly Int32	defense_adjustment_54		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[54].
	/// </summary>
	public readonly Int32	defense_adjustment_55		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[55].
	/// </summary>
	public readonly Int32	defense_adjustment_56		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[56].
	/// </summary>
	public readonly Int32	defense_adjustment_57		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[57].
	/// </summary>
	public readonly Int32	defense_adjustment_58		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[58].
	/// </summary>
	public readonly Int32	defense_adjustment_59		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Copied to defense_adjustment[59], the last slot of the sixty-element array.
	/// </summary>
	public readonly Int32	defense_adjustment_60		= default(Int32); /* 守備参加調整値 */
	/// <summary>
	/// Asset name inside the formations bundle, given without an extension. LoadIcon passes it to
	/// LoadAsset and asks for a Texture.
	/// </summary>
	public readonly String	image						= default(String); /* 画像拡張子なし */

	/** フォーメーション位置ボーナス */
	[NonSerialized]
	public int[] position_bonus;
	/** 1ゲーム中に攻撃参加する優先順位 */
	[NonSerialized]
	public int[] offense_priority;
	/** フォーメーションごとの守備参加の調整値 */
	[NonSerialized]
	public int[] defense_adjustment;


	// "private" because only allowed to call from own singleton-class.
	private FormationData() { }

	/// <summary>
	/// Deserialization constructor. The three derived arrays are assigned later, in AfterSetup.
	/// </summary>
	protected FormationData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Each call builds three new arrays from the numbered columns and replaces any earlier ones.
	/// Their lengths are fixed by the column counts: 10, 60 and 60.
	/// </summary>
	public override void AfterSetup()
	{
		// Element order must follow column order, so that index i holds column i+1.
		this.position_bonus = new[] { this.position_bonus_1, this.position_bonus_2, this.position_bonus_3, this.position_bonus_4, this.position_bonus_5, this.position_bonus_6, this.position_bonus_7, this.position_bonus_8, this.position_bonus_9, this.position_bonus_10 };
		// Sixty entries, offense_priority_1 first, so offense_priority[0] is column 1.
		this.offense_priority = new[] { this.offense_priority_1, this.offense_priority_2, this.offense_priority_3, this.offense_priority_4, this.offense_priority_5, this.offense_priority_6, this.offense_priority_7, this.offense_priority_8, this.offense_priority_9, this.offense_priority_10, this.offense_priority_11, this.offense_priority_12, this.offense_priority_13, this.offense_priority_14, this.offense_priority_15, this.offense_priority_16, this.offense_priority_17, this.offense_priority_18, this.offense_priority_19, this.offense_priority_20, this.offense_priority_21, this.offense_priority_22, this.offense_priority_23, this.offense_priority_24, this.offense_priority_25, this.offense_priority_26, this.offense_priority_27, this.offense_priority_28, this.offense_priority_29, this.offense_priority_30, this.offense_priority_31, this.offense_priority_32, this.offense_priority_33, this.offense_priority_34, this.offense_priority_35, this.offense_priority_36, this.offense_priority_37, this.offense_priority_38, this.offense_priority_39, this.offense_priority_40, this.offense_priority_41, this.offense_priority_42, this.offense_priority_43, this.offense_priority_44, this.offense_priority_45, this.offense_priority_46, this.offense_priority_47, this.offense_priority_48, this.offense_priority_49, this.offense_priority_50, this.offense_priority_51, this.offense_priority_52, this.offense_priority_53, this.offense_priority_54, this.offense_priority_55, this.offense_priority_56, this.offense_priority_57, this.offense_priority_58, this.offense_priority_59, this.offense_priority_60 };
		// Sixty entries built the same way, so defense_adjustment[k] is column k+1.
		this.defense_adjustment = new[] { this.defense_adjustment_1, this.defense_adjustment_2, this.defense_adjustment_3, this.defense_adjustment_4, this.defense_adjustment_5, this.defense_adjustment_6, this.defense_adjustment_7, this.defense_adjustment_8, this.defense_adjustment_9, this.defense_adjustment_10, this.defense_adjustment_11, this.defense_adjustment_12, this.defense_adjustment_13, this.defense_adjustment_14, this.defense_adjustment_15, this.defense_adjustment_16, this.defense_adjustment_17, this.defense_adjustment_18, this.defense_adjustment_19, this.defense_adjustment_20, this.defense_adjustment_21, this.defense_adjustment_22, this.defense_adjustment_23, this.defense_adjustment_24, this.defense_adjustment_25, this.defense_adjustment_26, this.defense_adjustment_27, this.defense_adjustment_28, this.defense_adjustment_29, this.defense_adjustment_30, this.defense_adjustment_31, this.defense_adjustment_32, this.defense_adjustment_33, this.defense_adjustment_34, this.defense_adjustment_35, this.defense_adjustment_36, this.defense_adjustment_37, this.defense_adjustment_38, this.defense_adjustment_39, this.defense_adjustment_40, this.defense_adjustment_41, this.defense_adjustment_42, this.defense_adjustment_43, this.defense_adjustment_44, this.defense_adjustment_45, this.defense_adjustment_46, this.defense_adjustment_47, this.defense_adjustment_48, this.defense_adjustment_49, this.defense_adjustment_50, this.defense_adjustment_51, this.defense_adjustment_52, this.defense_adjustment_53, this.defense_adjustment_54, this.defense_adjustment_55, this.defense_adjustment_56, this.defense_adjustment_57, this.defense_adjustment_58, this.defense_adjustment_59, this.defense_adjustment_60 };
	}

	/// <summary>
	/// アイコン取得
	/// </summary>
	/// <returns></returns>
	public Texture LoadIcon()
	{
		// Both start as null, so the method returns null whenever loading fails at any step.
		AssetBundle bundle								= null;
		Texture     texture								= null;

		// Loads the bundle from local storage using the shared bundle name. When the bundle is
		// missing, bundle stays null and the method returns null without trying LoadAsset.
		bundle											= AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(FORMATION_BUNDLE_NAME);

		if (bundle != null)
		{
			// The as cast gives null instead of throwing when the named asset is not a Texture.
			texture = (bundle.LoadAsset(this.image, typeof (Texture)) as Texture);
		}
		// Null if the bundle was missing or no Texture was found under image.
		return texture;
	}
}
