using System.Collections.Generic;

// manager
public class PositionBonusDataManager : DataBase.ManagerBase<PositionBonusDataManager, PositionBonusData>
{
	public PositionBonusDataManager() : base("position_bonuses", 1, false, false, false) { }

	/// <summary>
	/// The positions a formation slot's key allows; null when the key has none.
	/// </summary>
	public static PositionBonusData[] GetBonusData(int key)
	{
		List<PositionBonusData> list = new List<PositionBonusData>();
		foreach (var data in AllData)
		{
			if (data.group == key)
			{
				list.Add(data);
			}
		}
		return (list.Count > 0) ? list.ToArray() : null;
	}

	/// <summary>
	/// The first position (lowest id) of a key; null when the key has none.
	/// </summary>
	public static PositionBonusData GetConstantData(int key)
	{
		PositionBonusData result = null;
		foreach (var data in AllData)
		{
			if (data.group == key && (result == null || data.id < result.id))
			{
				result = data;
			}
		}
		return result;
	}
}
