using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

// data
[Serializable]
public class TeacherAwardData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	award_type = 0;		//award_type: AWARD_TYPE
	public readonly int	award_value = 0;		//award_value: disciples for TEACHER, level for DISCIPLE
	public readonly string	award_items = default(string);		//award_items: json list of award items

	// "private" because only the manager creates rows.
	private TeacherAwardData() { }

	protected TeacherAwardData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// 報酬の種類
	public enum AWARD_TYPE
	{
		TEACHER = 1,	// 弟子の人数
		DISCIPLE = 2,	// 弟子のレベル
		CHEER = 3,		// 応援
	}

	/// <summary>
	/// award_items parsed into AwardItem entries (AfterSetup); entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<AwardItem> m_TeacherAwardItemList;

	public override void AfterSetup()
	{
		base.AfterSetup();
		m_TeacherAwardItemList = new List<AwardItem>();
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
						m_TeacherAwardItemList.Add(work_data);
					}
				}
			}
		}
	}
}
