using System;

// manager
public class CareerRaidsDataManager : DataBase.ManagerBase<CareerRaidsDataManager, CareerRaidsData>
{
	public CareerRaidsDataManager() : base("career_raids", 1, false, false, true) { }

	/// <summary>
	/// A raid that is open now and closes within a year; raids set up with a far end date count as
	/// permanent and are not reported. Null when there is none.
	/// </summary>
	public static CareerRaidsData GetOpeningDataInside1Year()
	{
		DateTime limit = GameStateManager.GetCurrentTime().AddYears(1);
		foreach (var data in AllData)
		{
			DateTime end_at;
			if (GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)
				&& DateTime.TryParse(data.end_at, out end_at)
				&& GameStateManager.ConvertTimeToUTCZero(data.time_zone_type, end_at) <= limit)
			{
				return data;
			}
		}
		return null;
	}
}
