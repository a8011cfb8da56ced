/*
 * Holds one row of the tutorial club table: names, emblem, formation, ten field player ids, a
 * keeper id and two uniforms. The private parameterless constructor keeps other code from making
 * rows. GetPlayerId reads the field players by position, and GetConvertUserData copies the names,
 * emblem and both uniforms' part ids into a new UserData.
 */
using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class TutorialClubData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	club_name = default(string);		//club_name
	public readonly string	short_club_name = default(string);		//short_club_name
	public readonly int	emblem_id = 0;		//emblem_id
	public readonly int	formation_id = 0;		//formation_id
	/// <summary>
	/// Ids 1 to 10 are the field players that GetPlayerId reaches with index 0 to 9; the keeper id
	/// is read only directly.
	/// </summary>
	public readonly int	tutorial_footballer_id1 = 0;		//tutorial_footballer_id1
	public readonly int	tutorial_footballer_id2 = 0;		//tutorial_footballer_id2
	public readonly int	tutorial_footballer_id3 = 0;		//tutorial_footballer_id3
	public readonly int	tutorial_footballer_id4 = 0;		//tutorial_footballer_id4
	public readonly int	tutorial_footballer_id5 = 0;		//tutorial_footballer_id5
	public readonly int	tutorial_footballer_id6 = 0;		//tutorial_footballer_id6
	public readonly int	tutorial_footballer_id7 = 0;		//tutorial_footballer_id7
	public readonly int	tutorial_footballer_id8 = 0;		//tutorial_footballer_id8
	public readonly int	tutorial_footballer_id9 = 0;		//tutorial_footballer_id9
	public readonly int	tutorial_footballer_id10 = 0;		//tutorial_footballer_id10
	public readonly int	tutorial_footballer_id_keeper = 0;		//tutorial_footballer_id_keeper
	/// <summary>
	/// Either uniform may be null, and GetConvertUserData then skips copying that uniform.
	/// </summary>
	public readonly UniformAvatarInfomation	field_uniform = default(UniformAvatarInfomation);		//field_uniform: json object
	public readonly UniformAvatarInfomation	keeper_uniform = default(UniformAvatarInfomation);		//keeper_uniform: json object

	// "private" because only the manager creates rows.
	private TutorialClubData() { }

	protected TutorialClubData(SerializationInfo info, StreamingContext context)
	{
		// Filling the fields is handed to SerializeHelper.Constructor.
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Field player id by index 0 to 9 (tutorial_footballer_id1 to 10); any other index gives 0.
	/// </summary>
	public int GetPlayerId(int index)
	{
		// Example: index 3 gives tutorial_footballer_id4. The keeper is reached by no index, and 0
		// comes back both for an index out of range and for a player id left at its default.
		switch (index)
		{
		case 0: return tutorial_footballer_id1;
		case 1: return tutorial_footballer_id2;
		case 2: return tutorial_footballer_id3;
		case 3: return tutorial_footballer_id4;
		case 4: return tutorial_footballer_id5;
		case 5: return tutorial_footballer_id6;
		case 6: return tutorial_footballer_id7;
		case 7: return tutorial_footballer_id8;
		case 8: return tutorial_footballer_id9;
		case 9: return tutorial_footballer_id10;
		}
		return 0;
	}

	/// <summary>
	/// The tutorial club as the user's club: names, emblem and the uniform item ids.
	/// </summary>
	public UserData GetConvertUserData()
	{
		// Formation and player ids are not carried over; UserData members not set below keep what
		// new UserData() gives them.
		UserData userData = new UserData();
		userData.club_name = club_name;
		userData.short_club_name = short_club_name;
		userData.emblem_item_id = emblem_id;
		if (field_uniform != null)
		{
			// Part ids are written into the field_uniform_items object that the new UserData
			// holds, not into a new UniformItemSet.
			userData.field_uniform_items.shirt_item_id = field_uniform.shirt_id;
			userData.field_uniform_items.pants_item_id = field_uniform.pants_id;
			userData.field_uniform_items.socks_item_id = field_uniform.socks_id;
			userData.field_uniform_items.shoes_item_id = field_uniform.shoes_id;
			userData.field_uniform_items.gloves_item_id = field_uniform.gloves_id;
		}
		if (keeper_uniform != null)
		{
			userData.keeper_uniform_items.shirt_item_id = keeper_uniform.shirt_id;
			userData.keeper_uniform_items.pants_item_id = keeper_uniform.pants_id;
			userData.keeper_uniform_items.socks_item_id = keeper_uniform.socks_id;
			userData.keeper_uniform_items.shoes_item_id = keeper_uniform.shoes_id;
			userData.keeper_uniform_items.gloves_item_id = keeper_uniform.gloves_id;
		}
		return userData;
	}
}
