using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

// data
[Serializable]
public class ClubLevelData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id: club level
	public readonly int	footballer_cnt_max = 0;		//footballer_cnt_max
	public readonly int	training_point_max = 0;		//training_point_max
	public readonly int	match_point_max = 0;		//match_point_max
	public readonly int	friend_cnt_max = 0;		//friend_cnt_max
	public readonly int	supporter_cnt = 0;		//supporter_cnt
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly string	levelup_award_items = default(string);		//levelup_award_items: json list of award items

	// "private" because only the manager creates rows.
	private ClubLevelData() { }

	protected ClubLevelData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// levelup_award_items parsed into AwardItem entries (AfterSetup); entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<AwardItem> levelup_award_item_list;

	public override void AfterSetup()
	{
		base.AfterSetup();
		levelup_award_item_list = new List<AwardItem>();
		if (levelup_award_items != null)
		{
			IList json_list = MiniJSON.Json.Deserialize(levelup_award_items) as IList;
			if (json_list != null)
			{
				foreach (IDictionary json_info in json_list)
				{
					AwardItem work_data;
					if (json_info != null && JsonHelper.FromJson<AwardItem>(json_info, out work_data))
					{
						levelup_award_item_list.Add(work_data);
					}
				}
			}
		}
	}
}
