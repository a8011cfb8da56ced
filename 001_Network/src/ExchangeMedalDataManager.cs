/*
 * Tells whether any medal exchange started after the medal exchange was last opened, is still
 * within its period, and is open to the player's level; the first such row ends the search.
 */
using System;

// manager
public class ExchangeMedalDataManager : DataBase.ManagerBase<ExchangeMedalDataManager, ExchangeMedalData>
{
	public ExchangeMedalDataManager() : base("exchange_medals", 1, false, false, true) { }

	/// <summary>
	/// 前回開いた後に公開された、期間内かつ交換可能な物があるかをチェック (as
	/// ExchangeTicketsDataManager.IsNewProductExists, against the medal exchange's last opening).
	/// </summary>
	public static bool IsNewProductExists()
	{
		DateTime last_open = SaveDataManager.Data.m_MedalTradeLastOpenedUtcTime;
		foreach (ExchangeMedalData data in AllData)
		{
			DateTime datetime;
			// A row whose start_at fails to parse is skipped and never counts as new.
			if (DateTime.TryParse(data.start_at, out datetime))
			{
				// The start is moved to UTC zero by the row's time zone type so it compares with
				// the saved UTC time.
				datetime = GameStateManager.ConvertTimeToUTCZero(data.time_zone_type, datetime);
				if (last_open.CompareTo(datetime) < 0 && GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at))
				{
					// A limit_level of 0 means no limit; a limit of 10 admits level 10 but not 11.
					if (data.limit_level == 0 || GameStateManager.mUserData.mValue.level <= data.limit_level)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
