using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class CareerRaidsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	club_name = default(string);		//club_name
	public readonly string	short_club_name = default(string);		//short_club_name
	public readonly int	emblem_item_id = 0;		//emblem_item_id
	public readonly int	nationality_id = 0;		//nationality_id
	public readonly int	hometown_id = 0;		//hometown_id
	public readonly int	nickname_id = 0;		//nickname_id
	public readonly int	pc_footballer_id = 0;		//pc_footballer_id: the raid boss
	public readonly UniformAvatarInfomation	field_uniform = default(UniformAvatarInfomation);		//field_uniform: json object
	public readonly UniformAvatarInfomation	keeper_uniform = default(UniformAvatarInfomation);		//keeper_uniform: json object
	public readonly string	drop_award_items = default(string);		//drop_award_items: json list of award items
	public readonly string	win_count_award_items = default(string);		//win_count_award_items: json list of award items
	public readonly string	level_count_award_items = default(string);		//level_count_award_items: json list of award items
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private CareerRaidsData() { }

	protected CareerRaidsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
