using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class SkillEmittersData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	skill_emit_position_id = 0;		//skill_emit_position_id
	public readonly int	skill_logic_id = 0;		//skill_logic_id
	public readonly int	intensity = 0;		//intensity
	public readonly int	prop_type = 0;		//prop_type: ones digit: base type; 10 head only, 20 foot only
	public readonly int	prop_continuous_from = 0;		//prop_continuous_from
	public readonly int	prop_continuous_to = 0;		//prop_continuous_to: emitter that follows this one
	public readonly int	prop_intercept = 0;		//prop_intercept
	public readonly int	prop_lead_to_shot = 0;		//prop_lead_to_shot
	public readonly int	prop_avoid_damage = 0;		//prop_avoid_damage
	public readonly int	prop_give_damage = 0;		//prop_give_damage
	public readonly string	prop_move_trigger = default(string);		//prop_move_trigger: name of the MoveTriggerSwitcher object a moving skill switches
	public readonly int	effect_player = 0;		//effect_player: bit n spawns player body effect n
	public readonly int	effect_ball = 0;		//effect_ball: 1-based ball effect, 0 none
	public readonly int	possibility_scale = 0;		//possibility_scale: percent
	public readonly int	vs_keeper_priority = 0;		//vs_keeper_priority
	public readonly int	group1_GK = 0;		//group1_GK
	public readonly int	group1_1 = 0;		//group1_1: Formation.PositionBonus 0
	public readonly int	group1_2 = 0;		//group1_2: Formation.PositionBonus 1
	public readonly int	group1_3 = 0;		//group1_3: Formation.PositionBonus 2
	public readonly int	group1_4 = 0;		//group1_4: Formation.PositionBonus 3
	public readonly int	group1_5 = 0;		//group1_5: Formation.PositionBonus 4
	public readonly int	group1_6 = 0;		//group1_6: Formation.PositionBonus 5
	public readonly int	group1_7 = 0;		//group1_7: Formation.PositionBonus 6
	public readonly int	group1_8 = 0;		//group1_8: Formation.PositionBonus 7
	public readonly int	group1_9 = 0;		//group1_9: Formation.PositionBonus 8
	public readonly int	group1_10 = 0;		//group1_10: Formation.PositionBonus 9
	public readonly int	group1_11 = 0;		//group1_11: Formation.PositionBonus 10
	public readonly int	group1_12 = 0;		//group1_12: Formation.PositionBonus 11
	public readonly int	group1_13 = 0;		//group1_13: Formation.PositionBonus 12
	public readonly int	group1_14 = 0;		//group1_14: Formation.PositionBonus 13
	public readonly int	group1_15 = 0;		//group1_15: Formation.PositionBonus 14
	public readonly int	group1_16 = 0;		//group1_16: Formation.PositionBonus 15
	public readonly int	group1_17 = 0;		//group1_17: Formation.PositionBonus 16
	public readonly int	group1_18 = 0;		//group1_18: Formation.PositionBonus 17
	public readonly int	group2_1 = 0;		//group2_1: Formation.PositionBonus 0
	public readonly int	group2_2 = 0;		//group2_2: Formation.PositionBonus 1
	public readonly int	group2_3 = 0;		//group2_3: Formation.PositionBonus 2
	public readonly int	group2_4 = 0;		//group2_4: Formation.PositionBonus 3
	public readonly int	group2_5 = 0;		//group2_5: Formation.PositionBonus 4
	public readonly int	group2_6 = 0;		//group2_6: Formation.PositionBonus 5
	public readonly int	group2_7 = 0;		//group2_7: Formation.PositionBonus 6
	public readonly int	group2_8 = 0;		//group2_8: Formation.PositionBonus 7
	public readonly int	group2_9 = 0;		//group2_9: Formation.PositionBonus 8
	public readonly int	group2_10 = 0;		//group2_10: Formation.PositionBonus 9
	public readonly int	group2_11 = 0;		//group2_11: Formation.PositionBonus 10
	public readonly int	group2_12 = 0;		//group2_12: Formation.PositionBonus 11
	public readonly int	group2_13 = 0;		//group2_13: Formation.PositionBonus 12
	public readonly int	group2_14 = 0;		//group2_14: Formation.PositionBonus 13
	public readonly int	group2_15 = 0;		//group2_15: Formation.PositionBonus 14
	public readonly int	group2_16 = 0;		//group2_16: Formation.PositionBonus 15
	public readonly int	group2_17 = 0;		//group2_17: Formation.PositionBonus 16
	public readonly int	group2_18 = 0;		//group2_18: Formation.PositionBonus 17

	// "private" because only the manager creates rows.
	private SkillEmittersData() { }

	protected SkillEmittersData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// group1_1..18 and group2_1..18 by Formation.PositionBonus index (AfterSetup).
	/// </summary>
	[NonSerialized]
	public int[] mPropFieldPlayerGroup1;
	[NonSerialized]
	public int[] mPropFieldPlayerGroup2;

	public override void AfterSetup()
	{
		base.AfterSetup();
		mPropFieldPlayerGroup1 = new int[] { group1_1, group1_2, group1_3, group1_4, group1_5, group1_6, group1_7, group1_8, group1_9, group1_10, group1_11, group1_12, group1_13, group1_14, group1_15, group1_16, group1_17, group1_18 };
		mPropFieldPlayerGroup2 = new int[] { group2_1, group2_2, group2_3, group2_4, group2_5, group2_6, group2_7, group2_8, group2_9, group2_10, group2_11, group2_12, group2_13, group2_14, group2_15, group2_16, group2_17, group2_18 };
	}

	/// <summary>
	/// prop_type without the head/foot tens digit.
	/// </summary>
	public int GetBasePropType()
	{
		return prop_type % 10;
	}
}
