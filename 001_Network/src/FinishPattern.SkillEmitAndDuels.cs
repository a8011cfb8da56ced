/*
 * Decides which player skills fire at each skill emit step of a finish pattern, and settles each
 * attacker-versus-defender duel from player parameters, formation boosters, a random spread and
 * skill intensity. Chosen skills live in mSkillEmitData and mSkillEmitPosData, indexed by skill
 * emit step. The deciding, dueling, clearing and logging methods all read and write these arrays,
 * and the static dictionaries map attack steps to skill emit steps. UpdatePropFlag raises the
 * shared flags mIsPropLeadToShot, is_keeperUnbreakable and mVsKeeperPriority. The margin of each
 * duel is carried into the next one through lastPassBonus, and the skillSet field links the most
 * recent GetHigherSkillRatios call to the probability roll. The file also keeps per-cut-scene mob
 * player arrays and role GameObject accessors.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using DataBase;

public partial class	FinishPattern : MonoBehaviour
{
#region PlayerSkill
	/// <summary>
	/// Walks the attack steps from attack_step_start up to but not including attack_step_end. For
	/// each step that has player selections, it records into mChanceResultLog the GameObject of
	/// every offense or defense player whose skill slot for that step is filled. Entries are
	/// appended without checking for duplicates.
	/// </summary>
	private	void	createEmitSkillLog( int attack_step_start, int attack_step_end )
	{
		for ( int i = attack_step_start; i < attack_step_end; ++ i )
		{
			FinishPatternPlayerSelection[]	selection = mPlayerSelections[i];

			if ( selection != null && selection.Length > 0 )
			{
				//	攻撃/防衛チームのプレイヤー取得
				Player	o_player = null;
				Player	d_player = null;
				this.GetRolePlayer( selection, ref o_player, ref d_player );

				//	攻撃/防衛チームのスキルを発動ステップから取得
				FinishPattern.SkillEmitStep	attack_skill  = m_OffenseSkillEmitStepsByAttackStep[(FinishPattern.AttackStep)i];
				// Both dictionaries are indexed by the attack step, so every i in the range must
				// be a defined AttackStep key. The SkillEmitStep values they return are then used
				// as indexes into mSkillEmitData.
				FinishPattern.SkillEmitStep	defence_skill = m_DefenseSkillEmitStepsByAttackStep[(FinishPattern.AttackStep)i];

				//	攻撃スキルログ作成
				if ( ( o_player != null ) && ( this.mSkillEmitData[ (int)attack_skill ] != null ) )
				{
					// There is a single intercept field, so an intercepting offense skill found at
					// a later step replaces the player recorded for an earlier one. Every other
					// offense skill goes into the mUseSkill list instead.
					if ( this.mSkillEmitData[ (int)attack_skill ].prop_intercept == 1 )
					{
						this.mChanceResultLog.mUseSkillIntercept = o_player.gameObject;
					}
					else
					{
						this.mChanceResultLog.mUseSkill.Add( o_player.gameObject );
					}
				}

				//	防衛スキルログ作成
				if ( (d_player != null) && ( this.mSkillEmitData[ (int)defence_skill ] != null ) )
				{
					this.mChanceResultLog.mUseSkill.Add( d_player.gameObject );
				}
			}
		}
	}

	/// <summary>
	/// 解析前に使ったシュートスキルをログに残す
	/// </summary>
	public	void	AddEmitSkillLogUnbreakable()
	{
		// Slot 21 is the slot that RemediesUnbreakable fills when it gives the keeper a fallback
		// skill, so the keeper is logged whenever that slot is filled.
		if ( this.mSkillEmitData[ 21 ] != null )
		{
			this.mChanceResultLog.mUseSkill.Add( this.TheGoalKeeper );
		}
	}

	/// <summary>
	/// スキル発動ステップから試合進行ステップを取得
	/// </summary>
	/// <param name="skill_emit_step">スキル発動ステップ</param>
	/// <returns></returns>
	private	FinishPattern.AttackStep	GetAttackStepFromSkillStep( int skill_emit_step )
	{
		// AS_01 is the default result, so a skill emit step that neither dictionary maps to comes
		// back as AS_01, the same as a real match at AS_01. The offense dictionary is checked
		// before the defense one at each step, and the first step that matches wins.
		FinishPattern.AttackStep	attack_step = FinishPattern.AttackStep.AS_01;
		for ( FinishPattern.AttackStep i = FinishPattern.AttackStep.AS_01; i < FinishPattern.AttackStep.AS_MAX; ++ i )
		{
			if ( m_OffenseSkillEmitStepsByAttackStep[i] == (FinishPattern.SkillEmitStep)skill_emit_step
				|| m_DefenseSkillEmitStepsByAttackStep[i] == (FinishPattern.SkillEmitStep)skill_emit_step )
			{
				attack_step = i;
				break;;
			}
		}
		return	attack_step;
	}

	/// <summary>
	/// 攻防双方が居ない場合の解析
	/// </summary>
	/// <param name="attacker">攻撃チームのプレイヤー</param>
	/// <param name="defender">防衛チームのプレイヤー</param>
	/// <param name="attack_step">解析中の攻撃ステップ</param>
	/// <param name="attack_skill">攻撃スキル</param>
	/// <param name="defence_skill">防衛スキル</param>
	/// <returns>RecalculationStepが必要かどうか</returns>
	private	bool	CalculateVsFeeldPlayerResult( Player attacker, Player defender, int attack_step, FinishPattern.SkillEmitStep attack_skill, FinishPattern.SkillEmitStep defence_skill )
	{
		// Each side's value starts at 0, so a missing attacker or defender enters the duel with
		// only its skill intensity. Returns isShot, or false after it has started a recalculation.
		int	attackValue = 0;
		int	defendValue = 0;

		SkillEmittersData	attacker_skill = this.mSkillEmitData[ (int)attack_skill ];
		SkillEmittersData	reciever_skill = this.mSkillEmitData[ (int)defence_skill ];

		int	attacker_skill_value = ( attacker_skill == null ) ? 0 : attacker_skill.intensity;
		int	defender_skill_value = ( reciever_skill == null ) ? 0 : reciever_skill.intensity;

		FinishPatternPlayerSelection	attacker_selection = this.mPlayerSelections[ attack_step ][0];
		FinishPatternPlayerSelection	defender_selection = this.mPlayerSelections[ attack_step ][1];

		//ボランチ下がる
		if ( attacker != null )
		{
			// Example: a parameter of 100, both boosters at 1.0 and a lastPassBonus of 5 give 105.
			// The previous duel's margin is added after the boosters, so a negative margin lowers
			// this attack.
			attackValue =	(int)( CalculatePlayerParam( attacker, attacker_selection )
							* FiveBackCounterAttackBooster( attacker ) * _1_1_CounterAttackBooster( attacker ) ) +
							this.lastPassBonus;
		}

		//ボランチ下がる
		if ( defender != null )
		{
			defendValue =	(int)( CalculatePlayerParam( defender, defender_selection )
							* FiveBackTikiTakaDefenseBooster( defender ) );
		}

		// UnityEngine.Random.Range(float, float) picks a value between the base and the base times
		// randomAdjuster. With a base of 105 and an adjuster of 1.2, attackValue ends up between
		// 105 and 126, and is then truncated to int.
		attackValue = (int)UnityEngine.Random.Range( (float)attackValue, (float)attackValue * this.randomAdjuster );
		defendValue = (int)UnityEngine.Random.Range( (float)defendValue, (float)defendValue * this.randomAdjuster );
		
		// The log shows attack power without the carried bonus, and defense power with its skill
		// intensity already added. For an attack roll of 110 and a bonus of 5, the log shows 105.
		this.m_SuccessRateLog[ attack_step ].m_AttackPower				= attackValue - this.lastPassBonus;
		this.m_SuccessRateLog[ attack_step ].m_DefensePower				= defendValue + defender_skill_value;
		this.m_SuccessRateLog[ attack_step ].m_AttackSkillIntensity		= attacker_skill_value;
		this.m_SuccessRateLog[ attack_step ].is_EmitDefenseSkill		= ( reciever_skill != null );

		//	スキルの優劣度合い
		attackValue += attacker_skill_value;
		defendValue += defender_skill_value;

		//スキル加味の優劣度合い
		this.lastPassBonus = attackValue - defendValue;
		// Example: an attack of 110 plus intensity 20 against a defense of 95 gives a margin of
		// 35. That margin becomes both this step's degree of success and the lastPassBonus that
		// the next duel adds to its attack.
		this.degreesOfSuccess[ attack_step ] = this.lastPassBonus;

		//「攻撃側削る」発動
		if ( attacker_skill != null && attacker_skill.prop_give_damage == 1 )
		{//攻撃側に発動
			// Each side's damaging skill takes effect unless the opposing side's skill is present
			// and has prop_avoid_damage set to 1.
			if ( ( reciever_skill == null ) || ( reciever_skill.prop_avoid_damage != 1 ) )
			{//防御側が発動していない、もしくは、「発動側ダメージ回避」パラメータがなければ効果発動
				this.damageBySkill( defender );
			}
		}

		//「防御側削る」発動
		if ( reciever_skill != null && reciever_skill.prop_give_damage == 1 )
		{//防御側に発動
			if ( ( attacker_skill == null ) || ( attacker_skill.prop_avoid_damage != 1 ) )
			{//攻撃側が発動していない、もしくは、「発動側ダメージ回避」パラメータがなければ効果発動
				this.damageBySkill( attacker );
			}
		}

		//やらせコード
		if ( this.m_theGame != null )
		{
			// When mIsYaocho is set, the score comparison is skipped. The result is true only when
			// the attacking team is the player's team, and energy is not reduced.
			if ( this.m_theGame.mIsYaocho )
			{
				return	( this.team == this.playerTeam ) ? true : false;
			}
		}

		//通常バトル
		bool	isShot = false;
		bool	attacker_Win = false;
		// Ties go to the defender, because only a strictly higher attack value wins.
		if ( attackValue > defendValue ) 
		{
			attacker_Win = true;
			isShot = true;
		} 

		//攻撃スキルがなくて、防御スキルがある場合
		if ( attacker_skill == null && reciever_skill != null )
		{
			//防衛次スキルがシュートスキルの場合
			if ( reciever_skill.GetBasePropType() == 3 )
			{
				// The defender's base prop type 3 skill cancels a pending lead-to-shot chain. The
				// chain's slots are cleared, the duels are recalculated from the earliest attack
				// step whose slot was cleared, and false is returned.
				if ( this.mIsPropLeadToShot )
				{
					//リテイクフラグを入れて攻防値の補正をする
					int	clear_min_attack_step = attack_step;
					this.mIsPropLeadToShot = false;
					this.ClearPropLeadToShot( ref clear_min_attack_step );
					this.RecalculationResult( clear_min_attack_step, attack_step );
					return false;
				}
				isShot = false;
			}
		} 
		else
		if ( attacker_skill != null && reciever_skill != null )
		{
			//防御次スキルがシュートスキルの場合
			if ( reciever_skill.GetBasePropType() == 3 )
			{
				//リードシュートのやらせのフラグを削除
				int	clear_min_attack_step = attack_step;
				if ( this.mIsPropLeadToShot )
				{
					this.mIsPropLeadToShot = false;
					this.ClearPropLeadToShot( ref clear_min_attack_step );
				}

				// When both sides have skills and the defender's has base prop type 3, the
				// attacker's skill at this step is always dropped, whether or not a lead-to-shot
				// chain existed. The duel is then recalculated from clear_min_attack_step, which
				// is this step unless clearing reached an earlier one.
				this.mSkillEmitData[ (int)attack_skill ] = null;
				this.mSkillEmitPosData[ (int)attack_skill ] = null;
				this.RecalculationResult( clear_min_attack_step, attack_step );
				return false;
			}
		}

		// A pending lead-to-shot flag turns this duel into a shot even when the defender had the
		// higher value.
		if ( this.mIsPropLeadToShot )
		{
			isShot = true;
		}

		//モチベーション値削除
		if ( ( attacker != null ) && ( defender != null ) )
		{
			// Energy is reduced only when both players exist, and it comes from the winner: the
			// attacker on a win, otherwise the defender.
			if ( attacker_Win )
			{
				this.reducePlayerEnergy( attacker );
			}
			else
			{
				this.reducePlayerEnergy( defender );
			}
		}

		return	isShot;
	}

	/// <summary>
	/// Finds every filled slot whose skill has prop_lead_to_shot set to 1. It follows that skill's
	/// forward chain (prop_continuous_to) and backward chain (prop_continuous_from) by id, then
	/// empties the slot. clear_min_attack_step is lowered to the earliest attack step among all
	/// emptied slots, so the caller can recalculate from there.
	/// </summary>
	private	void	ClearPropLeadToShot( ref int clear_min_attack_step )
	{
		//全てのシュートモードを戻す
		for ( int i = 0; i < this.mSkillEmitData.Length; ++ i )
		{
			if ( this.mSkillEmitData[i] != null && this.mSkillEmitData[i].prop_lead_to_shot == 1 )
			{
				//シュートに続いているものもやる
				if ( this.mSkillEmitData[i].prop_continuous_to != 0 )
				{
					this.ClearPropLeadToSkill( this.mSkillEmitData[i].prop_continuous_to, ref clear_min_attack_step );
				}
				//シュートを引っ張ってくる物もやる
				if ( this.mSkillEmitData[i].prop_continuous_from != 0 )
				{
					this.ClearPropLeadFromSkill( this.mSkillEmitData[i].prop_continuous_from, ref clear_min_attack_step );
				}

				this.mSkillEmitData[i] = null;
				this.mSkillEmitPosData[i] = null;

				//必要ならskill_emit_stepの値を差し変える
				int	clear_step = (int)this.GetAttackStepFromSkillStep( i );
				// GetAttackStepFromSkillStep falls back to AS_01, so a slot with no mapped attack
				// step pulls the minimum down to AS_01.
				if ( clear_min_attack_step > clear_step )
				{
					clear_min_attack_step = clear_step;
				}
			}
		}
	}

	/// <summary>
	/// Clears every slot whose skill id matches skill_emit_id, following prop_continuous_to through
	/// recursion before each slot is emptied. It lowers clear_min_attack_step the same way
	/// ClearPropLeadToShot does.
	/// </summary>
	private	void	ClearPropLeadToSkill( int skill_emit_id, ref int clear_min_attack_step )
	{
		//全てのシュートモードを戻す
		for ( int i = 0; i < this.mSkillEmitData.Length; ++ i )
		{
			if ( this.mSkillEmitData[i] != null && this.mSkillEmitData[i].id == skill_emit_id )
			{
				if ( this.mSkillEmitData[i].prop_continuous_to != 0 )
				{
					this.ClearPropLeadToSkill( this.mSkillEmitData[i].prop_continuous_to, ref clear_min_attack_step );
				}

				this.mSkillEmitData[i] = null;
				this.mSkillEmitPosData[i] = null;

				//必要ならskill_emit_stepの値を差し変える
				int	clear_step = (int)this.GetAttackStepFromSkillStep( i );
				if ( clear_min_attack_step > clear_step )
				{
					clear_min_attack_step = clear_step;
				}
			}
		}
	}

	/// <summary>
	/// This mirrors ClearPropLeadToSkill, but it walks backwards through prop_continuous_from, so
	/// the skills that led into a shot skill are removed as well.
	/// </summary>
	private	void	ClearPropLeadFromSkill( int skill_emit_id, ref int clear_min_attack_step )
	{
		//全てのシュートモードを戻す
		for ( int i = 0; i < this.mSkillEmitData.Length; ++ i )
		{
			if ( this.mSkillEmitData[i] != null && this.mSkillEmitData[i].id == skill_emit_id )
			{
				if ( this.mSkillEmitData[i].prop_continuous_from != 0 )
				{
					this.ClearPropLeadFromSkill( this.mSkillEmitData[i].prop_continuous_from, ref clear_min_attack_step );
				}

				this.mSkillEmitData[i] = null;
				this.mSkillEmitPosData[i] = null;

				//必要ならskill_emit_stepの値を差し変える
				int	clear_step = (int)this.GetAttackStepFromSkillStep( i );
				if ( clear_min_attack_step > clear_step )
				{
					clear_min_attack_step = clear_step;
				}
			}
		}
	}

	/// <summary>
	/// Decides whether a candidate skill may be chosen for the current shot type and scene. A skill
	/// that continues from an earlier one is accepted and written into skill_emit_step right here,
	/// as a side effect.
	/// </summary>
	private	bool	IsDecisionPropFlag( SkillEmittersData emit_data, ShotType shot_type, int cut_scene_id, int skill_emit_step, Player player )
	{
		//頭に合わせるのは300番台だけ
		if ( ( emit_data.prop_type / 10 ) == 1 && shot_type == ShotType.Head )
		{
			// A prop_type from 10 to 19 (the integer division gives 1) is rejected for a header.
			return	false;
		}

		//足シュートのみのスキルなのに、足シュートでなかったら
		if ( ( emit_data.prop_type / 20 ) == 1 && (int)shot_type == 0 )
		{
			// A prop_type from 20 to 39 is rejected when shot_type has the value 0.
			return	false;
		}

		// A follow-up skill is accepted only if the skill it continues from is already present in
		// some slot, matched by id. When it is, the skill gets its flags applied and takes this
		// step's slot without any probability roll.
		if ( emit_data.prop_continuous_from > 0 )
		{
			//前に発動したスキルからのフラグを持っていたら、必ず発動するようにしとく

			if ( this.mSkillEmitData.Where( ( data ) => data != null ).Select( ( data ) => data.id ).Contains( emit_data.prop_continuous_from ) )
			{
				this.UpdatePropFlag( emit_data, player );
				this.mSkillEmitPosData[ skill_emit_step ] =
					this.mSkillEmitPosData[ skill_emit_step ] = SkillEmitPositionsDataManager.GetSkillEmitPositionsDataFromPositionID( emit_data.skill_emit_position_id );
				// Filling the slot here is what makes DecisionSkillEmit return this skill through
				// its "already has a skill" check, which runs after the candidate loop.
				this.mSkillEmitData[ skill_emit_step ] = emit_data;


				return	true;
			}
			else
			{
				return	false;
			}
		}
		else
		//インターセプトスキル
		if ( emit_data.prop_intercept == 1 )
		{
			//インターセプトスキル発動済みなら何もしない
			if ( this.isIntercepted == false )
			{
				//インターセプト可能なシーンか調べて
				FinishPatternCutScenesData	cutSceneData = FinishPatternCutScenesDataManager.GetCutSceneData( cut_scene_id );
				if ( cutSceneData != null )
				{
					// An intercept skill qualifies only if no intercept has happened yet, the cut
					// scene exists and is interceptable with the matching value, and no
					// interceptor has been set.
					if ( cutSceneData.interceptable == emit_data.prop_intercept )
					{
						//発動していれば処理フラグに発動フラグをぶち込んで設定
						if ( this.interceptor == null )
						{
							return	true;
						}
					}
				}
			}
		}
		else
		{
			// A skill with no continuation and no intercept property passes this check once it has
			// cleared the shot-type filters.
			return	true;
		}

		return	false;
	}

	/// <summary>
	/// Returns the skill for this step. The order of checks is: a slot that is already filled, then
	/// a follow-up skill placed while candidates are gathered, then up to two sorted candidates
	/// rolled in turn. For the goalkeeper, a failed decision can still fill slot 21 through
	/// RemediesUnbreakable.
	/// </summary>
	private	SkillEmittersData	DecisionSkillEmit( int cut_scene_id, int skill_emit_step, Player player, ShotType shot_type )
	{
		//既にスキルが選出されている場合
		if ( this.mSkillEmitData[ skill_emit_step ] != null && this.mSkillEmitData[ skill_emit_step ].id > 0 )
		{
			// A slot filled earlier, for example by SkillContinuous, is reused without a roll. Its
			// flags are applied again for this player.
			this.UpdatePropFlag( mSkillEmitData[ skill_emit_step ], player );
			return	this.mSkillEmitData[ skill_emit_step ];
		}

		//使用スキル決定
		List<SkillEmittersData>	emitters_data = new List<SkillEmittersData>();
		bool	decision_unbreakable = false;
		// Without position data for this cut scene and step, no skill is chosen, and the keeper
		// fallback does not run.
		SkillEmitPositionsData[] skillEmitPositionsData = SkillEmitPositionsDataManager.GetSkillEmitPositionsData( cut_scene_id, skill_emit_step );
		if ( skillEmitPositionsData == null ) return null;

		foreach ( SkillEmitPositionsData pos in skillEmitPositionsData )
		{
			SkillEmittersData[]	emittersData = SkillEmittersDataManager.GetSkillEmittersData( pos.id );
			if ( emittersData != null )
			{
				foreach ( SkillEmittersData data in emittersData )
				{
					//	各プレイヤー毎のスキル確率最高値を取得
					if ( FinishPatternUtil.GetHigherSkillRatios( out skillSet, player, data.skill_logic_id ) &&
							this.IsContainEmitGroup1( data, player ) &&
							this.IsDecisionPropFlag( data, shot_type, cut_scene_id, skill_emit_step, player ) == true )
					{
						// A candidate must pass GetHigherSkillRatios for this player, match the
						// player's group by IsContainEmitGroup1, and pass the shot-type,
						// continuation and intercept rules of IsDecisionPropFlag.
						emitters_data.Add( data );
					}
				}
			}
		}
		
		//	スキルが既にある場合
		if ( this.mSkillEmitData[ skill_emit_step ] != null )
		{
			// This slot is only filled at this point if IsDecisionPropFlag accepted a follow-up
			// skill during the loop above. That skill takes priority over the sorted candidates.
			return	this.mSkillEmitData[ skill_emit_step ];
		} 

		//	スキルエミット確立スキルソート
		SkillEmittersData[] sort_data = this.GetEmitSkillSortData( emitters_data );
		// With no candidates, the keeper fallback runs with decision_unbreakable still false, so
		// both fallback passes are allowed.
		if ( sort_data.Length == 0 )
		{//発動スキルがない場合は、Nullを返す
			if ( this.TheGoalKeeper == player.gameObject )
			{
				this.RemediesUnbreakable( player, decision_unbreakable, emitters_data );
			}
			return null;
		}

		int	before_skill_ratio = 0;
		int defaultPossibility = 0;

		//	攻撃側削るは発動させない
		if ( this.TheGoalKeeper == player.gameObject && sort_data[0].prop_avoid_damage == 1 )
		{
			// A top candidate with prop_avoid_damage makes the fallback skip its first pass, which
			// draws from the candidates with intensity.
			decision_unbreakable = true;
		}

		// The first candidate is rolled with a threshold of 0. It is tried whenever its highest
		// ratio is positive, and its computed chance is stored in before_skill_ratio.
		if ( this.IsSkillEmit( sort_data[0], skill_emit_step, player, ref before_skill_ratio, defaultPossibility ) )
		{
			if ( this.TheGoalKeeper == player.gameObject && this.is_keeperUnbreakable == false )
			{
				this.RemediesUnbreakable( player, decision_unbreakable, emitters_data );
			}
			return	sort_data[0];
		}
		
		// This reads the skillSet field left by the last GetHigherSkillRatios call, normally the
		// first candidate's ratio. The second candidate is only tried if its own ratio is higher
		// than this value.
		defaultPossibility = skillSet.Value;

		if ( sort_data.Length >= 2 )
		{
			//	攻撃側削るは発動させない
			if ( this.TheGoalKeeper == player.gameObject && sort_data[1].prop_avoid_damage == 1 )
			{
				decision_unbreakable = true;
			}

			// The second roll's chance is reduced by the first candidate's computed chance. For
			// example, 40 minus 30 leaves a 10 percent chance.
			if ( this.IsSkillEmit( sort_data[1], skill_emit_step, player, ref before_skill_ratio, defaultPossibility ) )
			{
				if ( this.TheGoalKeeper == player.gameObject && this.is_keeperUnbreakable == false )
				{
					this.RemediesUnbreakable( player, decision_unbreakable, emitters_data );
				}
				return	sort_data[1];
			}
		}

		// Reached when both rolls fail. The fallback runs only if no keeper skill with
		// prop_avoid_damage has been applied yet.
		if ( this.TheGoalKeeper == player.gameObject && this.is_keeperUnbreakable == false )
		{
			this.RemediesUnbreakable( player, decision_unbreakable, emitters_data );
		}

		return	null;
	}

	//発動スキルがない時に、抗えず失点するスキルを代用でいれる
	private void RemediesUnbreakable( Player keeper, bool decision_unbreakable, List<SkillEmittersData> emitters_data )
	{
		// Gives the keeper a damage-avoiding skill in slot 21 when none was chosen. It first tries
		// candidates that have intensity, then candidates with zero intensity. On success,
		// IsSkillEmit sets is_keeperUnbreakable through UpdatePropFlag, and that flag stops the
		// second pass from running.
		int	before_skill_ratio = 0;

		if ( this.is_keeperUnbreakable == false && decision_unbreakable == false )
		{
			//スキル発動値がある物
			List<SkillEmittersData> with_intensity_datas = emitters_data.Where( ( data ) => 0 < data.intensity && data.prop_avoid_damage == 1 ).ToList();
			// Only candidates with positive intensity and prop_avoid_damage set to 1 are
			// considered in this first pass.
			if ( 0 < with_intensity_datas.Count )
			{
				//	一番スキル発動率が高いスキル当てはめ
				SkillEmittersData	emitter_data = null;
				int	data_skill_rate = 0;
				int	highSkillRatio;
				FinishPatternUtil.SKillSet	skillSet = null;

				foreach ( SkillEmittersData data in with_intensity_datas )
				{
					//	各キーパー毎の反発スキル確率最高値を取得
					if ( FinishPatternUtil.GetHigherSkillRatios( out skillSet, keeper, data.skill_logic_id ) )
					{
						highSkillRatio = skillSet.Value;
						// The comparison is strict and starts from 0, so ties keep the earlier
						// skill and a skill with a ratio of 0 is never picked.
						if ( data_skill_rate < highSkillRatio )
						{
							data_skill_rate = highSkillRatio;
							emitter_data = data;
						}
					}
				}

				// The threshold of 0 means the chosen skill is rolled whenever its ratio is
				// positive. A failed roll falls through to the zero-intensity pass.
				if ( emitter_data != null && this.IsSkillEmit( emitter_data, 21, keeper, ref before_skill_ratio, 0 ) )
				{
					return;
				}
			}
		}

		// This pass runs after a failed first pass, or instead of it when decision_unbreakable is
		// set.
		if ( this.is_keeperUnbreakable == false )
		{
			//発動スキルがない物
			List<SkillEmittersData> unintense_datas = emitters_data.Where( ( data ) => 0 == data.intensity && data.prop_avoid_damage == 1 ).ToList();
			if ( 0 < unintense_datas.Count )
			{
				//	一番スキル発動率が高いスキル当てはめ
				SkillEmittersData	emitter_data = null;
				int	data_skill_rate = 0;
				before_skill_ratio = 0;
				int	highSkillRatio;
				FinishPatternUtil.SKillSet	skillSet = null;

				foreach ( SkillEmittersData data in unintense_datas )
				{
					//	各キーパー毎の反発スキル確率最高値を取得
					if ( FinishPatternUtil.GetHigherSkillRatios( out skillSet, keeper, data.skill_logic_id ) )
					{
						highSkillRatio = skillSet.Value;
						if ( data_skill_rate < highSkillRatio )
						{
							data_skill_rate = highSkillRatio;
							emitter_data = data;
						}
					}
				}

				//条件を無視して、シュートセーブスキルを当てはめ
				if ( emitter_data != null )
				{
					// The pick still goes through IsSkillEmit, so it can fail the roll or be
					// blocked by mIsNoneSkill.
					this.IsSkillEmit( emitter_data, 21, keeper, ref before_skill_ratio, 0 );
				}
			}
		}
	}
	
	/// <summary>
	/// Refreshes the skillSet field for this player and skill. The skill is tried only when its
	/// ratio is higher than before_skill_ratio. On success, the skill and its position data are
	/// written into skill_emit_step.
	/// </summary>
	private	bool	IsSkillEmit( SkillEmittersData emitter_data, int skill_emit_step, Player player, ref int skill_ratio, int before_skill_ratio )
	{
		if ( FinishPatternUtil.GetHigherSkillRatios( out skillSet, player, emitter_data.skill_logic_id ) )
		{
			// When this branch applies, a base prop type 1 skill of the player's team is stored
			// without a roll and without UpdatePropFlag.
			if ( this.m_theGame.mIsEmitShotAndGoal && this.playerTeam == player.mHisTeam && emitter_data.GetBasePropType() == 1 )
			{//ゴール率の時はシュートスキルのみ100％
				this.mSkillEmitData[ skill_emit_step ] = emitter_data;
				this.mSkillEmitPosData[ skill_emit_step ] = SkillEmitPositionsDataManager.GetSkillEmitPositionsDataFromPositionID( emitter_data.skill_emit_position_id );

				return	true;
			}

			// A successful roll applies the skill's flags before the slot is filled.
			if ( before_skill_ratio < skillSet.Value )
			{
				if ( this.IsSkillEmit( emitter_data, ref skill_ratio ) == true )
				{
					this.UpdatePropFlag( emitter_data, player );
					this.mSkillEmitData[ skill_emit_step ] = emitter_data;
					this.mSkillEmitPosData[ skill_emit_step ] = SkillEmitPositionsDataManager.GetSkillEmitPositionsDataFromPositionID( emitter_data.skill_emit_position_id );

					return	true;
				}
			}
		}

		return	false;
	}

	/// <summary>
	/// Draws a number from 0 to 99, since the integer Random.Range excludes its upper bound.
	/// mIsNoneSkill blocks every skill. The method depends on the caller having just refreshed the
	/// skillSet field.
	/// </summary>
	private	bool	IsSkillEmit( SkillEmittersData emitter_data, ref int skill_ratio )
	{
		int rondom = UnityEngine.Random.Range( 0, 100 );
		if ( this.m_theGame != null )
		{
			if ( this.m_theGame.mIsNoneSkill == true )
			{
				return	false;
			}
		}

		// The chance is the ratio scaled by possibility_scale percent, minus the incoming value,
		// and it is written back through the ref parameter. Example: a ratio of 60 at scale 50
		// with an incoming value of 0 gives a chance of 30, so the skill fires on draws 0 to 29.
		skill_ratio = (int)( this.skillSet.Value * ( emitter_data.possibility_scale / 100f ) ) - skill_ratio;

		if ( rondom < skill_ratio )
		{
			return	true;
		}

		return	false;
	}

	/// <summary>
	/// A goalkeeper qualifies only through group1_GK. A field player qualifies through the flag at
	/// his position type in mPropFieldPlayerGroup1.
	/// </summary>
	private	bool	IsContainEmitGroup1( SkillEmittersData emitter_data, Player player )
	{
		if ( emitter_data.group1_GK == 1 && player.mPositionCategory == (int)Player.category.GK )
		{
			return	true;
		}
		else
		{
			if ( player.mPositionCategory == (int)Player.category.GK )
			{
				return	false;
			}
			else
			{
				// This assumes every non-GK player has a FieldPlayer component. Its mPositionType
				// indexes the group array.
				FieldPlayer	fieldPlayer = player.gameObject.GetComponent<FieldPlayer>();
				if ( emitter_data.mPropFieldPlayerGroup1[ (int)( fieldPlayer.mPositionType ) ] == 1 )
				{
					return	true;
				}
			}
		}

		return	false;
	}

	/// <summary>
	/// True if any of the first 18 group2 flags is 1. The array must hold at least 18 entries.
	/// </summary>
	private	bool	IsContainEmitGroup2( SkillEmittersData emitter_data )
	{
		for ( int i = 0; i < 18; ++ i )
		{
			if ( emitter_data.mPropFieldPlayerGroup2[i] == 1 )
			{
				return	true;
			}
		}

		return	false;
	}

	/// <summary>
	/// Returns whichever of playerTeam and opposingTeam is not team, and returns opposingTeam when
	/// team is playerTeam.
	/// </summary>
	private	Team	GetDefenseTeam()
	{
		return ( team == this.playerTeam ) ? this.opposingTeam : this.playerTeam;
	}

	/// <summary>
	/// Places the skill named by prop_continuous_to into the slot at its position data's
	/// skill_emit_step. When that step is reached, DecisionSkillEmit then returns it without a
	/// roll. Nothing happens if the id or its position data is not found.
	/// </summary>
	private	void	SkillContinuous( SkillEmittersData emit_data )
	{
		if ( emit_data.prop_continuous_to != 0 )
		{
			//次の発動スキルを入れる
			SkillEmittersData	sed = SkillEmittersDataManager.GetSkillEmittersDataFromID( emit_data.prop_continuous_to );
			if ( sed != null )
			{
				//解析StepをSeachして入れる
				SkillEmitPositionsData	epd = SkillEmitPositionsDataManager.GetSkillEmitPositionsDataFromPositionID( sed.skill_emit_position_id );
				if ( epd != null )
				{
					this.mSkillEmitData[ epd.skill_emit_step ] = sed;
					this.mSkillEmitPosData[ epd.skill_emit_step ] = SkillEmitPositionsDataManager.GetSkillEmitPositionsDataFromPositionID( sed.skill_emit_position_id );
				}
			}
		}
	}
#endregion

	//前提条件(決勝ステップ番号ステップ番号が攻撃/防御順に並んでいる事)
	public	FinishPatternPlayerSelection	GetPlayerSelection( int attack_step, bool isOffensiveTeam )
	{
		// Returns the first offense or the first defense selection of the step, or null if the
		// step has no array or no selection of that side.
		FinishPatternPlayerSelection[] selections = this.mPlayerSelections[ attack_step ];
		if ( selections != null )
		{
			foreach ( FinishPatternPlayerSelection selection in selections )
			{
				if ( this.IsOffencePlayerSelection( selection ) )
				{//Offense
					if ( isOffensiveTeam )
					{
						return	selection;
					}
				}
				else
				{//Defende
					if ( isOffensiveTeam == false )
					{
						return	selection;
					}
				}
			}
		}

		return null;
	}




	//チームによってセットプレイシュートの数を記録
	private	void	CountUpSetplay()
	{
		// Set-play counts and shot counts are kept separately for the player's team and for the
		// opponent, according to which team is attacking.
		if ( this.team == this.playerTeam )
		{
			MatchData.PlayerStats.setPlayCount ++;
		}
		else
		{
			MatchData.OpponentStats.setPlayCount++;
		}
	}

	//チームによってシュートの数を記録
	private	void	CountUpShot()
	{
		if ( this.team == this.playerTeam )
		{
			MatchData.PlayerStats.shootCount ++;
		}
		else
		{
			MatchData.OpponentStats.shootCount ++;
		}
	}

	/// <summary>
	/// Applies a skill's side effects to the shared state. mVsKeeperPriority only ever rises to the
	/// highest priority seen. mIsPropLeadToShot and is_keeperUnbreakable are only set here and are
	/// cleared elsewhere.
	/// </summary>
	private	void	UpdatePropFlag( SkillEmittersData emitter_data, Player player )
	{
		if ( emitter_data == null ) return;

		if ( this.mVsKeeperPriority < emitter_data.vs_keeper_priority )
		{
			this.mVsKeeperPriority = emitter_data.vs_keeper_priority;
		}
		if ( emitter_data.prop_lead_to_shot == 1 )
		{
			this.mIsPropLeadToShot = true; 
		}
		if ( player != null )
		{
			if ( this.TheGoalKeeper == player.gameObject && emitter_data.prop_avoid_damage == 1 )
			{
				this.is_keeperUnbreakable = true; 
			}
		}
	}
	
	/// <summary>
	/// For each selection in order: an offense selection with scene_type 0 is taken as it is. With
	/// scene_type 1, the offense selection is chosen by attacker kind, player_type 0 for a
	/// FieldPlayer and 1 for a GoalKeeper. Any non-offense selection becomes the defender. A later
	/// match overwrites an earlier one.
	/// </summary>
	private	void	SetPlayerSelection( Player attacker, FinishPatternPlayerSelection[] new_selection, ref FinishPatternPlayerSelection attacker_selection, ref FinishPatternPlayerSelection defender_selection )
	{
		for ( int i = 0; i < new_selection.Length; ++ i )
		{
			if ( this.IsOffencePlayerSelection( new_selection[i] ) )
			{
				//シーンによって攻撃プレイヤーの抽出方法を変える
				//通常
				if ( new_selection[i].scene_type == 0 )
				{
					attacker_selection = new_selection[i];
				}
				else
				//縦股
				if ( new_selection[i].scene_type == 1 && attacker != null )
				{
					if ( attacker is FieldPlayer && new_selection[i].player_type == 0 )
					{
						attacker_selection = new_selection[i];
					}
					else
					if ( attacker is GoalKeeper && new_selection[i].player_type == 1 )
					{
						attacker_selection = new_selection[i];
					}
				}
			}
			else
			{
				//必ず守りは1番目
				defender_selection = new_selection[i];
			}
		}
	}

	//攻撃シュートのスキル発動スキル解析ステップを先から割り出す
	public	static	int	GetAttackStepFromOffenseSkillEmitStep( int skill_emit_step )
	{
		// Returns the attack step index whose offense skill emit step equals the argument, or 0
		// when none does.
		return	FinishPattern.GetAttackStepFromSkillEmitStep( skill_emit_step, FinishPattern.m_OffenseSkillEmitStepsByAttackStep );
	}
	
	//ボランチ下がる
	private	float	FiveBackCounterAttackBooster( Player player )
	{
		// The multiplier is 1.0 unless the pattern is 0, 35 or 36 and the attacker's team has
		// exactly the configured number of last-line backs.
		float	fiveBackCounterAttackBooster = 1.0f;

		//	サンバ、クラブ監督特集第３章：５秒後の選択
		if ( this.FinishPatternID == 0 || this.FinishPatternID == 35 || this.FinishPatternID == 36 )
		{
			int	last_line_member = player.mHisTeam.mRoleIndex[ (int)Team.Roles.BACK_LAST_LINE ].Length;
			if ( last_line_member == MatchConstantDataManager.Get("5_BACK_LAST_LINE_NUMBER").intValue )
			{
				// The constant is a percentage. For example, 120 becomes a factor of 1.2 on the
				// attack value.
				fiveBackCounterAttackBooster = MatchConstantDataManager.Get("5_BACK_COUNTER_ATTACK_BOOSTER").floatValue / 100f;
			}
		}

		return	fiveBackCounterAttackBooster;
	}

	//攻撃シュートのスキル発動スキル解析ステップを先から割り出す
	public	static	int	GetAttackStepFromDefenseSkillEmitStep( int skill_emit_step )
	{
		return	FinishPattern.GetAttackStepFromSkillEmitStep( skill_emit_step, FinishPattern.m_DefenseSkillEmitStepsByAttackStep );
	}

	//攻撃シュートのスキル発動スキル解析ステップを先から割り出す
	private	static	int	GetAttackStepFromSkillEmitStep( int skill_emit_step, Dictionary<AttackStep, SkillEmitStep> dic )
	{
		// A linear search over every AttackStep from AS_01 to AS_MAX. The dictionary needs an
		// entry for each of these keys, or the indexer throws KeyNotFoundException.
		for ( int i = (int)FinishPattern.AttackStep.AS_01; i < (int)FinishPattern.AttackStep.AS_MAX;++i )
		{
			if ( dic[ (FinishPattern.AttackStep)i ] == (FinishPattern.SkillEmitStep)skill_emit_step )
			{
				return	i;
			}
		}

		// 0 is also the result when nothing matches, so a miss cannot be told apart from a match
		// at index 0.
		return	0;
	}

	//----------------------------------------------------------
	//CB下がる
	private	float	_1_1_CounterAttackBooster( Player player )
	{
		// Applies to patterns 0, 35 and 36 when the attacking team's selected formation ID is 8 or
		// 26. The constant is likewise divided by 100.
		float	backCounterAttackBooster = 1.0f;

		//	サンバ、クラブ監督特集第４章：真ん中の起点
		if ( this.FinishPatternID == 0 || this.FinishPatternID == 35 || this.FinishPatternID == 36 )
		{
			int	last_line_member = player.mHisTeam.mSelectedFormationID;
			if ( last_line_member == 8 || last_line_member == 26 )
			{
				backCounterAttackBooster = MatchConstantDataManager.Get("X_X_1_1_COUNTER_ATTACK_BOOSTER").floatValue / 100f;
			}
		}

		return	backCounterAttackBooster;
	}

	private	float	FiveBackTikiTakaDefenseBooster( Player player )
	{
		// The defensive counterpart, applied to the defender's value in patterns 37 and 38 when
		// his team has the configured number of last-line backs.
		float	fiveBackTikiTakaDefenseBooster = 1.0f;

		//	サンバ、クラブ監督特集第３章：５秒後の選択
		if ( this.FinishPatternID == 37 || this.FinishPatternID == 38 )
		{
			int	last_line_member = player.mHisTeam.mRoleIndex[ (int)Team.Roles.BACK_LAST_LINE ].Length;
			if ( last_line_member == MatchConstantDataManager.Get("5_BACK_LAST_LINE_NUMBER").intValue )
			{
				fiveBackTikiTakaDefenseBooster = MatchConstantDataManager.Get("5_BACK_TIKI_TAKA_DEFENSE_BOOSTER").floatValue / 100f;
			}
		}

		return	fiveBackTikiTakaDefenseBooster;
	}

	public	void	ResetReverseFlag()
	{
		// reverseFlag becomes true only when pattern data exists for FinishPatternID and its
		// reverser_flag is not zero. Otherwise it is reset to false.
		FinishPatternsData	data = FinishPatternsDataManager.Get( this.FinishPatternID );
		if ( data != null && data.reverser_flag != 0 )
		{
			this.reverseFlag = true;
		}
		else
		{
			this.reverseFlag = false;
		}
	}


	// 仮死亡アニメ対応
	public	bool	IsExistMobPlayerArray( CutScene.CutSceneType type )
	{
		// Reports whether the array for that cut scene type has been created. Result never has an
		// array.
		switch ( type )
		{
		case CutScene.CutSceneType.Normal:
			return	( this.m_MobPlayerMemberArray == null ) ? false : true;

		case CutScene.CutSceneType.FK:
			return	( this.m_FKMobPlayerMemberArray == null ) ? false : true;

		case CutScene.CutSceneType.Goal:
			return	( this.m_GoalMobPlayerMemberArray == null ) ? false : true;

		case CutScene.CutSceneType.Result:
			return	false;
		}

		return	false;
	}

	public	void	SetMobPlayerMemberID( CutScene.CutSceneType type, int role_id, GameObject player_obj )
	{
		switch ( type )
		{
		case CutScene.CutSceneType.Normal:
			if ( this.m_MobPlayerMemberArray == null )
			{
				// The arrays are created on first use with 17 slots, so role_id must lie between 0
				// and 16.
				this.m_MobPlayerMemberArray = new UnityEngine.GameObject[17];
			}

			// A later call with the same role_id replaces the stored object.
			this.m_MobPlayerMemberArray[ role_id ] = player_obj;

			break;
		case CutScene.CutSceneType.FK:
			if ( this.m_FKMobPlayerMemberArray == null )
			{
				this.m_FKMobPlayerMemberArray = new UnityEngine.GameObject[17];
			}

			this.m_FKMobPlayerMemberArray[ role_id ] = player_obj;

			break;
		case CutScene.CutSceneType.Goal:
			if ( this.m_GoalMobPlayerMemberArray == null )
			{
				this.m_GoalMobPlayerMemberArray = new UnityEngine.GameObject[17];
			}

			this.m_GoalMobPlayerMemberArray[ role_id ] = player_obj;

			break;
		case CutScene.CutSceneType.Result:
			break;
		}

	}

	/// <summary>
	/// Empties and drops all three arrays. Afterwards IsExistMobPlayerArray returns false, and the
	/// next SetMobPlayerMemberID creates a fresh array.
	/// </summary>
	public	void	ReleaseMobPlayerMemberArray()
	{
		if ( this.m_MobPlayerMemberArray != null )
		{
			for ( int i = 0; i < this.m_MobPlayerMemberArray.Length; ++ i )
			{
				this.m_MobPlayerMemberArray[ i ] = null;
			}

			this.m_MobPlayerMemberArray = null;
		}

		if ( this.m_FKMobPlayerMemberArray != null )
		{
			for ( int i = 0; i < this.m_FKMobPlayerMemberArray.Length; ++ i )
			{
				this.m_FKMobPlayerMemberArray[ i ] = null;
			}
			
			this.m_FKMobPlayerMemberArray = null;
		}

		if ( this.m_GoalMobPlayerMemberArray != null )
		{
			for ( int i = 0; i < this.m_GoalMobPlayerMemberArray.Length; ++ i )
			{
				this.m_GoalMobPlayerMemberArray[ i ] = null;
			}
			
			this.m_GoalMobPlayerMemberArray = null;
		}
	}

	/// <summary>
	/// Returns null when the array for the type has not been created yet, and always for Result.
	/// </summary>
	public	GameObject	GetMobPlayerMemberObject( CutScene.CutSceneType type, int role_id )
	{
		switch ( type )
		{
		case CutScene.CutSceneType.Normal:
			if ( this.m_MobPlayerMemberArray != null )
			{
				return	this.m_MobPlayerMemberArray[ role_id ];
			}
			break;

		case CutScene.CutSceneType.FK:
			if ( this.m_FKMobPlayerMemberArray != null )
			{
				return	this.m_FKMobPlayerMemberArray[ role_id ];
			}
			break;

		case CutScene.CutSceneType.Goal:
			if ( this.m_GoalMobPlayerMemberArray != null )
			{
				return	this.m_GoalMobPlayerMemberArray[ role_id ];
			}
			break;

		case CutScene.CutSceneType.Result:
			break;
		}

		return	null;
	}



	private void	SetDummy( GameObject rolePlayer )
	{
	}

	private	GameObject	GetDummy()
	{
		return null;
	}

	/// <summary>
	/// Plain accessor pairs for the role GameObjects. TheGoalKeeper is the field that
	/// DecisionSkillEmit and UpdatePropFlag compare against.
	/// </summary>
	private void SetKeeper( GameObject rolePlayer )
	{
		TheGoalKeeper = rolePlayer;
	}

	private GameObject GetKeeper()
	{
		return TheGoalKeeper;
	}

	private void SetInitiator( GameObject rolePlayer )
	{
		initiator = rolePlayer;
	}

	private GameObject GetInitiator()
	{
		return initiator;
	}

	/// <summary>
	/// The InFoul variants keep separate fields from the normal ones, so setting one does not
	/// change the other.
	/// </summary>
	private void SetInitiatorInFoul( GameObject rolePlayer )
	{
		initiatorInFoulScene = rolePlayer;
	}

	private GameObject GetInitiatorInFoul()
	{
		return initiatorInFoulScene;
	}

	private void SetInitiatorOpponent( GameObject rolePlayer )
	{
		initiatorOpponent = rolePlayer;
	}

	private GameObject GetInitiatorOpponent()
	{
		return initiatorOpponent;
	}

	private void SetInitiatorOpponentInFoul( GameObject rolePlayer )
	{
		initiatorOpponentInFoulScene = rolePlayer;
	}

	private GameObject GetInitiatorOpponentInFoul()
	{
		return initiatorOpponentInFoulScene;
	}

	private void SetLastPasser( GameObject rolePlayer )
	{
		lastPasser = rolePlayer;
	}

	private GameObject GetLastPasser()
	{
		return lastPasser;
	}

	private void SetLastPasserInFoul( GameObject rolePlayer )
	{
		lastPasserInFoulScene = rolePlayer;
	}

	private GameObject GetLastPasserInFoul()
	{
		return lastPasserInFoulScene;
	}

	private void SetLastPasserOpponent( GameObject rolePlayer )
	{
		lastPasserOpponent = rolePlayer;
	}

	private GameObject GetLastPasserOpponent()
	{
		return lastPasserOpponent;
	}

	private void SetLastPasserOpponentInFoul( GameObject rolePlayer )
	{
		lastPasserOpponentInFoulScene = rolePlayer;
	}

	private GameObject GetLastPasserOpponentInFoul()
	{
		return lastPasserOpponentInFoulScene;
	}

	private void SetShooter( GameObject rolePlayer )
	{
		shooter = rolePlayer;
	}

	private GameObject GetShooter()
	{
		return shooter;
	}

	private void SetShooterInFoul( GameObject rolePlayer )
	{
		shooterInFoulScene = rolePlayer;
	}

	private GameObject GetShooterInFoul()
	{
		return shooterInFoulScene;
	}

	private void SetShooterOpponent( GameObject rolePlayer )
	{
		shooterOpponent = rolePlayer;
	}

	private GameObject GetShooterOpponent()
	{
		return shooterOpponent;
	}

	private void SetShooterOpponentInFoul( GameObject rolePlayer )
	{
		shooterOpponentInFoulScene = rolePlayer;
	}

	private GameObject GetShooterOpponentInFoul()
	{
		return shooterOpponentInFoulScene;
	}

	/// <summary>
	/// Each setter overwrites its field, and each getter returns it unchanged, including null when
	/// nothing was set.
	/// </summary>
	private void SetSecondFreeKicker( GameObject rolePlayer )
	{
		secondFreeKicker = rolePlayer;
	}

	private GameObject GetSecondFreeKicker()
	{
		return secondFreeKicker;
	}

	private void SetOtherAttackerA( GameObject rolePlayer )
	{
		mOtherAttackerA = rolePlayer;
	}

	private GameObject GetOtherAttackerA()
	{
		return mOtherAttackerA;
	}

	private void SetOtherAttackerAInFoul( GameObject rolePlayer )
	{
		mOtherAttackerAInFoulScene = rolePlayer;
	}

	private GameObject GetOtherAttackerAInFoul()
	{
		return mOtherAttackerAInFoulScene;
	}

	private void SetOtherOpponentA( GameObject rolePlayer )
	{
		mOtherOpponentA = rolePlayer;
	}

	private GameObject GetOtherOpponentA()
	{
		return mOtherOpponentA;
	}

	private void SetOtherOpponentAInFoul( GameObject rolePlayer )
	{
		mOtherOpponentAInFoulScene = rolePlayer;
	}

	private GameObject GetOtherOpponentAInFoul()
	{
		return mOtherOpponentAInFoulScene;
	}

	private void SetOtherAttackerB( GameObject rolePlayer )
	{
		mOtherAttackerB = rolePlayer;
	}

	private GameObject GetOtherAttackerB()
	{
		return mOtherAttackerB;
	}

	private void SetOtherOpponentB( GameObject rolePlayer )
	{
		mOtherOpponentB = rolePlayer;
	}

	private GameObject GetOtherOpponentB()
	{
		return mOtherOpponentB;
	}

	private void SetOtherAttackerC( GameObject rolePlayer )
	{
		mOtherAttackerC = rolePlayer;
	}

	private GameObject GetOtherAttackerC()
	{
		return mOtherAttackerC;
	}

	private void SetOtherOpponentC( GameObject rolePlayer )
	{
		mOtherOpponentC = rolePlayer;
	}

	private GameObject GetOtherOpponentC()
	{
		return mOtherOpponentC;
	}

	/// <summary>
	/// The other-attacker accessors follow the same single-field pattern as the ones above.
	/// </summary>
	private void SetOtherAttackerD( GameObject rolePlayer )
	{
		mOtherAttackerD = rolePlayer;
	}

	private GameObject GetOtherAttackerD()
	{
		return mOtherAttackerD;
	}
}
