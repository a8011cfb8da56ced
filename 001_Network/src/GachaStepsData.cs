using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

// data
[Serializable]
public class GachaStepsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	gacha_schedule_id = 0;		//gacha_schedule_id
	public readonly int	step = 0;		//step: 1 for the first (plain) step
	public readonly int	cost_value = 0;		//cost_value
	public readonly int	ticket_value = 0;		//ticket_value
	public readonly int	continue_num = 0;		//continue_num: draws per play
	public readonly int	gacha_group = 0;		//gacha_group
	public readonly int	gacha_eleven_id = 0;		//gacha_eleven_id: nonzero: eleven-draw gacha
	public readonly int	eleven_gacha_rare_group = 0;		//eleven_gacha_rare_group
	public readonly string	specified_gacha_groups = default(string);		//specified_gacha_groups: json list of gacha groups
	public readonly string	addition_items = default(string);		//addition_items: json list of award items
	public readonly string	badge_text = default(string);		//badge_text
	public readonly string	text = default(string);		//text

	// "private" because only the manager creates rows.
	private GachaStepsData() { }

	protected GachaStepsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Number of the first step; a gacha whose step_num is not above it has no step-up.
	/// </summary>
	public static readonly int PLANE_STEP = 1;
	/// <summary>
	/// Step whose groups the candidate list shows.
	/// </summary>
	public static readonly int CANDIDATE_DISPLAY_STEP = 1;

	/// <summary>
	/// addition_items parsed into AwardItem entries (AfterSetup); entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<AwardItem> addition_item_data;

	/// <summary>
	/// specified_gacha_groups (a json list of numbers) as a list (AfterSetup).
	/// </summary>
	[NonSerialized]
	public List<int> specified_gacha_groups_Data;

	public override void AfterSetup()
	{
		base.AfterSetup();
		addition_item_data = new List<AwardItem>();
		if (addition_items != null)
		{
			IList json_list = MiniJSON.Json.Deserialize(addition_items) as IList;
			if (json_list != null)
			{
				foreach (IDictionary json_info in json_list)
				{
					AwardItem work_data;
					if (json_info != null && JsonHelper.FromJson<AwardItem>(json_info, out work_data))
					{
						addition_item_data.Add(work_data);
					}
				}
			}
		}
		specified_gacha_groups_Data = new List<int>();
		IList specified_gacha_groups_Data_json = MiniJSON.Json.Deserialize(specified_gacha_groups ?? string.Empty) as IList;
		if (specified_gacha_groups_Data_json != null)
		{
			foreach (object value in specified_gacha_groups_Data_json)
			{
				specified_gacha_groups_Data.Add(Convert.ToInt32(value));
			}
		}
	}

	public bool IsElevenGacha()
	{
		return gacha_eleven_id != 0;
	}

	// ステップの説明（改行コードを変換）
	public string GetStepText()
	{
		return (text != null) ? text.Replace("\\n", "\n") : string.Empty;
	}
}
