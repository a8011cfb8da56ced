using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

// data
[Serializable]
public class CareerLeaguesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	career_area_id = 0;		//career_area_id
	public readonly string	name = default(string);		//name
	public readonly string	text = default(string);		//text
	public readonly int	regulation_id = 0;		//regulation_id
	public readonly int	unlock_league_id = 0;		//unlock_league_id: 0: open from the start
	public readonly string	panel_image = default(string);		//panel_image
	public readonly int	panel_image_assetbundle_no = 0;		//panel_image_assetbundle_no
	public readonly string	background_image = default(string);		//background_image
	public readonly int	background_image_assetbundle_no = 0;		//background_image_assetbundle_no
	public readonly string	league_awards = default(string);		//league_awards: json list of award items
	public readonly string	entry_award_items = default(string);		//entry_award_items: json list of award items
	public readonly string	drop_award_items = default(string);		//drop_award_items: json list of award items
	public readonly int	friendly_game_num = 0;		//friendly_game_num
	public readonly int	official_game_num = 0;		//official_game_num
	public readonly int	home_and_away = 0;		//home_and_away: 1: each opponent twice
	public readonly string	official_game_npc_club_ids = default(string);		//official_game_npc_club_ids: json list of OfficialGameNpcClubId
	public readonly int	advent_raid_flag = 0;		//advent_raid_flag: nonzero: a raid boss can appear in this league
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly int	match_point_cost = 0;		//match_point_cost
	public readonly int	award_win_footballer_exp = 0;		//award_win_footballer_exp
	public readonly int	award_lose_footballer_exp = 0;		//award_lose_footballer_exp
	public readonly int	award_draw_footballer_exp = 0;		//award_draw_footballer_exp

	// "private" because only the manager creates rows.
	private CareerLeaguesData() { }

	protected CareerLeaguesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// official_game_npc_club_ids parsed (AfterSetup): the npc clubs of the official games with
	/// their strength; entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<OfficialGameNpcClubId> official_game_npc_club_id_data;

	public override void AfterSetup()
	{
		base.AfterSetup();
		official_game_npc_club_id_data = new List<OfficialGameNpcClubId>();
		IList json_list = MiniJSON.Json.Deserialize(official_game_npc_club_ids ?? string.Empty) as IList;
		if (json_list != null)
		{
			foreach (IDictionary json_info in json_list)
			{
				OfficialGameNpcClubId work_data;
				if (json_info != null && JsonHelper.FromJson<OfficialGameNpcClubId>(json_info, out work_data))
				{
					official_game_npc_club_id_data.Add(work_data);
				}
			}
		}
	}

	// レイドボスが出現するリーグか
	public bool IsAdventRaid()
	{
		return advent_raid_flag != 0;
	}
}
