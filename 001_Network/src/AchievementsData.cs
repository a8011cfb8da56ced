using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

// data
[Serializable]
public class AchievementsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly int	category = 0;		//category
	public readonly int	achievement_type = 0;		//achievement_type: GameDefine.ACHIEVEMENT_TYPE
	public readonly int	seq = 0;		//seq
	public readonly int	desired_value = 0;		//desired_value
	public readonly string	award_items = default(string);		//award_items: json list of award items
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private AchievementsData() { }

	protected AchievementsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// award_items parsed into AwardItem entries (AfterSetup); entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<AwardItem> m_AwardItemList;

	public override void AfterSetup()
	{
		base.AfterSetup();
		m_AwardItemList = new List<AwardItem>();
		if (award_items != null)
		{
			IList json_list = MiniJSON.Json.Deserialize(award_items) as IList;
			if (json_list != null)
			{
				foreach (IDictionary json_info in json_list)
				{
					AwardItem work_data;
					if (json_info != null && JsonHelper.FromJson<AwardItem>(json_info, out work_data))
					{
						m_AwardItemList.Add(work_data);
					}
				}
			}
		}
	}
}
