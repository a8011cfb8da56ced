using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class NpcClubData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	club_name = default(string);		//club_name
	public readonly string	short_club_name = default(string);		//short_club_name
	public readonly int	emblem_item_id = 0;		//emblem_item_id
	public readonly int	nationality_id = 0;		//nationality_id
	public readonly int	hometown_id = 0;		//hometown_id
	public readonly int	nickname_id = 0;		//nickname_id
	public readonly int	formation_id = 0;		//formation_id
	public readonly int	pc_footballer_id1 = 0;		//pc_footballer_id1
	public readonly int	pc_footballer_id2 = 0;		//pc_footballer_id2
	public readonly int	pc_footballer_id3 = 0;		//pc_footballer_id3
	public readonly int	pc_footballer_id4 = 0;		//pc_footballer_id4
	public readonly int	pc_footballer_id5 = 0;		//pc_footballer_id5
	public readonly int	pc_footballer_id6 = 0;		//pc_footballer_id6
	public readonly int	pc_footballer_id7 = 0;		//pc_footballer_id7
	public readonly int	pc_footballer_id8 = 0;		//pc_footballer_id8
	public readonly int	pc_footballer_id9 = 0;		//pc_footballer_id9
	public readonly int	pc_footballer_id10 = 0;		//pc_footballer_id10
	public readonly int	pc_footballer_id_keeper = 0;		//pc_footballer_id_keeper
	public readonly UniformAvatarInfomation	field_uniform = default(UniformAvatarInfomation);		//field_uniform: json object
	public readonly UniformAvatarInfomation	keeper_uniform = default(UniformAvatarInfomation);		//keeper_uniform: json object

	// "private" because only the manager creates rows.
	private NpcClubData() { }

	protected NpcClubData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Field player id by index 0 to 9 (pc_footballer_id1 to 10); any other index gives 0.
	/// </summary>
	public int GetPlayerId(int index)
	{
		switch (index)
		{
		case 0: return pc_footballer_id1;
		case 1: return pc_footballer_id2;
		case 2: return pc_footballer_id3;
		case 3: return pc_footballer_id4;
		case 4: return pc_footballer_id5;
		case 5: return pc_footballer_id6;
		case 6: return pc_footballer_id7;
		case 7: return pc_footballer_id8;
		case 8: return pc_footballer_id9;
		case 9: return pc_footballer_id10;
		}
		return 0;
	}

	/// <summary>
	/// Sum of the abilities the NPC correction works on: the twelve field abilities of the ten
	/// field players and the six keeper abilities of the keeper. Unknown footballers count 0.
	/// </summary>
	public int GetTotalPower()
	{
		int total = 0;
		for (int i = 0; i < 10; i++)
		{
			PcFootballerData data = PcFootballerDataManager.Get(GetPlayerId(i));
			if (data != null)
			{
				total += data.ability_finish + data.ability_heading + data.ability_control + data.ability_assist
					+ data.ability_vision + data.ability_deffense + data.ability_tackle + data.ability_kick_power
					+ data.ability_kick_accuracy + data.ability_speed + data.ability_toughness + data.ability_stamina;
			}
		}
		PcFootballerData keeper = PcFootballerDataManager.Get(pc_footballer_id_keeper);
		if (keeper != null)
		{
			total += keeper.ability_toughness + keeper.ability_saving + keeper.ability_jump
				+ keeper.ability_positioning + keeper.ability_reaction + keeper.ability_coaching;
		}
		return total;
	}

	/// <summary>
	/// Public profile of the NPC club, as UserData.GetConvertOtherUser builds one: the club id as
	/// user id, level 1, and the uniform item ids.
	/// </summary>
	public OtherUser GetConvertOtherUser()
	{
		OtherUser otherUser = new OtherUser()
		{
			user_id = this.id,
			emblem_item_id = this.emblem_item_id,
			club_name = this.club_name,
			short_club_name = this.short_club_name,
			level = 1,
			nationality_id = this.nationality_id,
			hometown_id = this.hometown_id,
			nickname_id = this.nickname_id
		};
		if (field_uniform != null)
		{
			otherUser.field_uniform_items = new FieldUniformItems();
			otherUser.field_uniform_items.shirt_item_id = field_uniform.shirt_id;
			otherUser.field_uniform_items.pants_item_id = field_uniform.pants_id;
			otherUser.field_uniform_items.socks_item_id = field_uniform.socks_id;
			otherUser.field_uniform_items.shoes_item_id = field_uniform.shoes_id;
			otherUser.field_uniform_items.gloves_item_id = field_uniform.gloves_id;
		}
		if (keeper_uniform != null)
		{
			otherUser.keeper_uniform_items = new KeeperUniformItems();
			otherUser.keeper_uniform_items.shirt_item_id = keeper_uniform.shirt_id;
			otherUser.keeper_uniform_items.pants_item_id = keeper_uniform.pants_id;
			otherUser.keeper_uniform_items.socks_item_id = keeper_uniform.socks_id;
			otherUser.keeper_uniform_items.shoes_item_id = keeper_uniform.shoes_id;
			otherUser.keeper_uniform_items.gloves_item_id = keeper_uniform.gloves_id;
		}
		return otherUser;
	}
}
