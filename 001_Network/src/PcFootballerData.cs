using System;
using System.Runtime.Serialization;

// data
/// <summary>
/// Row of pc_footballers: the shared footballer columns plus the PC-only ones.
/// </summary>
[Serializable]
public class PcFootballerData : CommonFootballerData
{
	public readonly int	id = 0;		//id
	public readonly int	other_can_trade = 0;		//other_can_trade: nonzero when the footballer may be traded
	public readonly int	other_can_present = 0;		//other_can_present: nonzero when the footballer may be given away
	public readonly int	other_can_sell = 0;		//other_can_sell: OtherCanSell
	public readonly int	other_sell_price = 0;		//other_sell_price
	public readonly int	other_sell_medal = 0;		//other_sell_medal

	// "private" because only the manager creates rows.
	private PcFootballerData() { }

	protected PcFootballerData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	public PcFootballerData(int rarity_id, Player.category position_id, int nationality_id, string name, string playing_year, int kick_power, int kick_accuracy, int heading, int speed, int toughness, int finish, int assist, int control, int vision, int tackle, int defense, int stamina, int jump, int saving, int positioning, int reaction, int coarching, int skill_id1, int skill_id2, int skill_id3, int setplay_skill_id, PersonAvatarInfomation avatar_info)
		: base(rarity_id, position_id, nationality_id, name, playing_year, kick_power, kick_accuracy, heading, speed, toughness, finish, assist, control, vision, tackle, defense, stamina, jump, saving, positioning, reaction, coarching, skill_id1, skill_id2, skill_id3, setplay_skill_id)
	{
		// The avatar is taken over only when given; otherwise the model fields stay at their defaults.
		if (avatar_info != null)
		{
			model_skin_no = avatar_info.skin_id;
			model_hair_shape_no = avatar_info.hair_shape_id;
			model_hair_texture_no = avatar_info.hair_texture_id;
			model_hair_color_no = avatar_info.hair_color_id;
			model_face_shape_no = avatar_info.face_shape_id;
			model_texture_whole_face_no = avatar_info.face_all_id;
			model_texture_wrinkle_no = avatar_info.wrinkle_id;
			model_texture_eye_no = avatar_info.eye_id;
			model_texture_eyebrow_no = avatar_info.eyebrow_id;
			model_texture_mouth_no = avatar_info.mouth_id;
			model_texture_beard_no = avatar_info.beard_id;
			model_body_no = avatar_info.body_id;
			model_body_size = avatar_info.body_size;
		}
	}
}
