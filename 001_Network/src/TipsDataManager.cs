/*
 * Hands out the tips of one type from the tips table, filtered from AllData and shuffled.
 */
using System.Collections.Generic;

// manager
public class TipsDataManager : DataBase.ManagerBase<TipsDataManager, TipsData>
{
	public TipsDataManager() : base("tips", 1, false, false, false) { }

	/// <summary>
	/// The tips of a type in a random order.
	/// </summary>
	public static TipsData[] GetDataRandomList(int tips_type)
	{
		List<TipsData> list = new List<TipsData>();
		foreach (var data in AllData)
		{
			if (data.tips_type == tips_type)
			{
				list.Add(data);
			}
		}
		// Fisher–Yates shuffle: integer Range excludes its upper bound, so i + 1 lets an element
		// stay in place.
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			TipsData tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
		return list.ToArray();
	}
}
