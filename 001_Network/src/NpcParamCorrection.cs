/*
 * Builds per-parameter offsets for an NPC side so that its strength closes the gap between
 * ClubPower and TeamPower. SetNpcParamCorrection ranks each field position's parameters by its
 * position bonus. It then hands out the gap one point at a time: in each pass every field player
 * in turn, then the keeper, gets one point on a parameter drawn by weighted random choice. Points
 * are added when the gap is zero or positive and taken away when it is negative.
 * m_isPlusCorrection carries that direction from SetNpcParamCorrection into both helpers, so it
 * must be set before they run. The finished offset arrays replace those held by the
 * NpcParamCorrectionData passed in.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 引数NpcParamCorrectionDataのパラメータを基に、選手、ＧＫのパラメータを作成する
/// 例：
///	NpcParamCorrection data = new NpcParamCorrection();
///	int formation = 3;
///	data.SetNpcParamCorrection(ref correct_data, formation);
///	指定のフォーメーションでパラメータが作成される
///	correct_data.FieldPlayerParam（選手10人分）
///	correct_data.GoalkeeperParam（ＧＫパラメータ）
/// </summary>
public class NpcParamCorrection
{
	/// <summary>
	/// パラメータタイプ
	/// </summary>
	public enum ParamType
	{
		/// <summary>
		/// The order here must match the base ability array in setFieldPlayerCorrectParam and the
		/// bonus indices filled in SetNpcParamCorrection.
		/// </summary>
		FINISH = 0,       //!< 決定力
		HEADING,          //!< 高さ
		CONTROL,          //!< 基礎技術
		ASSIST,           //!< 攻撃参加
		VISION,           //!< 戦術眼
		DEFENSE,          //!< 守備意識
		TACKLE,           //!< タックル精度
		KICK_POWER,       //!< キック力
		KICK_ACCURACY,    //!< キック精度
		SPEED,            //!< スピード
		TOUGHNESS,        //!< 体の強さ
		STAMINA,          //!< スタミナ

		/// <summary>
		/// Parameter count (12), which sizes FieldPlayerCorrectionParam.Param.
		/// </summary>
		PARAM_TYPE_MAX    //!< 上限
	}

	/// <summary>
	/// パラメータタイプ（ＧＫ用）
	/// </summary>
	public enum ParamTypeGK
	{
		/// <summary>
		/// The order here must match the base ability array built in setGkParam.
		/// </summary>
		TOUGHNESS = 0,    //!< 体の強さ
		SAVING,           //!< セービング
		JUMP,             //!< ジャンプ力
		POSITIONING,      //!< ポジショニング
		REACTION,         //!< 反射神経
		COACHING,         //!< 指導力

		/// <summary>
		/// Parameter count (6); setGkParam also uses it to pick the six-entry row of
		/// PARAM_CORRECT_DIRECTION.
		/// </summary>
		PARAM_TYPE_MAX    //!< 上限
	}

	/// <summary>パラメータ変動回数上限</summary>
	private static int RANDOM_MAX = 200;
	/// <summary>プラス補正するかどうか（true：プラス、false：マイナス）</summary>
	private bool m_isPlusCorrection = false;

	/// <summary>パラメータ補正比率</summary>
	private readonly int[][] PARAM_CORRECT_DIRECTION = new int[][]
	{
		new int[]{ 200 },												//ParamType_MAXが1の時
		new int[]{ 125, 75 },											//ParamType_MAXが2の時
		new int[]{ 100, 60, 40 },										//ParamType_MAXが3の時
		new int[]{  80, 60, 40, 20 },									//ParamType_MAXが4の時
		new int[]{  65, 55, 40, 20, 20 },								//ParamType_MAXが5の時
		new int[]{  55, 50, 40, 25, 20, 10 },							//ParamType_MAXが6の時
		new int[]{  45, 40, 35, 25, 20, 20, 15 },						//ParamType_MAXが7の時
		new int[]{  40, 40, 35, 25, 20, 20, 10, 10 },					//ParamType_MAXが8の時
		new int[]{  35, 30, 30, 25, 25, 20, 15, 10, 10 },				//ParamType_MAXが9の時
		new int[]{  30, 25, 25, 25, 20, 20, 15, 15, 15, 10 },			//ParamType_MAXが10の時
		new int[]{  25, 25, 25, 25, 20, 15, 15, 15, 15, 10, 10 },		//ParamType_MAXが11の時
		new int[]{  20, 20, 20, 20, 20, 20, 15, 15, 15, 15, 10, 10 },	//ParamType_MAXが12の時
	};

	/// <summary>
	/// ＮＰＣ強さ補正
	/// </summary>
	public class NpcParamCorrectionData
	{
		/// <summary>選手１０人の選手ＩＤを格納する</summary>
		private int[] m_footballerID = new int[10];
		/// <summary>ＧＫの選手ＩＤを格納する</summary>
		private int m_footballerIDKeeper;
		/// <summary>クラブの戦闘力</summary>
		private int m_clubPower;
		/// <summary>チームの戦闘力</summary>
		private int m_teamPower;
		/// <summary>スキル１の習得レベル</summary>
		private int m_skill1Level;
		/// <summary>スキル２の習得レベル</summary>
		private int m_skill2Level;
		/// <summary>スキル３の習得レベル</summary>
		private int m_skill3Level;
		/// <summary>セットプレーの習得レベル</summary>
		private int m_setplaySkillLevel;
		/// <summary>選手１０人分のパラメータ</summary>
		private FieldPlayerCorrectionParam[] m_fieldPlayerParam = new FieldPlayerCorrectionParam[10];
		/// <summary>ＧＫ用のパラメータ</summary>
		private GoalkeeperCorrectionParam m_goalkeeperParam = new GoalkeeperCorrectionParam();

		/// <summary>選手ＩＤ　</summary>
		public int[] FootballerID { get { return m_footballerID; } set { m_footballerID = value; } }
		/// <summary>ＧＫの選手ＩＤ</summary>
		public int FootballerIDKeeper { get { return m_footballerIDKeeper; } set { m_footballerIDKeeper = value; } }
		/// <summary>クラブの戦闘力</summary>
		public int ClubPower { get { return m_clubPower; } set { m_clubPower = value; } }
		/// <summary>チームの戦闘力</summary>
		public int TeamPower { get { return m_teamPower; } set { m_teamPower = value; } }
		/// <summary>スキル１の習得レベル</summary>
		public int Skill1Level { get { return m_skill1Level; } set { m_skill1Level = value; } }
		/// <summary>スキル２の習得レベル</summary>
		public int Skill2Level { get { return m_skill2Level; } set { m_skill2Level = value; } }
		/// <summary>スキル３の習得レベル</summary>
		public int Skill3Level { get { return m_skill3Level; } set { m_skill3Level = value; } }
		/// <summary>セットプレーの習得レベル</summary>
		public int SetplaySkillLevel { get { return m_setplaySkillLevel; } set { m_setplaySkillLevel = value; } }
		/// <summary>選手１０人分のパラメータ</summary>
		public FieldPlayerCorrectionParam[] FieldPlayerParam { get { return m_fieldPlayerParam; } set { m_fieldPlayerParam = value; } }
		/// <summary>ＧＫのパラメータ</summary>
		public GoalkeeperCorrectionParam GoalkeeperParam { get { return m_goalkeeperParam; } set { m_goalkeeperParam = value; } }
	}

	/// <summary>
	/// フィールドプレーヤー強さ補正パラメータ
	/// </summary>
	public class FieldPlayerCorrectionParam
	{
		/// <summary>パラメータを格納する</summary>
		private int[] m_param = new int[(int)ParamType.PARAM_TYPE_MAX];

		/// <summary>パラメータ</summary>
		public int[] Param { get { return m_param; } set { m_param = value; } }
	}	
	
	/// <summary>
	/// ＧＫ強さ補正パラメータ
	/// </summary>
	public class GoalkeeperCorrectionParam
	{
		/// <summary>
		/// Six offsets, indexed by ParamTypeGK.
		/// </summary>
		public int[] m_param = new int[(int)ParamTypeGK.PARAM_TYPE_MAX];

		public int[] Param { get { return m_param; } set { m_param = value; } }
	}
	/// <summary>
	/// パラメータ補正用構造体（フィールドプレーヤー）
	/// </summary>
	public struct CorrectParamPriority
	{
		/// <summary>
		/// The ParamType index, kept so that it survives sorting and can break ties in bonus
		/// weight.
		/// </summary>
		public int mParamType;
		/// <summary>
		/// Position bonus weight; entries of 0 or less are dropped before any point is given.
		/// </summary>
		public float mBonusNum;
	};

	/// <summary>
	/// パラメータ自動補正
	/// </summary>
	/// <param name="npc_param_correction"></param>
	/// <param name="formation"></param>
	public void SetNpcParamCorrection(ref NpcParamCorrectionData npc_param_correction, int formation)
	{
		// A null argument returns without touching anything.
		if (npc_param_correction == null) return;

		int correct_param_num;
		PcFootballerData npc_param_data;

		// Example: ClubPower 530 and TeamPower 500 give 30 increments; ClubPower 500 and TeamPower
		// 520 give -20, which sets the flag and becomes 20 decrements. A gap of 0 skips the loop
		// and stores all-zero offsets.
		correct_param_num = npc_param_correction.ClubPower - npc_param_correction.TeamPower;
		if (correct_param_num >= 0)
		{
			m_isPlusCorrection = false;
		}
		else
		{
			m_isPlusCorrection = true;
			correct_param_num = correct_param_num * -1;
		}

		//パラメータ作成
		FieldPlayerCorrectionParam[] fp_10_param = new FieldPlayerCorrectionParam[10];
		for (int i = 0; i < 10; i++)
		{
			if (fp_10_param[i] == null)
			{
				fp_10_param[i] = new FieldPlayerCorrectionParam();
			}
		}
		// New arrays on every call, so offsets from an earlier call are replaced, not added to.
		GoalkeeperCorrectionParam gk_5_param = new GoalkeeperCorrectionParam();

		//変数宣言
		CorrectParamPriority[][] CorrectParamPriorityPlayer = new CorrectParamPriority[10][];

		//フィールドプレーヤー読込
		for (int i = 0; i < 10; i++)
		{
			CorrectParamPriorityPlayer[i] = new CorrectParamPriority[12];
			//読込
			PositionBonusData position_bonus = PositionBonusDataManager.GetConstantData(Formation.mInstance.mPositionBonus[formation - 1][i]);

			for (int j = 0; j < 12; j++)
			{
				CorrectParamPriorityPlayer[i][j] = new CorrectParamPriority();
				// Records each slot's ParamType before the bonuses are filled in and the array is
				// reordered.
				CorrectParamPriorityPlayer[i][j].mParamType = j;
			}
			CorrectParamPriorityPlayer[i][0].mBonusNum = position_bonus.finish;
			CorrectParamPriorityPlayer[i][1].mBonusNum = position_bonus.heading;
			CorrectParamPriorityPlayer[i][2].mBonusNum = position_bonus.control;
			CorrectParamPriorityPlayer[i][3].mBonusNum = position_bonus.assist;
			CorrectParamPriorityPlayer[i][4].mBonusNum = position_bonus.vision;
			CorrectParamPriorityPlayer[i][5].mBonusNum = position_bonus.defense;
			CorrectParamPriorityPlayer[i][6].mBonusNum = position_bonus.tackle;
			CorrectParamPriorityPlayer[i][7].mBonusNum = position_bonus.kick_power;
			CorrectParamPriorityPlayer[i][8].mBonusNum = position_bonus.kick_accuracy;
			CorrectParamPriorityPlayer[i][9].mBonusNum = position_bonus.speed;
			CorrectParamPriorityPlayer[i][10].mBonusNum = position_bonus.toughness;
			CorrectParamPriorityPlayer[i][11].mBonusNum = position_bonus.stamina;

			// Sorts the slots by bonus, highest first, with ties going to the lower ParamType, and
			// drops slots with no positive bonus. Example: finish 3, speed 3, heading 1, rest 0
			// gives finish, speed, heading. The remaining length picks the PARAM_CORRECT_DIRECTION
			// row used later.
			CorrectParamPriorityPlayer[i] = CorrectParamPriorityPlayer[i].ToList().OrderByDescending(param => param.mBonusNum).ThenBy(param => param.mParamType).Where(param => param.mBonusNum > 0).ToArray();
		}

		//補正数分回して補正する
		while (correct_param_num > 0)
		{
			//限界値回だけ処理する
			int bak_correct_param_num = correct_param_num;
			// Each field player gets at most one point per pass, taken in slot order 0 to 9.
			for (int i = 0; i < 10; i++)
			{
				// Once the gap is spent, later players in this pass get nothing.
				if (correct_param_num == 0)
				{
					break;
				}
				// The base abilities, plus the offsets given so far, are what the 1-to-100 bounds
				// are checked against.
				npc_param_data = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(npc_param_correction.FootballerID[i]);
				// The range is 0 to 199; every PARAM_CORRECT_DIRECTION row sums to 200, so the
				// weighted walk always lands on a slot.
				int rnd = UnityEngine.Random.Range(0, RANDOM_MAX);
				setFieldPlayerCorrectParam(fp_10_param[i], rnd, npc_param_data, CorrectParamPriorityPlayer[i], ref correct_param_num);
			}

			//限界値回だけ補正が掛かれば抜ける
			if (correct_param_num == 0)
			{
				break;
			}

			//ＧＫ
			npc_param_data = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(npc_param_correction.FootballerIDKeeper);
			int rnd_keeper = UnityEngine.Random.Range(0, RANDOM_MAX);
			// The keeper gets one point per pass, after all ten field players.
			setGkParam(gk_5_param, rnd_keeper, npc_param_data, ref correct_param_num);

			//補正限界値になっているとき
			if (bak_correct_param_num == correct_param_num)
			{
				// If a whole pass moved nothing, every candidate parameter is at its bound;
				// leaving here stops an endless loop, and the rest of the gap is left unused.
				break;
			}
		}
		//格納
		npc_param_correction.FieldPlayerParam = fp_10_param;
		// Overwrites any arrays that were already on the data object.
		npc_param_correction.GoalkeeperParam = gk_5_param;
	}

	/// <summary>
	/// 選手パラメータの補正
	/// </summary>
	/// <param name="fp_correction">格納用クラス</param>
	/// <param name="rnd">ランダム数値</param>
	/// <param name="npc_data">Npcデータ</param>
	/// <param name="priority">補正情報</param>
	private void setFieldPlayerCorrectParam(FieldPlayerCorrectionParam fp_correction, int rnd, PcFootballerData npc_data, CorrectParamPriority[] priority, ref int loop)
	{
		// The base abilities, in ParamType order, so that mParamType indexes them directly.
		int[] npc_param = new int[]
		{
			npc_data.ability_finish,
			npc_data.ability_heading, 
			npc_data.ability_control,
			npc_data.ability_assist,
			npc_data.ability_vision, 
			npc_data.ability_deffense,
			npc_data.ability_tackle,
			npc_data.ability_kick_power,
			npc_data.ability_kick_accuracy, 
			npc_data.ability_speed,
			npc_data.ability_toughness,
			npc_data.ability_stamina
		};

		int sum_rnd = rnd;
		// The number of positive-bonus parameters for this position.
		int ppl = priority.Length;

		// Keeps ppl within the 12 rows of PARAM_CORRECT_DIRECTION. With ppl 0 both loops below are
		// skipped, so this player never takes a point.
		if (ppl < 0 || ppl > (int)ParamType.PARAM_TYPE_MAX) return;

		int priority_top = 0;
		for (int j = 0; j < ppl; j++)
		{
			// Weighted pick: subtracts each weight until rnd falls inside one. Example: ppl 3 uses
			// row {100, 60, 40}; rnd 130 passes slot 0 (130 becomes 30) and stops at slot 1. The
			// top-ranked slot is the most likely pick.
			if (sum_rnd < PARAM_CORRECT_DIRECTION[ppl - 1][j])
			{
				priority_top = j;
				break;
			}
			sum_rnd -= PARAM_CORRECT_DIRECTION[ppl - 1][j];
		}

		//プラス補正する場合はMAX値以下、マイナス補正は1以下の場合は入れない
		for (int k = 0; k < ppl; k++)
		{
			if (m_isPlusCorrection == false)
			{
				// For additions, the total is raised only while it is below 100, so it never
				// exceeds 100.
				if (npc_param[priority[priority_top].mParamType] + fp_correction.Param[priority[priority_top].mParamType] < 100)
				{
					fp_correction.Param[priority[priority_top].mParamType]++;
					// loop is the caller's remaining gap, which drops by one for each point given.
					loop -= 1;
					break;
				}
			}
			else
			{
				// For removals, the total is lowered only while it is above 1, so it never falls
				// below 1.
				if (npc_param[priority[priority_top].mParamType] + fp_correction.Param[priority[priority_top].mParamType] > 1)
				{
					fp_correction.Param[priority[priority_top].mParamType]--;
					loop -= 1;
					break;
				}
			}
			// If the chosen slot is at its bound, the next higher-ranked slot is tried, wrapping
			// around. Example: with ppl 3 and a start at 1, the order is 1, 0, 2. If all slots are
			// blocked, no point is spent.
			priority_top = (ppl + priority_top - 1) % ppl;
		}
	}

	/// <summary>
	/// GKパラメータの補正
	/// </summary>
	/// <param name="gk_correction">格納用クラス</param>
	/// <param name="rnd">ランダム数値</param>
	/// <param name="npc_data">Npcデータ</param>
	private void setGkParam(GoalkeeperCorrectionParam gk_correction, int rnd, PcFootballerData npc_data, ref int loop)
	{
		int[] npc_param = new int[]
		{
			npc_data.ability_toughness,
			npc_data.ability_saving,
			npc_data.ability_jump,
			npc_data.ability_positioning, 
			npc_data.ability_reaction,
			npc_data.ability_coaching
		};

		int sum_rnd = rnd;
		// All six keeper parameters take part, unfiltered, with weights {55, 50, 40, 25, 20, 10}
		// in ParamTypeGK order. Toughness is the likeliest pick and coaching the least likely.
		int ppl = (int)ParamTypeGK.PARAM_TYPE_MAX;

		int priority_top = 0;
		for (int j = 0; j < ppl; j++)
		{
			if (sum_rnd < PARAM_CORRECT_DIRECTION[ppl - 1][j])
			{
				priority_top = j;
				break;
			}
			sum_rnd -= PARAM_CORRECT_DIRECTION[ppl - 1][j];
		}

		//プラス補正する場合はMAX値以下、マイナス補正は1以下の場合は入れない
		for (int k = 0; k < ppl; k++)
		{
			if (m_isPlusCorrection == false)
			{
				// Same 100 ceiling and 1 floor as for field players.
				if (npc_param[priority_top] + gk_correction.Param[priority_top] < 100)
				{
					gk_correction.Param[priority_top]++;
					loop -= 1;
					break;
				}
			}
			else
			{
				if (npc_param[priority_top] + gk_correction.Param[priority_top] > 1)
				{
					gk_correction.Param[priority_top]--;
					loop -= 1;
					break;
				}
			}
			// Wraps to the previous ParamTypeGK index in the same way as for field players.
			priority_top = (ppl + priority_top - 1) % ppl;
		}
	}
}
