// manager
public class EntireTraningsDataManager : DataBase.ManagerBase<EntireTraningsDataManager, EntireTraningsData>
{
	public EntireTraningsDataManager() : base("entire_trainings", 1, false, false, false) { }

	// 全体練習の一覧（ID順）
	public static EntireTraningsData[] MakeList()
	{
		EntireTraningsData[] list = AllDataToArray;
		// Orders rows by ascending id, so ids 7, 2, 5 come back as 2, 5, 7.
		System.Array.Sort(list, (a, b) => a.id - b.id);
		return list;
	}
}
