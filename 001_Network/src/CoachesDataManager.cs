using System.Collections.Generic;

// manager
public class CoachesDataManager : DataBase.ManagerBase<CoachesDataManager, CoachesData>
{
	public CoachesDataManager() : base("coaches", 1, false, false, false) { }

	/// <summary>
	/// Coaches by their item id, made by MakeSortItemList.
	/// </summary>
	private Dictionary<int, CoachesData> m_itemDictionary = null;

	// アイテムID順のコーチ一覧を作る
	public void MakeSortItemList()
	{
		List<CoachesData> list = new List<CoachesData>(AllData);
		list.Sort((a, b) => a.item_id - b.item_id);
		m_itemDictionary = new Dictionary<int, CoachesData>();
		foreach (CoachesData data in list)
		{
			if (!m_itemDictionary.ContainsKey(data.item_id))
			{
				m_itemDictionary.Add(data.item_id, data);
			}
		}
	}

	/// <summary>
	/// The coach of an item; null when no coach uses it. The list is made on first use when
	/// MakeSortItemList has not run.
	/// </summary>
	public static CoachesData GetCoachFromItemID(int item_id)
	{
		if (Instance.m_itemDictionary == null)
		{
			Instance.MakeSortItemList();
		}
		CoachesData data;
		Instance.m_itemDictionary.TryGetValue(item_id, out data);
		return data;
	}

	public override void AfterSetup()
	{
		m_itemDictionary = null;
	}
}
