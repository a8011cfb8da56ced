using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// data
[Serializable]
public class GuildCupSchedulesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	division_id = 0;		//division_id: 0 for every division
	public readonly string	name = default(string);		//name
	public readonly string	image = default(string);		//image
	public readonly int	assetbundle_no = 0;		//assetbundle_no
	public readonly int	guild_point_cost = 0;		//guild_point_cost
	public readonly int	condition_join_award = 0;		//condition_join_award: guild points needed for the join award
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly int	award_win_footballer_exp = 0;		//award_win_footballer_exp
	public readonly int	award_lose_footballer_exp = 0;		//award_lose_footballer_exp
	public readonly int	award_draw_footballer_exp = 0;		//award_draw_footballer_exp
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	day_1_start_at = default(string);		//day_1_start_at
	public readonly string	day_1_end_at = default(string);		//day_1_end_at
	public readonly string	day_2_start_at = default(string);		//day_2_start_at
	public readonly string	day_2_end_at = default(string);		//day_2_end_at
	public readonly string	day_3_start_at = default(string);		//day_3_start_at
	public readonly string	day_3_end_at = default(string);		//day_3_end_at
	public readonly string	day_4_start_at = default(string);		//day_4_start_at
	public readonly string	day_4_end_at = default(string);		//day_4_end_at
	public readonly string	day_5_start_at = default(string);		//day_5_start_at
	public readonly string	day_5_end_at = default(string);		//day_5_end_at
	public readonly string	day_6_start_at = default(string);		//day_6_start_at
	public readonly string	day_6_end_at = default(string);		//day_6_end_at
	public readonly string	day_7_start_at = default(string);		//day_7_start_at
	public readonly string	day_7_end_at = default(string);		//day_7_end_at
	public readonly string	week_total_point_award_items = default(string);		//week_total_point_award_items: json list of GuildWeekTotalPointItemData
	public readonly string	upper_ranking_corrections = default(string);		//upper_ranking_corrections: json list of percents by in-guild ranking, first = 1st

	// "private" because only the manager creates rows.
	private GuildCupSchedulesData() { }

	protected GuildCupSchedulesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	// 開催日
	public enum DAY
	{
		NONE = 0,
		_1 = 1,
		_2,
		_3,
		_4,
		_5,
		_6,
		_7,
	}

	public static readonly string GUILD_CUP_BUNDLE_NAME = "guild_cup{0}";

	/// <summary>
	/// week_total_point_award_items parsed (AfterSetup), in table order.
	/// </summary>
	[NonSerialized]
	public List<GuildWeekTotalPointItemData> mWeekTotalPointAwardItems;

	/// <summary>
	/// upper_ranking_corrections parsed (AfterSetup).
	/// </summary>
	[NonSerialized]
	public List<int> mUpperRankingCorrections;

	public override void AfterSetup()
	{
		base.AfterSetup();
		mWeekTotalPointAwardItems = new List<GuildWeekTotalPointItemData>();
		IList json_list = MiniJSON.Json.Deserialize(week_total_point_award_items ?? string.Empty) as IList;
		if (json_list != null)
		{
			foreach (IDictionary json_info in json_list)
			{
				GuildWeekTotalPointItemData work_data;
				if (json_info != null && JsonHelper.FromJson<GuildWeekTotalPointItemData>(json_info, out work_data))
				{
					mWeekTotalPointAwardItems.Add(work_data);
				}
			}
		}
		mUpperRankingCorrections = new List<int>();
		IList correction_list = MiniJSON.Json.Deserialize(upper_ranking_corrections ?? string.Empty) as IList;
		if (correction_list != null)
		{
			foreach (object value in correction_list)
			{
				mUpperRankingCorrections.Add(Convert.ToInt32(value));
			}
		}
	}

	public string GetDayStartAt(DAY day)
	{
		switch (day)
		{
		case DAY._1: return day_1_start_at;
		case DAY._2: return day_2_start_at;
		case DAY._3: return day_3_start_at;
		case DAY._4: return day_4_start_at;
		case DAY._5: return day_5_start_at;
		case DAY._6: return day_6_start_at;
		case DAY._7: return day_7_start_at;
		}
		return null;
	}

	/// <summary>
	/// Start of a cup day (1 to 7) as the table gives it; DateTime.MinValue for another day.
	/// </summary>
	public DateTime GetDateTime(int day)
	{
		string start_at = GetDayStartAt((DAY)day);
		return (start_at != null) ? DateTime.Parse(start_at) : DateTime.MinValue;
	}

	/// <summary>
	/// The cup day a UTC time falls on, counted as UnionMessenger.GetGuildCupDay does: the gap after
	/// day N still belongs to day N. 0 before day 1 and after day 7.
	/// </summary>
	public int GetDay(DateTime time)
	{
		int ret = 0;
		for (int i = 1; i <= 7; i++)
		{
			string start_at = GetDayStartAt((DAY)i);
			if (string.IsNullOrEmpty(start_at))
			{
				break;
			}
			if (time >= GameStateManager.ConvertTimeToUTCZero(time_zone_type, DateTime.Parse(start_at)))
			{
				ret = i;
			}
		}
		if (ret == 7 && time >= GameStateManager.ConvertTimeToUTCZero(time_zone_type, DateTime.Parse(day_7_end_at)))
		{
			ret = 0;
		}
		return ret;
	}

	/// <summary>
	/// Score correction in percent for an in-guild ranking; 100 for a ranking the table does not list.
	/// </summary>
	public int GetCorrection(int ranking)
	{
		if (mUpperRankingCorrections != null && ranking >= 1 && ranking <= mUpperRankingCorrections.Count)
		{
			return mUpperRankingCorrections[ranking - 1];
		}
		return 100;
	}

	/// <summary>
	/// Image of the cup.
	/// </summary>
	public Texture LoadImage()
	{
		Texture texture = null;
		AssetBundleLoader loader = AssetBundleLoader.mInstance;
		if (loader != null)
		{
			AssetBundle bundle = loader.LoadAssetBundleFromLocal(string.Format(GUILD_CUP_BUNDLE_NAME, assetbundle_no));
			if (bundle != null)
			{
				texture = bundle.LoadAsset(image, typeof(Texture)) as Texture;
			}
		}
		return texture;
	}
}
