using System;
using System.Runtime.Serialization;

// data
/// <summary>
/// Columns shared by the footballer masters (pc_footballers, tutorial_footballers). The field
/// names are the column names. The model_* fields are not readonly because the tutorial rows
/// overwrite them from an avatar after construction.
/// </summary>
[Serializable]
public class CommonFootballerData : DataBase.DataBasis
{
	public readonly int							rarity_id = 0;							//rarity_id
	public readonly Player.category	position_id = default(Player.category);	//position_id
	public readonly int							nationality_id = 0;						//nationality_id
	public readonly string						name = default(string);					//name
	public readonly string						playing_year = default(string);			//playing_year
	public readonly int							preferred_foot = 0;						//preferred_foot
	public readonly int							other_pc_footballers_specialty_id = 0;	//other_pc_footballers_specialty_id
	public readonly int							ability_kick_power = 0;		//ability_kick_power
	public readonly int							ability_kick_accuracy = 0;		//ability_kick_accuracy
	public readonly int							ability_heading = 0;		//ability_heading
	public readonly int							ability_speed = 0;		//ability_speed
	public readonly int							ability_toughness = 0;		//ability_toughness
	public readonly int							ability_finish = 0;		//ability_finish
	public readonly int							ability_assist = 0;		//ability_assist
	public readonly int							ability_control = 0;		//ability_control
	public readonly int							ability_vision = 0;		//ability_vision
	public readonly int							ability_tackle = 0;		//ability_tackle
	public readonly int							ability_deffense = 0;		//ability_deffense
	public readonly int							ability_stamina = 0;		//ability_stamina
	public readonly int							ability_jump = 0;		//ability_jump
	public readonly int							ability_saving = 0;		//ability_saving
	public readonly int							ability_positioning = 0;		//ability_positioning
	public readonly int							ability_reaction = 0;		//ability_reaction
	public readonly int							ability_coaching = 0;		//ability_coaching
	public readonly int							talent_mental_toughness = 0;			//talent_mental_toughness
	public readonly int							talent_captaincy = 0;					//talent_captaincy
	public readonly int							skill_id1 = 0;							//skill_id1
	public readonly int							skill_id2 = 0;							//skill_id2
	public readonly int							skill_id3 = 0;							//skill_id3
	public readonly int							setplay_skill_id = 0;					//setplay_skill_id
	public readonly int							position_bonus_1 = 0;		//position_bonus_1: aptitude for Formation.PositionBonus 0
	public readonly int							position_bonus_2 = 0;		//position_bonus_2: aptitude for Formation.PositionBonus 1
	public readonly int							position_bonus_3 = 0;		//position_bonus_3: aptitude for Formation.PositionBonus 2
	public readonly int							position_bonus_4 = 0;		//position_bonus_4: aptitude for Formation.PositionBonus 3
	public readonly int							position_bonus_5 = 0;		//position_bonus_5: aptitude for Formation.PositionBonus 4
	public readonly int							position_bonus_6 = 0;		//position_bonus_6: aptitude for Formation.PositionBonus 5
	public readonly int							position_bonus_7 = 0;		//position_bonus_7: aptitude for Formation.PositionBonus 6
	public readonly int							position_bonus_8 = 0;		//position_bonus_8: aptitude for Formation.PositionBonus 7
	public readonly int							position_bonus_9 = 0;		//position_bonus_9: aptitude for Formation.PositionBonus 8
	public readonly int							position_bonus_10 = 0;		//position_bonus_10: aptitude for Formation.PositionBonus 9
	public readonly int							position_bonus_11 = 0;		//position_bonus_11: aptitude for Formation.PositionBonus 10
	public readonly int							position_bonus_12 = 0;		//position_bonus_12: aptitude for Formation.PositionBonus 11
	public readonly int							position_bonus_13 = 0;		//position_bonus_13: aptitude for Formation.PositionBonus 12
	public readonly int							position_bonus_14 = 0;		//position_bonus_14: aptitude for Formation.PositionBonus 13
	public readonly int							position_bonus_15 = 0;		//position_bonus_15: aptitude for Formation.PositionBonus 14
	public readonly int							position_bonus_16 = 0;		//position_bonus_16: aptitude for Formation.PositionBonus 15
	public readonly int							position_bonus_17 = 0;		//position_bonus_17: aptitude for Formation.PositionBonus 16
	public readonly int							position_bonus_18 = 0;		//position_bonus_18: aptitude for Formation.PositionBonus 17
	public int									model_skin_no = 0;		//model_skin_no
	public int									model_hair_shape_no = 0;		//model_hair_shape_no
	public int									model_hair_texture_no = 0;		//model_hair_texture_no
	public int									model_hair_color_no = 0;		//model_hair_color_no
	public int									model_face_shape_no = 0;		//model_face_shape_no
	public int									model_texture_whole_face_no = 0;		//model_texture_whole_face_no
	public int									model_texture_wrinkle_no = 0;		//model_texture_wrinkle_no
	public int									model_texture_eye_no = 0;		//model_texture_eye_no
	public int									model_texture_eyebrow_no = 0;		//model_texture_eyebrow_no
	public int									model_texture_mouth_no = 0;		//model_texture_mouth_no
	public int									model_texture_beard_no = 0;		//model_texture_beard_no
	public int									model_body_no = 0;		//model_body_no
	/// <summary>
	/// 1 like PersonAvatarInfomation.body_size when the column is absent.
	/// </summary>
	public int									model_body_size = 1;					//model_body_size

	protected CommonFootballerData() { }

	/// <summary>
	/// Builds a row from values instead of a master line (tutorial and PC copies).
	/// </summary>
	public CommonFootballerData(int rarity_id, Player.category position_id, int nationality_id, string name, string playing_year, int kick_power, int kick_accuracy, int heading, int speed, int toughness, int finish, int assist, int control, int vision, int tackle, int defense, int stamina, int jump, int saving, int positioning, int reaction, int coarching, int skill_id1, int skill_id2, int skill_id3, int setplay_skill_id)
	{
		this.rarity_id = rarity_id;
		this.position_id = position_id;
		this.nationality_id = nationality_id;
		this.name = name;
		this.playing_year = playing_year;
		ability_kick_power = kick_power;
		ability_kick_accuracy = kick_accuracy;
		ability_heading = heading;
		ability_speed = speed;
		ability_toughness = toughness;
		ability_finish = finish;
		ability_assist = assist;
		ability_control = control;
		ability_vision = vision;
		ability_tackle = tackle;
		ability_deffense = defense;
		ability_stamina = stamina;
		ability_jump = jump;
		ability_saving = saving;
		ability_positioning = positioning;
		ability_reaction = reaction;
		ability_coaching = coarching;
		this.skill_id1 = skill_id1;
		this.skill_id2 = skill_id2;
		this.skill_id3 = skill_id3;
		this.setplay_skill_id = setplay_skill_id;
	}

	protected CommonFootballerData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// 該当プレイヤーのPersonAvatarInforamation(見た目データ)を返します
	public virtual PersonAvatarInfomation GetPersonAvatarInfomation()
	{
		return new PersonAvatarInfomation() {
			skin_id = model_skin_no,
			hair_shape_id = model_hair_shape_no,
			hair_texture_id = model_hair_texture_no,
			hair_color_id = model_hair_color_no,
			face_shape_id = model_face_shape_no,
			face_all_id = model_texture_whole_face_no,
			wrinkle_id = model_texture_wrinkle_no,
			eye_id = model_texture_eye_no,
			eyebrow_id = model_texture_eyebrow_no,
			mouth_id = model_texture_mouth_no,
			beard_id = model_texture_beard_no,
			body_id = model_body_no,
			body_size = model_body_size,
		};
	}

	/// <summary>
	/// Aptitude for one position bonus, index 0 to 17 (Formation.PositionBonus);
	/// any other index gives 0.
	/// </summary>
	public int GetPositionBonus(int index)
	{
		switch (index)
		{
		case 0: return position_bonus_1;
		case 1: return position_bonus_2;
		case 2: return position_bonus_3;
		case 3: return position_bonus_4;
		case 4: return position_bonus_5;
		case 5: return position_bonus_6;
		case 6: return position_bonus_7;
		case 7: return position_bonus_8;
		case 8: return position_bonus_9;
		case 9: return position_bonus_10;
		case 10: return position_bonus_11;
		case 11: return position_bonus_12;
		case 12: return position_bonus_13;
		case 13: return position_bonus_14;
		case 14: return position_bonus_15;
		case 15: return position_bonus_16;
		case 16: return position_bonus_17;
		case 17: return position_bonus_18;
		}
		return 0;
	}
}
