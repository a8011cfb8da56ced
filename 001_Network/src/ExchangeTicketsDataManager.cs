/*
 * Looks up the exchange ticket master rows that ManagerBase loads under "exchange_tickets". It
 * reports whether any row has appeared since the saved last-opened UTC time, and it can also
 * return every row as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBase;


public class ExchangeTicketsDataManager : ManagerBase<ExchangeTicketsDataManager, ExchangeTicketsData>
{

	//<API>
	//このインスタンスを生成する
	public ExchangeTicketsDataManager() : base("exchange_tickets", 1, false, false, true)
	{
	}

	/// <summary>
	/// 前回開いた後に公開された、期間内かつ購入可能な物があるかをチェック
	/// </summary>
	/// <returns>前回開いた後に公開された、期間内かつ購入可能な物があるかの判定</returns>
	public static bool IsNewProductExists()
	{
		// Each row's start time is converted to UTC before it is compared with this value, so both
		// sides use the same zone.
		System.DateTime last_open = SaveDataManager.Data.m_ExchangeTicketLastOpenedUtcTime;
		foreach (ExchangeTicketsData data in AllData)
		{
			int timeZone = (int)data.time_zone_type;
			System.DateTime datetime;
			if (DateTime.TryParse(data.start_at, out datetime))
			{
				datetime = GameStateManager.ConvertTimeToUTCZero(timeZone, datetime);
				// Only a start strictly after last_open counts as new, so a row that starts
				// exactly at last_open is ignored.
				if (last_open.CompareTo(datetime) < 0)
				{
					if (DateTime.TryParse(data.end_at, out datetime) && GameStateManager.IsWithinTheTime(timeZone, data.start_at, data.end_at))
					{
						// A limit_level of 0 means there is no cap. Otherwise the user's level
						// must not exceed it: level 30 passes a cap of 30 but fails a cap of 29.
						if (data.limit_level == 0 || (GameStateManager.mUserData.mValue.level <= data.limit_level))
						{
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// 換金所商品リスト作成
	/// </summary>
	/// <returns>換金所商品リスト</returns>
	public static ExchangeTicketsData[] MakeList()
	{
		List<ExchangeTicketsData> list = new List<ExchangeTicketsData>();
		foreach (ExchangeTicketsData data in AllData)
		{
			list.Add(data);
		}
		return list.ToArray();
	}

}
