using System;
using System.Runtime.Serialization;
using DataBase;

/// <summary>
/// Selection weights per finish pattern, attack step and shot type.
/// </summary>
[Serializable()]
public class FinishPatternPlayerSelection : DataBasis
{
	/// <summary>
	/// 各種値タイプ
	/// </summary>
	public enum ParameterType
	{
		/// <summary>
		/// The order here must match referenceAbilitys in AfterSetup so a ParameterType value can
		/// index that array.
		/// </summary>
		Finish,				// フィニッシュ
		Heading,			// ヘディング
		Control,			// コントロール
		Assist,				// アシスト
		Vision,				// ビジョン
		Defense,			// ディフェンス
		Tackle,				// タックル
		KickPower,			// キック力
		KickAccuracy,		// キック精度
		Speed,				// スピード
		Toughness,			// 頑丈さ
		Stamina,			// スタミナ
		Saving,				// セービング
		Jump,				// ジャンプ
		Positioning,		// ポジショニング
		Reaction,			// リアクション
		Coaching,			// 指示力

		/// <summary>
		/// Kept last among the values because the talent column is placed after the seventeen
		/// ability columns.
		/// </summary>
		MentalToughness,	// メンタルタフネス

		/// <summary>
		/// Equals the element count, 18, and so the length of referenceAbilitys.
		/// </summary>
		Max,
	}


	public readonly Int32   id							= default(Int32);	// (PK)フィニッシュパターン選手選出マスタのID
	public readonly Int32	finish_pattern_id			= default(Int32);	// フィニッシュパターンマスタのID
	public readonly Int32	attack_step					= default(Int32);	// アタックステップ
	public readonly Int32	player_role					= default(Int32);	// 選手役割
	public readonly Int32	position_role_group1		= default(Int32);	// ポジション役割グループ1
	public readonly Int32	position_role_group2		= default(Int32);	// ポジション役割グループ2
	public readonly Int32	position_role_group1_order  = default(Int32);	// ポジション役割グループ1のデータの格納順
	public readonly Int32	scene_type					= default(Int32);	// シーンタイプ(0:通常 / 1:GKシーン)
	public readonly Int32	player_type					= default(Int32);   // プレイヤータイプ(0:フィールドプレイヤー / 1:GK)
	public readonly Int32	shot_type					= default(Int32);	// シュートタイプ

	public readonly float	talent_mental_toughness		= default(Single);  // メンタルタフネス
	public readonly float	ability_finish				= default(Single);  // フィニッシュ
	public readonly float	ability_heading				= default(Single);  // ヘディング
	public readonly float	ability_control				= default(Single);  // コントロール
	public readonly float	ability_assist				= default(Single);  // アシスト
	public readonly float	ability_vision				= default(Single);  // ビジョン
	public readonly float	ability_defense				= default(Single);  // ディフェンス
	public readonly float	ability_tackle				= default(Single);  // タックル
	public readonly float	ability_kick_power			= default(Single);  // キック力
	public readonly float	ability_kick_accuracy		= default(Single);  // キック精度
	public readonly float	ability_speed				= default(Single);  // スピード
	public readonly float	ability_toughness			= default(Single);  // 頑丈さ
	public readonly float	ability_stamina				= default(Single);  // スタミナ
	public readonly float	ability_saving				= default(Single);  // セービング
	public readonly float	ability_jump				= default(Single);  // ジャンプ
	public readonly float	ability_positioning			= default(Single);  // ポジショニング
	public readonly float	ability_reaction			= default(Single);  // リアクション
	public readonly float	ability_coaching			= default(Single);  // 指示力

	/// <summary>
	/// Built at runtime rather than loaded, so it is excluded from both serializers.
	/// </summary>
	[NonSerialized, JsonNonSerialized]
	public float[] referenceAbilitys;

	/// <summary>
	/// The player this row selected in the chance being worked out (FinishPattern.GetRolePlayer).
	/// Set at run time, not loaded.
	/// </summary>
	[NonSerialized, JsonNonSerialized]
	public UnityEngine.GameObject playerObject;

	/// <summary>
	/// シーンタイプ
	/// </summary>
	public enum SceneType
	{
		Normal,		// 通常シーン
		IncludeGK,	// GKシーン
	}

	/// <summary>
	/// プレイヤーのタイプ
	/// </summary>
	public enum PlayerType
	{
		FieldPlayer,// フィールドプレイヤー
		GoalKeeper,	// GKプレイヤー
	}

	/// <summary>
	/// ポジション役割グル―プ1 の データの格納順
	/// </summary>
	public enum PositionRoleGroup1Order
	{
		None,		// 対象データの格納順 の指定がない場合
		LowIndex,	// 付与能力値が小さい方のインデックスのデータ
		HighIndex,	// 付与能力値が大きい方のインデックスのデータ
	}

	/// <summary>
	/// Zeroes the fields by hand, since readonly fields can only be assigned in a constructor;
	/// scene_type and player_type are left at their default of 0.
	/// </summary>
	public FinishPatternPlayerSelection()
	{
		id = 0;
		finish_pattern_id = 0;
		attack_step = 0;
		player_role = 0;
		position_role_group1 = 0;
		position_role_group2 = 0;
		position_role_group1_order = 0;
		shot_type = 0;
		talent_mental_toughness = 0f;
		ability_finish = 0f;
		ability_heading = 0f;
		ability_control = 0f;
		ability_assist = 0f;
		ability_vision = 0f;
		ability_defense = 0f;
		ability_tackle = 0f;
		ability_kick_power = 0f;
		ability_kick_accuracy = 0f;
		ability_speed = 0f;
		ability_toughness = 0f;
		ability_stamina = 0f;
		ability_saving = 0f;
		ability_jump = 0f;
		ability_positioning = 0f;
		ability_reaction = 0f;
		ability_coaching = 0f;
	}

	/// <summary>
	/// Loaded rows come in through this constructor and AfterSetup then builds referenceAbilitys.
	/// </summary>
	protected FinishPatternPlayerSelection(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Until this runs referenceAbilitys is null; entry i matches ParameterType value i, e.g. index
	/// 9 is Speed and 17 is MentalToughness.
	/// </summary>
	public override void AfterSetup()
	{
		referenceAbilitys = new float[]
		{	
			ability_finish,
			ability_heading,
			ability_control,
			ability_assist,
			ability_vision,
			ability_defense,
			ability_tackle,
			ability_kick_power,
			ability_kick_accuracy,
			ability_speed,
			ability_toughness,
			ability_stamina,
			ability_saving,
			ability_jump,
			ability_positioning,
			ability_reaction,
			ability_coaching,

			talent_mental_toughness,
		};
	}
}
