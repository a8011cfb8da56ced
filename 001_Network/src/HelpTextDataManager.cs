/*
 * Gathers one help menu's body rows from the table and returns them sorted by ascending seq.
 */
using System.Collections.Generic;

// manager
public class HelpTextDataManager : DataBase.ManagerBase<HelpTextDataManager, HelpTextData>
{
	public HelpTextDataManager() : base("help_texts", 1, false, false, true) { }

	// メニューの本文（seq順）
	public static HelpTextData[] GetHelpTextDataList(int help_menu_id)
	{
		List<HelpTextData> list = new List<HelpTextData>();
		foreach (var data in AllData)
		{
			if (data.help_menu_id == help_menu_id)
			{
				list.Add(data);
			}
		}
		// Subtracting seq values gives ascending order, and rows with equal seq may swap places.
		list.Sort((a, b) => a.seq - b.seq);
		return list.ToArray();
	}
}
