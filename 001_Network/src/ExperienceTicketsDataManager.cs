/*
 * Loads "experience_tickets" rows through ManagerBase and returns either a copy of all rows or a
 * lookup by item_id.
 */
using System.Collections.Generic;
using DataBase;

public class ExperienceTicketsDataManager : ManagerBase<ExperienceTicketsDataManager, ExperienceTicketsData>
{
	//<API>
	//このインスタンスを生成する
	public ExperienceTicketsDataManager() : base("experience_tickets")
	{
	}

	public static ExperienceTicketsData[] MakeList()
	{
		List<ExperienceTicketsData> list = new List<ExperienceTicketsData>();
		foreach (ExperienceTicketsData data in AllData)
		{
			list.Add(data);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Returns the first row whose item_id matches, not the primary key id. Returns null when no
	/// row matches.
	/// </summary>
	public static ExperienceTicketsData GetItemId(int item_id)
	{
		foreach (ExperienceTicketsData data in AllData)
		{
			if (data.item_id == item_id)
			{
				return data;
			}
		}
		return null;
	}
}
