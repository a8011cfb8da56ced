/*
 * Part of the FinishPattern component that picks which players take part in each attack step of a
 * finishing pattern, scores them, and resolves the offence-versus-defence contest at each step.
 * Selection data rows are turned into players through SelectGroup1, SelectGroup2, SelectKickOrHead
 * and SelectFieldAndGK. Each of these compares weighted stat sums from CalculatePlayerParam,
 * scaled by current energy and randomized by playerSelectRandomFactor. VsFieldPlayer then drives a
 * step: it picks both players, records their energy, applies contact and skill effects, and either
 * flags an interception or computes the result. Chosen roles, selected players and per-step
 * energies are held in shared fields such as mPlayerSelections, mChanceResultLog and the energy
 * logs. RecalculationResult later reads these to roll a range of steps back and replay it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class FinishPattern : MonoBehaviour
{
	/// <summary>
	/// Sends the player to the field-player or goalkeeper energy rule by runtime type; anything
	/// that is not a FieldPlayer is cast to GoalKeeper.
	/// </summary>
	private void reducePlayerEnergy(global::Player player)
	{
		if ( player != null )
		{
			if(player is FieldPlayer)
			{
				reduceFieldPlayerEnergy((FieldPlayer)player);
			}
			else
			{
				reduceGoalKeeperEnergy((GoalKeeper)player);
			}
		}
	}

	//e:エネルギー ab:限界進化した数字
	//e　-　((ab - b) / ab)               減らす
	private void reduceFieldPlayerEnergy(global::FieldPlayer player)
	{
		if ( player != null )
		{
            // Integer division truncates toward zero. Example: mTotal 300, mStamina 80,
            // mStaminaBonus 20 gives (300 - 100) / 100 = 2 energy lost; mTotal 150 with the same
            // stamina gives 50 / 100 = 0.
            int propReduceEnergy = (player.mTotal - player.mStamina - player.mStaminaBonus) / (player.mStamina + player.mStaminaBonus);
			player.mEnergy -= propReduceEnergy;	// VS出力が基本値であるため、消費調整値を加算してからここに来ること
			// Energy is floored at 1 rather than 0, and every energy reduction in this class keeps
			// the same floor.
			if(player.mEnergy < 1)
            {
				player.mEnergy = 1;
            }
		}
	}

	private void reduceGoalKeeperEnergy( GoalKeeper keeper )
	{
		if(keeper != null)
		{
            // Example: mTotal 150 and a GK_VIRTUAL_STAMINA constant of 100 give 300 / 100 = 3
            // energy lost; the multiply happens before the integer divide, so precision is kept
            // until the last step.
            int damage = keeper.mTotal * 2 / MatchConstantDataManager.Get("GK_VIRTUAL_STAMINA").intValue;
			keeper.mEnergy -= damage;
			if(keeper.mEnergy < 1)
            {
				keeper.mEnergy = 1;
            }
		}
	}

	/// <summary>
	/// Applies the flat DAMAGE_BY_SKILLS constant to either kind of player, chosen by runtime type,
	/// with the same floor of 1.
	/// </summary>
	private void damageBySkill(Player player)
	{
		if(player is FieldPlayer)
		{
			damageBySkill((FieldPlayer)player);
		}
		else
		{
			keeperDamageBySkill((GoalKeeper)player);
		}
	}

	private void damageBySkill(FieldPlayer player)
	{
		player.mEnergy -= MatchConstantDataManager.Get("DAMAGE_BY_SKILLS").intValue;
		if(player.mEnergy < 1)
			player.mEnergy = 1;
	}

	private void keeperDamageBySkill(GoalKeeper keeper)
	{
		keeper.mEnergy -= MatchConstantDataManager.Get("DAMAGE_BY_SKILLS").intValue;
		if(keeper.mEnergy < 1)
			keeper.mEnergy = 1;
	}

	/// <summary>
	/// Coroutine for the interception sequence; it reads the interceptor field set by VsFieldPlayer
	/// and the AS_01 selections stored there as [offence, defence].
	/// </summary>
	IEnumerator Intercepted()
	{
		PlayerModelHandler pmh = interceptor.GetComponent<PlayerModelHandler>();
		float waitTime = 0f;
		// If the interceptor is currently in a tackled state on either layer, the defending
		// animation is delayed by that clip's length so it starts after the tackle finishes.
		if (pmh.animatorState.nameHash == Animator.StringToHash("Group" + 1 + ".tackled") 
		    || pmh.animatorState.nameHash == Animator.StringToHash("Base Layer.tackled"))
		{
			waitTime = pmh.animatorState.length;
		}
		polygonal_controller.instance.play_polygonal(PlayerModelHandler.AnimationParams.PolygonalDefensing, interceptor, waitTime, true, false);
		
		// Index 1 of the AS_01 pair is the defence selection, so the defending player prepares to
		// grab while the offence player is handled after the one-second wait.
		pmh = ((FinishPatternPlayerSelection)(mPlayerSelections[(int)AttackStep.AS_01][1])).playerObject.GetComponent<PlayerModelHandler>();
		pmh.prepareGrab();
		
		yield return new WaitForSeconds(1f);
		
		// Index 0 of the AS_01 pair is the offence selection; this pmh is used by the fumble
		// branch and the moving-state change below.
		pmh = ((FinishPatternPlayerSelection)(mPlayerSelections[(int)AttackStep.AS_01][0])).playerObject.GetComponent<PlayerModelHandler>();

		//trap whether it is fumble or not
		if ( ThePlayPlayer.instance.isClient )
		{
			//if fumbled, go down
			if(test_parameters.instance.fumble)
			{
				polygonal_controller.instance.play_polygonal(PlayerModelHandler.AnimationParams.PolygonalFumbled, ((FinishPatternPlayerSelection)(mPlayerSelections[(int)AttackStep.AS_01][0])).playerObject);
				pmh.goDown();
			}
		}
		
		// Runs on every instance, fumbled or not, after the client-only fumble branch.
		pmh.mPlayerState.mMovingState = PlayerState.MovingState.Pass;
		
		yield return new WaitForSeconds(0.5f);
		
		// The interceptor's control change happens last, half a second after the attacker's state
		// is set to Pass.
		interceptor.GetComponent<FieldPlayer>().makeControlSkilled();
	}

	/// <summary>
	/// Reduces keeper energy after a shot, using a damage band looked up from how the keeper's
	/// toughness compares with the shooter's shot strength; it does nothing while
	/// is_keeperUnbreakable is set.
	/// </summary>
	void BreakTheKeeper( GameObject shooter_obj )
	{
		if ( is_keeperUnbreakable == true )
		{
			return;
		}

		GoalKeeper keeper = TheGoalKeeper.GetComponent<GoalKeeper>();

		Player shooter = shooter_obj.GetComponent<Player>();

        // For a field player the shot strength is mShotPower plus mShotBonus; a goalkeeper
        // shooting uses its own mToughness instead.
        int shooterShootRateParam = 0;
        if (shooter is FieldPlayer)
        {
            FieldPlayer fp = shooter_obj.GetComponent<FieldPlayer>();
            shooterShootRateParam = fp.mShotPower + fp.mShotBonus;
        }
        else
        {
            GoalKeeper gk = shooter_obj.GetComponent<GoalKeeper>();
            shooterShootRateParam = gk.mToughness;
        }

        // Positive when the keeper is tougher than the shot. Example: toughness 70 against shot
        // power 50 plus bonus 10 gives 10, and that value selects the damage band.
        int diff = keeper.mToughness - shooterShootRateParam;

        KeeperShotDamageLevelsData dLevelData = KeeperShotDamageLevelsDataManager.GetDataFromRange(diff);
        keeper.mEnergy -= Random.Range(dLevelData.damage_min, dLevelData.damage_max);

        if (keeper.mEnergy < 1)
            keeper.mEnergy = 1;
    }

	/// <summary>
	/// Dispatches by runtime type; a non-FieldPlayer is scored with the goalkeeper weights.
	/// </summary>
	private int CalculatePlayerParam(global::Player player, FinishPatternPlayerSelection player_selection)
	{
		if(player is FieldPlayer)
		{
			return CalculateFiledPlayerParam((FieldPlayer)player, player_selection);
		}
		else
		{
			return CalculateGoalKeeperParam((GoalKeeper)player, player_selection);
		}
	}

	/// <summary>
	/// Calls to this method are removed at compile time unless BUILD_TARGET_DEBUG or
	/// BUILD_TARGET_DEBUG_OPT is defined. It lists each nonzero weight alongside the player's base
	/// stat, without the bonus values.
	/// </summary>
	[System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
	[System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
	void CalculateFieldPlayerParamDebugOutput(FieldPlayer player, FinishPatternPlayerSelection player_selection)
	{
		var debugStr = "CalculateFiledPlayerParam  ### ";
		if(player_selection.ability_finish != 0)
		{
			debugStr += " ability_finish  " + player.mAgility.ToString() + " * " + player_selection.ability_finish.ToString();
		}
		if(player_selection.ability_heading != 0)
		{
			debugStr += " ability_heading  " + player.mHeader.ToString() + " * " + player_selection.ability_heading.ToString();
		}
		if(player_selection.ability_control != 0)
		{
			debugStr += " ability_control  " + player.mControl.ToString() + " * " + player_selection.ability_control.ToString();
		}
		if(player_selection.ability_assist != 0)
		{
			debugStr += "ability_assist  " + player.mAssist.ToString() + " * " + player_selection.ability_assist.ToString();
		}
		if(player_selection.ability_vision != 0)
		{
			debugStr += " ability_vision  " + player.mVision.ToString() + " * " + player_selection.ability_vision.ToString();
		}
		if(player_selection.ability_defense != 0)
		{
			debugStr += " ability_deffense  " + player.mDefense.ToString() + " * " + player_selection.ability_defense.ToString();
		}
		if(player_selection.ability_tackle != 0)
		{
			debugStr += " ability_tackle  " + player.mTackle.ToString() + " * " + player_selection.ability_tackle.ToString();
		}
		if(player_selection.ability_kick_power != 0)
		{
			debugStr += " ability_kick_power  " + player.mShotPower.ToString() + " * " + player_selection.ability_kick_power.ToString();
		}
		if(player_selection.ability_kick_accuracy != 0)
		{
			debugStr += " ability_kick_accuracy  " + player.mShotAccuracy.ToString() + " * " + player_selection.ability_kick_accuracy.ToString();
		}
		if(player_selection.ability_speed != 0)
		{
			debugStr += " ability_speed  " + player.mSpeed.ToString() + " * " + player_selection.ability_speed.ToString();
		}
		if(player_selection.ability_toughness != 0)
		{
			debugStr += " ability_toughness  " + player.mToughness.ToString() + " * " + player_selection.ability_toughness.ToString();
		}
		if(player_selection.ability_stamina != 0)
		{
			debugStr += " ability_stamina  " + player.mStamina.ToString() + " * " + player_selection.ability_stamina.ToString();
		}
		if(player_selection.talent_mental_toughness != 0)
		{
			debugStr += " talent_mental_toughness  " + player.mMental.ToString() + " * " + player_selection.talent_mental_toughness.ToString();
		}

	}

	/// <summary>
	/// Sums (stat + bonus) * weight for every nonzero weight in the selection row, truncating each
	/// term to int separately, then adds the late-game mental bonus and scales the total by current
	/// energy.
	/// </summary>
	private int CalculateFiledPlayerParam(FieldPlayer player, FinishPatternPlayerSelection player_selection)
	{
		int player_param = 0;
		if(player_selection.ability_finish != 0)
		{
			// The finish weight is applied to agility, not to a finishing stat.
			player_param += (int)((player.mAgility + player.mAgilityBonus) * player_selection.ability_finish);
		}
		if(player_selection.ability_heading != 0)
		{
			player_param += (int)((player.mHeader + player.mHeaderBonus) * player_selection.ability_heading);
		}
		if(player_selection.ability_control != 0)
		{
			player_param += (int)((player.mControl + player.mControlBonus) * player_selection.ability_control);
		}
		if(player_selection.ability_assist != 0)
		{
			player_param += (int)((player.mAssist + player.mAssistBonus) * player_selection.ability_assist);
		}
		if(player_selection.ability_vision != 0)
		{
			player_param += (int)((player.mVision + player.mVisionBonus) * player_selection.ability_vision);
		}
		if(player_selection.ability_defense != 0)
		{
			player_param += (int)((player.mDefense + player.mDefenseBonus) * player_selection.ability_defense);
		}
		if(player_selection.ability_tackle != 0)
		{
			player_param += (int)((player.mTackle + player.mTackleBonus) * player_selection.ability_tackle);
		}
		if(player_selection.ability_kick_power != 0)
		{
			player_param += (int)((player.mShotPower + player.mShotBonus) * player_selection.ability_kick_power);
		}
		if(player_selection.ability_kick_accuracy != 0)
		{
			player_param += (int)((player.mShotAccuracy + player.mShotAccuracyBonus) * player_selection.ability_kick_accuracy);
		}
		if(player_selection.ability_speed != 0)
		{
			player_param += (int)((player.mSpeed + player.mSpeedBonus) * player_selection.ability_speed);
		}
		if(player_selection.ability_toughness != 0)
		{
			player_param += (int)((player.mToughness + player.mToughnessBonus) * player_selection.ability_toughness);
		}
		if(player_selection.ability_stamina != 0)
		{
			player_param += (int)((player.mStamina + player.mStaminaBonus) * player_selection.ability_stamina);
		}
		if(player_selection.talent_mental_toughness != 0)
		{
			// The mental talent term ignores bonuses and multiplies mMental by the
			// MENTAL_TOUGHNESS_RATIO constant and by the weight.
			player_param += (int)(player.mMental * MatchConstantDataManager.GetConstantData("MENTAL_TOUGHNESS_RATIO").floatValue * player_selection.talent_mental_toughness);
		}

		player_param += CalculateMentalToughness(player.mMental,player.mHisTeam );
		// Energy scaling uses float division and truncates at the end. Example: agility 50 + 10 at
		// weight 1.5 gives 90, header 40 at weight 0.5 gives 20, so the sum is 110; with energy 60
		// of 100 the result is (int)(110 * 0.6) = 66.
		player_param = (int)(player_param * (player.mEnergy / (float)player.mMaxEnergy));

		return player_param;
	}

	/// <summary>
	/// Same weighted-sum scheme as the field-player version, but only keeper stats are read and no
	/// bonus values are added.
	/// </summary>
	private int CalculateGoalKeeperParam(GoalKeeper keeper, FinishPatternPlayerSelection player_selection)
	{
		int player_param = 0;
		if(player_selection.ability_saving != 0)
		{
			player_param += (int)((keeper.mSaving) * player_selection.ability_saving);
		}
		if(player_selection.ability_jump != 0)
		{
			player_param += (int)((keeper.mJump) * player_selection.ability_jump);
		}
		if(player_selection.ability_positioning != 0)
		{
			player_param += (int)((keeper.mPositioning) * player_selection.ability_positioning);
		}
		if(player_selection.ability_reaction != 0)
		{
			player_param += (int)((keeper.mReaction) * player_selection.ability_reaction);
		}
		if(player_selection.ability_toughness != 0)
		{
			player_param += (int)((keeper.mToughness) * player_selection.ability_toughness);
		}
		if(player_selection.talent_mental_toughness != 0)
		{
			player_param += (int)(keeper.mMental * MatchConstantDataManager.GetConstantData("MENTAL_TOUGHNESS_RATIO").floatValue * player_selection.talent_mental_toughness);
		}

		player_param += CalculateMentalToughness(keeper.mMental, keeper.mHisTeam );
		player_param = (int)(player_param * (keeper.mEnergy / (float)keeper.mMaxEnergy));

		return player_param;
	}

    /// <summary>
    /// リミットブレイクの精神力影響値計算
    /// </summary>
    /// <param name="mental">リミットブレイクパラメータ</param>
    /// <param name="target_team">ダメージを受けるチーム</param>
	private int CalculateMentalToughness( int mental, Team target_team)
	{
		// Applies only in the second half and only on the final chance, where ChanceIndex equals
		// ChanceTimes - 1. Every other chance returns 0.
		if(m_theGame && m_theGame.is2ndHalf && this.ChanceIndex == TheGame.ChanceTimes - 1)
		{
			bool is_my_player = false;
			
			// Traced case by case, the two if/else pairs together set is_my_player whenever the
			// scores differ, whatever the team comparisons give; a tied score leaves it false.
			if(MatchData.PlayerScore < MatchData.OpponentScore && (team == playerTeam) == (bool)target_team)
				is_my_player = true;
			else if (MatchData.PlayerScore > MatchData.OpponentScore && (team == opposingTeam) != (bool)target_team)
				is_my_player = true;
			
			if(MatchData.PlayerScore > MatchData.OpponentScore && (team == opposingTeam) == (bool)target_team)
				is_my_player = true;
			else if (MatchData.PlayerScore < MatchData.OpponentScore && (team == playerTeam) != (bool)target_team)
				is_my_player = true;
			
			if(is_my_player)
				return (int)(mental * MatchConstantDataManager.GetConstantData("MENTAL_TOUGHNESS_RATIO").floatValue);
		}

		return 0;
	}

	/// <summary>
	/// A role counts as offence only when it lies strictly between PlayerRole.Dummy and
	/// PlayerRole.Max and the role accessor marks it IsOffense; out-of-range roles are treated as
	/// defence.
	/// </summary>
	private bool IsOffencePlayerSelection(FinishPatternPlayerSelection player_selection)
	{
		bool is_offence = false;
		if(player_selection.player_role > (int)PlayerRole.Dummy && player_selection.player_role < (int)PlayerRole.Max)
		{
            is_offence = m_playerRolesAccessor[(PlayerRole)(player_selection.player_role)].IsOffense;
		}
		
		return is_offence;
	}

	/// <summary>
	/// Tries the row's configured group first. If nobody is found, it retries once with role group
	/// 99 unless the row already used 99, which would only repeat the same search.
	/// </summary>
	private GameObject SelectGroup1(FinishPatternPlayerSelection player_selection, bool is_logging = true)
	{
		GameObject player_obj = SelectGroup1(player_selection, player_selection.position_role_group1, is_logging);
		if(player_obj == null)
		{
			if(player_selection.position_role_group1 == 99)
				return null;

			player_obj = SelectGroup1(player_selection, 99, is_logging);
		}
		return player_obj;
	}

	/// <summary>
	/// If a player already holds this row's role, that player is returned at once, with no group
	/// search and no logging.
	/// </summary>
	private GameObject SelectGroup1(FinishPatternPlayerSelection player_selection, int role_ID, bool is_logging, int gk_param = -1){

        GameObject player_obj = null;

        if (player_selection.player_role > (int)PlayerRole.Dummy && player_selection.player_role < (int)PlayerRole.Max)
        {
            player_obj = m_playerRolesAccessor[(PlayerRole)(player_selection.player_role)].GetPlayer();
		}
		else
		{
			return null;
		}
		
		if(player_obj != null)
			return player_obj;

		// Role groups outside 0..99 index nothing in mRoleIndex, so they yield null.
		if(role_ID < 0 || role_ID > 99)
		{
			return null;
		}
		
		// The best score starts at gk_param, so a candidate must beat it. With the default -1 any
		// non-negative score wins; SelectFieldAndGK passes the keeper's score so a field player
		// must outscore the keeper.
		int player_param = gk_param;
		int temp_player_param = 0;
		GameObject selection_player = null;
		Team select_team = null;
		
		if(IsOffencePlayerSelection(player_selection))
		{
			select_team = team;
		}
		else
		{
			select_team = GetDefenseTeam();
		}

		// Group 99 marks the log as including all attackers or all defenders, and it skips the
		// per-member group logging below.
		if ( role_ID == 99 )
		{
			if ( IsOffencePlayerSelection(player_selection))
			{
				mChanceResultLog.m_IsAddAllAttacker	= true;
			}else{
				mChanceResultLog.m_IsAddAllDefender	= true;
			}
		}

        //get sequential Group1Order player from player_selection.position_role_group1_order
        int[] indexMax = FinishPatternUtil.ConvertRoleIndexesFromOrder(select_team.mRoleIndex[role_ID], player_selection.position_role_group1_order);

		// A null index list means the group has no usable members, so nothing is selected or
		// logged.
		if(indexMax == null)
		{
			return null;
		}

		foreach (var index in indexMax)
		{
			selection_player = select_team.mFieldPlayers[index];
			// Every group member is logged, including players already selected for another role.
			if(is_logging && role_ID != 99)
			{
				if(IsOffencePlayerSelection(player_selection))
				{
					mChanceResultLog.mGroupOffencePlayer.Add(selection_player);
				}
				else
				{
					mChanceResultLog.mGroupDefencePlayer.Add(selection_player);
				}
			}
			if(IsSelected(selection_player) == false)
			{
				playerParam = selection_player.GetComponent<Player>();
				temp_player_param = CalculatePlayerParam(playerParam, player_selection);
                // Each score is rolled between itself and itself times playerSelectRandomFactor,
                // then truncated. Example: scores 100 and 80 with factor 1.2 roll in 100..120 and
                // 80..96, so the first always wins, while 100 and 95 can swap.
                temp_player_param = (int)UnityEngine.Random.Range((float)temp_player_param, temp_player_param * playerSelectRandomFactor);
				
                if (temp_player_param > player_param)
				{
                    player_param = temp_player_param;
                    player_obj = selection_player;
					// With an explicit order, the first unselected candidate that beats the
					// running best is taken, instead of scanning the whole group.
					if (player_selection.position_role_group1_order > 0) break;	//順番指定がある場合は break
				}
			}
		}

		if(player_obj != null)
		{
			// The role is assigned before logging so that later calls to IsSelected and the role
			// accessor can see this player.
			SetPlayerRole((PlayerRole)(player_selection.player_role), player_obj);
			
			if(is_logging)
				UpdateSelectionResultLog(player_obj, player_selection);
		}

		return player_obj;

	}

	/// <summary>
	/// Same scan and randomized scoring as the four-argument SelectGroup1, but it does not look up
	/// an existing role holder, assign the role or write the selection log; the caller decides what
	/// to do with the result.
	/// </summary>
	private GameObject getHigherParamPlayer(FinishPatternPlayerSelection player_selection, int role_ID, bool is_logging, int gk_param = -1){
		
		if(player_selection.player_role <= (int)PlayerRole.Dummy || player_selection.player_role >= (int)PlayerRole.Max)
		{
			return null;
		}
		
		if(role_ID < 0 || role_ID > 99)
		{
			return null;
		}
		
		GameObject player_obj = null;
		int player_param = gk_param;
		int temp_player_param = 0;
		GameObject selection_player = null;
		Team select_team = null;
		
		if(IsOffencePlayerSelection(player_selection))
		{
			select_team = team;
		}
		else
		{
			select_team = GetDefenseTeam();
		}
		
		if ( role_ID == 99 )
		{
			if ( IsOffencePlayerSelection(player_selection))
			{
				mChanceResultLog.m_IsAddAllAttacker	= true;
			}else{
				mChanceResultLog.m_IsAddAllDefender	= true;
			}
		}
		
		int[] indexMax = FinishPatternUtil.ConvertRoleIndexesFromOrder(select_team.mRoleIndex[role_ID], player_selection.position_role_group1_order);
		
		if(indexMax == null)
		{
			return null;
		}

		foreach (var index in indexMax)
		{
			selection_player = select_team.mFieldPlayers[index];
			if(is_logging && role_ID != 99)
			{
				if(IsOffencePlayerSelection(player_selection))
				{
					mChanceResultLog.mGroupOffencePlayer.Add(selection_player);
				}
				else
				{
					mChanceResultLog.mGroupDefencePlayer.Add(selection_player);
				}
			}
			if(IsSelected(selection_player) == false)
			{
				playerParam = selection_player.GetComponent<Player>();
				temp_player_param = CalculatePlayerParam(playerParam, player_selection);
				temp_player_param = (int)UnityEngine.Random.Range((float)temp_player_param, temp_player_param * playerSelectRandomFactor);
				
				if (temp_player_param > player_param)
				{
					player_param = temp_player_param;
					player_obj = selection_player;
					if (player_selection.position_role_group1_order > 0) break;	//順番指定がある場合は break
				}
			}
		}
		return player_obj;
	}

	/// <summary>
	/// Keeps emitters with positive intensity and, when mVsKeeperPriority is nonzero, only those
	/// with a higher keeper priority. It then sorts by keeper priority, prop_lead_to_shot and
	/// intensity, all descending.
	/// </summary>
	private SkillEmittersData[] GetEmitSkillSortData(List<SkillEmittersData> use_emit_data)
	{
		// 優先順位の数値降順
		SkillEmittersData[] fp_sel = 
			(from data in use_emit_data
			 where data.intensity > 0
			 where mVsKeeperPriority == 0 || data.vs_keeper_priority > mVsKeeperPriority
			 orderby data.vs_keeper_priority descending,	//KeeperVS用の優先度の高い順
			         data.prop_lead_to_shot descending, 	//最終パスの成長効果（IntelligenceMatchBonus）の降順
			         data.intensity descending			//セッティング（スキル発動力）の降順
			 select data).ToArray();
		
		// 並び替え用優先順位
		if (fp_sel.Length>0) {
			int vs_keeper_priority = fp_sel[0].vs_keeper_priority;
			int prob_lead_to_shot = fp_sel[0].prop_lead_to_shot;
			int intensity = fp_sel[0].intensity;
			
			List<SkillEmittersData> priority_sel_list = new List<SkillEmittersData>();
			// 優先順位が1位が同じなら２位で並び替え をしたい
			if (fp_sel.Length>=2
			    && fp_sel[0].vs_keeper_priority == fp_sel[1].vs_keeper_priority
			    && fp_sel[0].prop_lead_to_shot == fp_sel[1].prop_lead_to_shot
			    && fp_sel[0].intensity == fp_sel[1].intensity)
			{
				foreach(SkillEmittersData dto in fp_sel){
					if ( vs_keeper_priority == dto.vs_keeper_priority
					    && prob_lead_to_shot == dto.prop_lead_to_shot
					    && intensity == dto.intensity  )
					{
						priority_sel_list.Add(dto);
					}
				}
				// skillを元に降順にする
				fp_sel = priority_sel_list.OrderByDescending(dto => SkillLogicIdDataManager.GetSeqFromID(dto.skill_logic_id)).ToArray();
			}
		}
		
		// ToArray returns a new array, so callers never share fp_sel itself.
		return fp_sel.ToArray();
	}

	/// <summary>
	/// Same filter as GetEmitSkillSortData, but skill sequence is a fourth sort key and no entries
	/// are dropped.
	/// </summary>
	private SkillEmittersData[] getGroup2EmitSkillSortData(List<SkillEmittersData> use_emit_data)
	{
		// 優先順位の数値降順
		SkillEmittersData[] fp_sel = 
			(from data in use_emit_data
			 where data.intensity > 0
			 where mVsKeeperPriority == 0 || data.vs_keeper_priority > mVsKeeperPriority
			 orderby data.vs_keeper_priority descending, 	//KeeperVS用の優先度の高い順
			         data.prop_lead_to_shot descending, 	//最終パスの成長効果（IntelligenceMatchBonus）の降順
			         data.intensity descending,			//セッティング（スキル発動力）の降順
			         SkillLogicIdDataManager.GetSeqFromID(data.skill_logic_id) descending 		//スキル順
			 select data).ToArray();
		
		return fp_sel;
	}

	/// <summary>
	/// Picks an extra player from the group2 role group who owns one of the emitters allowed for
	/// this cut scene and skill step, and returns them only if one of those skills actually fires.
	/// A negative group2 role turns the feature off.
	/// </summary>
	private GameObject SelectGroup2(FinishPatternPlayerSelection player_selection, int cut_scene_id, int skill_emit_step, Team target_team, ShotType shot_type)
	{
		if(player_selection.position_role_group2 < 0)
			return null;

		List< SkillEmittersData > use_emit_data = new List< SkillEmittersData >();
		SkillEmitPositionsData[] skill_emit_positions_data = SkillEmitPositionsDataManager.GetSkillEmitPositionsData(cut_scene_id, skill_emit_step);

		if (skill_emit_positions_data == null)
		{
			return null;
		}

		// Gathers the emitters of every emit position for this cut scene and step that pass both
		// the group2 membership check and the decision-flag check for this shot type.
		foreach (SkillEmitPositionsData skill_emit_positions in skill_emit_positions_data)
		{
			SkillEmittersData[] skill_emitters_data = SkillEmittersDataManager.GetSkillEmittersData(skill_emit_positions.id);
			if(skill_emitters_data != null)
			{
				foreach (SkillEmittersData skill_emitters in skill_emitters_data)
				{
					if(IsContainEmitGroup2(skill_emitters) &&
					   IsDecisionPropFlag(skill_emitters, shot_type, cut_scene_id, skill_emit_step, null))
					{
						use_emit_data.Add(skill_emitters);
					}	
				}
			}
		}

		if (use_emit_data.Count == 0)
		{
			return null;
		}

		SkillEmittersData[] fp_sel = getGroup2EmitSkillSortData(use_emit_data);
		
		if (fp_sel.Length == 0)
		{
			return null;
		}

		int[] indexMax = target_team.mRoleIndex[player_selection.position_role_group2]; // ただのインデックス
		
		// 先ずはスキルが当てはまる規定でポジション分け
		List<Player> position_sel_list = new List<Player>();

		foreach (var index in indexMax)
		{
			GameObject selection_player = target_team.mFieldPlayers[index];
			Player player = selection_player.GetComponent<Player>();
			
			// A candidate qualifies when they own at least one sorted skill (GetHigherSkillRatios
			// also writes skillSet) and their position type is flagged 1 for that emitter. The
			// inner break stops at the first match.
			if (IsSelected(selection_player) == false)
			{
				for (int i = 0; i < fp_sel.Length; i++)
				{
					if (FinishPatternUtil.GetHigherSkillRatios(out skillSet, player, fp_sel[i].skill_logic_id) &&
					    fp_sel[i].mPropFieldPlayerGroup2[(int)(selection_player.GetComponent<FieldPlayer>().mPositionType)] == 1)
					{
						position_sel_list.Add(player);
						break;
					}
				}
			}
		}

		if (position_sel_list.Count == 0 )
		{
			return null;
		}
		

		int player_param = 0;
		int max_player_param = -1;
		Player player_obj = null;
		// With several candidates, the best randomized score wins. max_player_param starts at -1
		// so that even a score of 0 is chosen; a single candidate skips scoring.
		if (position_sel_list.Count > 1) // 適正ポジションが複数の場合
		{
			foreach(Player position_dto in position_sel_list)
            {
				player_param = CalculatePlayerParam(position_dto, player_selection);
                player_param = (int)UnityEngine.Random.Range( (float)player_param, player_param * playerSelectRandomFactor);
                if ( player_param > max_player_param)
                {
                    max_player_param = player_param;
                    player_obj = position_dto;
                }
            }

		}
		else // 適正ポジションが１つのみなら スキル確認へ
		{
			player_obj = position_sel_list[0];
		}

		int emit_rate = 0;
		// Skills are tried in sorted order, and the first one the chosen player owns, fits by
		// position and passes IsSkillEmit decides the outcome. If none fires, the method returns
		// null and no role is assigned.
		for (int i = 0; i < fp_sel.Length; i++)
		{
			if (FinishPatternUtil.GetHigherSkillRatios(out skillSet, player_obj.GetComponent<Player>(), fp_sel[i].skill_logic_id) &&
			    fp_sel[i].mPropFieldPlayerGroup2[(int)(player_obj.GetComponent<FieldPlayer>().mPositionType)] == 1 &&
			    IsSkillEmit(fp_sel[ i ], skill_emit_step, player_obj, ref emit_rate, 0) == true)
			{
				SetPlayerRole((PlayerRole)(player_selection.player_role), player_obj.gameObject);
				
				UpdateSelectionResultLog(player_obj.gameObject, player_selection);
				return player_obj.gameObject;
			}
		}

		return null;
	}

	/// <summary>
	/// Finds the best kick candidate and the best head candidate, then keeps the one with the
	/// higher unrandomized score; a tie goes to the kick. It also sets whichTypeOfShot, which
	/// VsFieldPlayer reads straight after.
	/// </summary>
	private GameObject SelectKickOrHead(int attack_step, out FinishPatternPlayerSelection[] player_selection)
	{
		// Head, Kick の場所にある奴
		FinishPatternPlayerSelection[] kick_fps = FinishPatternPlayerSelectionManager.GetFinishPatternPlayerSelection(FinishPatternID, attack_step, (int)ShotType.Kick);
		FinishPatternPlayerSelection[] head_fps = FinishPatternPlayerSelectionManager.GetFinishPatternPlayerSelection(FinishPatternID, attack_step, (int)ShotType.Head);

		int kick_degree = 0;
		int head_degree = 0;

		GameObject kick_obj = null, head_obj = null;
		if ( kick_fps != null )
		{
			// Uses getHigherParamPlayer, so neither candidate gets a role until the comparison
			// below, and the loser stays free for other roles. Each lookup falls back to group 99.
			kick_obj = getHigherParamPlayer(kick_fps[0], kick_fps[0].position_role_group1, true);
			if ( kick_obj == null )
				kick_obj = getHigherParamPlayer(kick_fps[0], 99, true);
		}
		if ( head_fps != null )
		{
			head_obj = getHigherParamPlayer(head_fps[0], head_fps[0].position_role_group1, true);
			if ( head_obj == null )
				head_obj = getHigherParamPlayer(head_fps[0], 99, true);
		}

		GameObject player_obj = null;

		// The scores are recomputed without the random factor, so this comparison is deterministic
		// even though each candidate was picked by a randomized roll.
		kick_degree = CalculatePlayerParam(kick_obj.GetComponent<Player>(), kick_fps[0]);
		head_degree = CalculatePlayerParam(head_obj.GetComponent<Player>(), head_fps[0]);

		if (kick_degree >= head_degree)
		{
			player_selection = kick_fps;
			whichTypeOfShot = ShotType.Kick;
			player_obj = kick_obj;
		}
		else
		{
			player_selection = head_fps;
			whichTypeOfShot = ShotType.Head;
			player_obj = head_obj;
		}

		SetPlayerRole((PlayerRole)(player_selection[0].player_role), player_obj);

		UpdateSelectionResultLog(player_obj, player_selection[0]);
		return player_obj;
	}

	/// <summary>
	/// Lets a field player take the role only if their randomized score beats the goalkeeper's
	/// score for gk_selection; otherwise the goalkeeper of team takes gk_selection's role.
	/// Field-side logging and role assignment happen inside SelectGroup1.
	/// </summary>
	private GameObject SelectFieldAndGK( FinishPatternPlayerSelection fp_selection, FinishPatternPlayerSelection gk_selection, bool is_logging = true )
	{
		GameObject fp_obj = null;
		Player keeper = team.mGoalKeeper.GetComponent<Player>();
		
		int gkParam = CalculatePlayerParam(keeper, gk_selection);
		GameObject temp_obj = SelectGroup1(fp_selection, fp_selection.position_role_group1, is_logging, gkParam);
		
		if (temp_obj == null)
		{
			SetPlayerRole((PlayerRole)(gk_selection.player_role), keeper.gameObject);
			UpdateSelectionResultLog(keeper.gameObject, gk_selection);
			fp_obj = keeper.gameObject;
		}
		else
		{
			fp_obj = temp_obj;
		}
		
		return fp_obj;
	}

	/// <summary>
	/// Offence and defence roles without their own slot are added to lists; roles not listed here
	/// are not logged.
	/// </summary>
	private void UpdateSelectionResultLog(GameObject player_obj, FinishPatternPlayerSelection player_selection)
	{
		switch((PlayerRole)player_selection.player_role)
		{
		case PlayerRole.LastPasser:
			mChanceResultLog.mLastPasser = player_obj;
			break;
		case PlayerRole.Shooter:
			mChanceResultLog.mShooter = player_obj;
			break;
		case PlayerRole.ShooterOpponent:
			mChanceResultLog.mShooterOpponent = player_obj;
			break;
		case PlayerRole.Initiator:
		case PlayerRole.OtherAttackerA:
		case PlayerRole.OtherAttackerB:
		case PlayerRole.OtherAttackerC:
		case PlayerRole.OtherAttackerD:
			mChanceResultLog.mOffencePlayer.Add(player_obj);
			break;
		case PlayerRole.InitiatorOpponent:
		case PlayerRole.LastPasserOpponent:
		case PlayerRole.OtherOpponentA:
		case PlayerRole.OtherOpponentB:
		case PlayerRole.OtherOpponentC:
		case PlayerRole.OtherOpponentD:
			mChanceResultLog.mDefencePlayer.Add(player_obj);
			break;
		}
	}

	//攻撃側と防御側の当日SS、取得スキルを比較して結果が出るVsを処理する
	private bool VsFieldPlayer(int finish_pattern_id, int attack_step, ShotType shot_type, SkillEmitStep attack_skill, SkillEmitStep defence_skill, bool is_contact_play)
	{
		// Resolves one attack step: picks both players, stores the selection pair, records energy,
		// applies contact damage and skills, and then either flags an interception (returning
		// false) or returns the computed result.
		Player select_offence = null;
		Player select_defence = null;

		FinishPatternPlayerSelection[] fp_Selection;
		
		if(shot_type == ShotType.KickOrHead)
		{
			// Resolves KickOrHead to a concrete shot type, so skill decisions below use Kick or
			// Head.
			SelectKickOrHead(attack_step, out fp_Selection);
			shot_type = whichTypeOfShot;
		}
		else
		{
			fp_Selection = FinishPatternPlayerSelectionManager.GetFinishPatternPlayerSelection(finish_pattern_id, attack_step, (int)shot_type);
		}
		
		if (fp_Selection == null)
		{
			return false;
		}

		GetRolePlayer(fp_Selection, ref select_offence, ref select_defence);
		
		FinishPatternPlayerSelection offence_selection = null;
		FinishPatternPlayerSelection defence_selection = null;
		SetPlayerSelection(select_offence, fp_Selection, ref offence_selection, ref defence_selection );
		// Stored as [offence, defence]; Intercepted and RecalculationResult read this pair back by
		// step index.
		mPlayerSelections[attack_step] = new FinishPatternPlayerSelection[]{offence_selection, defence_selection};

		//各ステップのエネルギー値を記録
		if( select_offence != null ) m_attackerEnergyLog[attack_step] = select_offence.mEnergy;
		if( select_defence != null ) m_defenderEnergyLog[attack_step] = select_defence.mEnergy;

		if(is_contact_play)
		{
			if(select_offence != null)
			{
				reducePlayerEnergy(select_offence);
			}
			
			if(select_defence != null)
			{
				reducePlayerEnergy(select_defence);
			}
			
			// Only one contact step is remembered; a later contact step overwrites it, and replay
			// reapplies damage only there.
			m_contactAttackStep = attack_step;
		}

		int finishsceneId = FinishPatternUtil.FinishPatternIDtoCutSceneID(finish_pattern_id);
		SkillEmittersData offence_emit_skill = null;
		SkillEmittersData defence_emit_skill = null;
		// A skill step of 0 means this side has no skill decision at this step.
		if ((int)attack_skill != 0)
		{
			offence_emit_skill = DecisionSkillEmit (finishsceneId, (int)attack_skill, select_offence, shot_type);
		}
		if ((int)defence_skill != 0)
		{
			defence_emit_skill = DecisionSkillEmit (finishsceneId, (int)defence_skill, select_defence, shot_type);
		}
		
		// 攻撃側にスキルがない かつ G2Effectあり の設定で、G2スキル設定候補に置き換える
		if (select_offence != null && offence_emit_skill == null)
		{
			// When the offence has no skill, a group2 player who does fire one replaces them. The
			// replaced player is removed from the offence log, and the emitter is read from
			// mSkillEmitData at this step index.
			GameObject offend_child = SelectGroup2(offence_selection, finishsceneId, (int)attack_skill, select_offence.mHisTeam, shot_type);
			if (offend_child != null)
			{
				mChanceResultLog.mOffencePlayer.Remove(select_offence.gameObject);
				select_offence = offend_child.GetComponent<Player>();
				offence_emit_skill = mSkillEmitData[(int)attack_skill];
			}
		}
		// 守備側にスキルがない かつ G2Effectあり の設定
		if (select_defence != null && defence_emit_skill == null)
		{
			GameObject deffence_child = SelectGroup2(defence_selection, finishsceneId, (int)defence_skill, select_defence.mHisTeam, shot_type);
			if (deffence_child != null)
			{
				mChanceResultLog.mDefencePlayer.Remove(select_defence.gameObject);
				select_defence = deffence_child.GetComponent<Player>();
				defence_emit_skill = mSkillEmitData[(int)defence_skill];
			}
		}

		if (offence_emit_skill != null)
		{
			SkillContinuous(offence_emit_skill);
		}
		if (defence_emit_skill != null)
		{
			SkillContinuous(defence_emit_skill);
		}
		if(defence_emit_skill != null)
		{
			// A defensive skill with an intercept chance ends the step here: the interceptor is
			// recorded for the Intercepted coroutine and no contest result is computed.
			if(defence_emit_skill.prop_intercept > 0)
			{
				isIntercepted = true;
				interceptor = select_defence.gameObject;
				
				return false;
			}
		}
		
		isIntercepted = false;
		return CalculateVsFeeldPlayerResult(select_offence, select_defence, attack_step, attack_skill, defence_skill);
	}

	/// <summary>
	/// Rolls back steps reset_start_step..now_step and replays them from the stored selections,
	/// energy logs and skill steps. Skill decisions and player selection are not re-run.
	/// </summary>
	private void RecalculationResult(int reset_start_step, int now_step)
	{

		// Restores energy in reverse order, so a player who appears in several steps ends with the
		// value logged at the earliest step of the range.
		for (int i = now_step; i >= reset_start_step; i-- )
		{
			FinishPatternPlayerSelection[] tmpSelections = mPlayerSelections[i];
			
			Player select_defence = null;
			Player select_offence = null;
			
			GetRolePlayer(tmpSelections, ref select_offence, ref select_defence);

			if ( select_defence != null )
			{
				select_defence.mEnergy		= m_defenderEnergyLog[i];
			}

			if (select_offence != null )
			{
				select_offence.mEnergy	= m_attackerEnergyLog[i];
			}
		}

		//各ステップのスキル内容を記録してるログが無いので、dos成功度からリセットする		
		lastPassBonus = (reset_start_step > 1) ? degreesOfSuccess[ (reset_start_step - 1) ] : 0;// reset_start_step からのパスが成功時のボーナス
		// Only steps above 1 take the previous step's degree of success as the pass bonus;
		// starting at step 0 or 1 resets it to 0.
		for( int i = reset_start_step; i <= now_step; ++i )
		{
			FinishPatternPlayerSelection[] tmpSelections = mPlayerSelections[i];
			
			Player select_defence = null;
			Player select_offence = null;
			
			GetRolePlayer(tmpSelections, ref select_offence, ref select_defence);
			
			// Contact damage is reapplied at the recorded contact step so that energy matches the
			// first pass before each result is recomputed.
			if(i == m_contactAttackStep)
			{
				if(select_offence != null)
				{
					reducePlayerEnergy(select_offence);
				}
				
				if(select_defence != null)
				{
					reducePlayerEnergy(select_defence);
				}
			}
			//各ステップの再計算
			SkillEmitStep attack_skill = m_OffenseSkillEmitStepsByAttackStep[ (AttackStep)(i) ];
			SkillEmitStep defence_skill = m_DefenseSkillEmitStepsByAttackStep[ (AttackStep)(i) ];
			CalculateVsFeeldPlayerResult( select_offence, select_defence, i, attack_skill, defence_skill );
		}
	}

	/// <summary>
	/// A fouled chance logs steps 11 to 14; otherwise the root-scene range 1 to 11 is logged.
	/// </summary>
	public void CreateEmitSkillLog()
	{
		if(m_isFouled)
		{
			createEmitSkillLog(11, 14);
		}
		else
		{
			createRootSceneEmitSkillLog();
		}
	}
	
	private void createRootSceneEmitSkillLog()
	{
		createEmitSkillLog(1, 11);
	}
}
