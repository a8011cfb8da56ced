using System.Collections.Generic;

// manager
public class AdvertiseTextDataManager : DataBase.ManagerBase<AdvertiseTextDataManager, AdvertiseTextData>
{
	public AdvertiseTextDataManager() : base("advertise_texts", 1, false, false, true) { }

	/// <summary>
	/// Adds the telop texts of the division: the random ones to random_list, the others to
	/// order_list in seq order.
	/// </summary>
	public static void GetMessageDataList(int division_id, ref List<string> random_list, ref List<string> order_list)
	{
		List<AdvertiseTextData> order = new List<AdvertiseTextData>();
		foreach (var data in AllData)
		{
			if (data.division_id != 0 && data.division_id != division_id)
			{
				continue;
			}
			if (data.is_random != 0)
			{
				random_list.Add(data.text);
			}
			else
			{
				order.Add(data);
			}
		}
		order.Sort((a, b) => a.seq - b.seq);
		foreach (var data in order)
		{
			order_list.Add(data.text);
		}
	}
}
