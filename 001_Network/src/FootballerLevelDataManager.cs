/*
 * Loads "footballer_levels" rows. After setup it works out the highest rarity group id and the
 * highest level in each group. Static helpers fetch one row by group and level, or list all rows
 * of a group.
 */
using System;
using System.Collections.Generic;
using DataBase;

public class FootballerLevelDataManager : ManagerBase<FootballerLevelDataManager, FootballerLevelData>
{
	/// <summary>
	/// Highest rarity_id found in AllData. It is 0 until AfterSetup runs.
	/// </summary>
	private int m_groupMax;
	/// <summary>
	/// レアリティ(グループ)ごとの最大Lvテーブル
	/// </summary>
	private int[] m_levelMax;

	//<API>
	//このインスタンスを生成する
	public FootballerLevelDataManager() : base("footballer_levels")
	{
	}

	/// <summary>
	/// 最大レアリティ(グループID)を取得します。
	/// </summary>
	public int GroupMax
	{
		get { return this.m_groupMax; }
		private set	{ this.m_groupMax = value;	}
	}

	/// <summary>
	/// レアリティ(グループ)ごとの最大Lvを取得します。
	/// </summary>
	public int[] LevelMax
	{
		get { return this.m_levelMax; }
		private set { this.m_levelMax = value; }
	}

	/// <summary>
	/// Must run after the data has loaded. Until then GroupMax is 0 and LevelMax is null.
	/// </summary>
	public override void AfterSetup()
	{
		// 最大レアリティID(グループID)の算出
		this.GroupMax = 0;
		foreach (FootballerLevelData data in AllData)
		{
			if (this.GroupMax < data.rarity_id)
			{
				this.GroupMax = data.rarity_id;
			}
		}

		// レアリティ(グループ)ごとの最大Lvの取得
		this.LevelMax = new int[this.GroupMax + 1];
		// LevelMax has GroupMax + 1 slots and is indexed directly by rarity_id. For example, ids 1
		// to 5 give 6 slots, and slot 0 stays 0 unless some row has rarity 0.
		foreach (FootballerLevelData data in AllData)
		{
			int index = data.rarity_id;
			if (this.LevelMax[index] < data.level)
			{
				this.LevelMax[index] = data.level;
			}
		}
	}

	/// <summary>
	/// データを取得する
	/// </summary>
	/// <param name="group">取得する番号</param>
	/// <param name="level">取得するレベル</param>
	/// <returns>取得できたパラメータ</returns>
	public static FootballerLevelData Get(int group, int level)
	{
		foreach (FootballerLevelData data in AllData)
		{
			if (data.rarity_id == group && data.level == level)
			{
				return data;
			}
		}
		// Unlike the other lookups in this document, a missing group and level pair throws an
		// exception instead of returning null.
		throw(new Exception("not found data. group=" + group + " level=" + level));
	}

	/// <summary>
	/// 指定グループのリストを作る。
	/// </summary>
	/// <param name="group"></param>
	/// <returns></returns>
	public static List<FootballerLevelData> MakeList(int group)
	{
		List<FootballerLevelData> list = new List<FootballerLevelData>();
		foreach (FootballerLevelData data in AllData)
		{
			// Rows come back in AllData order. An unknown group gives an empty list.
			if (data.rarity_id == group)
			{
				list.Add(data);
			}
		}
		return list;
	}
}
