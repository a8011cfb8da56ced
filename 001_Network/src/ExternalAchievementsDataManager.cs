/*
 * Manages external achievement rows with OS-type filtering on. After the base setup it runs each
 * row's AfterSetup, and it finds rows by achievement id.
 */
using DataBase;

/// <summary>
/// 外部連携実績データクラス。
/// </summary>
public class ExternalAchievementsDataManager : ManagerBase<ExternalAchievementsDataManager, ExternalAchievementsData>
{
	//<API>
	//このインスタンスを生成する
	public ExternalAchievementsDataManager()
		: base("external_achievements", 1, /*OsType = */true)
	{
	}

	public override void AfterSetup()
	{
		base.AfterSetup();
		foreach (var data in AllData)
		{
			// Null entries are skipped, so one empty slot does not stop setup of the other rows.
			if (data != null)
			{
				data.AfterSetup();
			}
		}
	}

	/// <summary>
	/// 指定IDの外部連携実績データ取得
	/// </summary>
	/// <param name="achievementId">アチーブメントID</param>
	public static ExternalAchievementsData GetWithAchievementsId(int achievementId)
	{
		// Only publisher 1 is searched, and the row must also pass IsOkOsType to be returned.
		int publisher = 1;

		foreach (ExternalAchievementsData data in AllData)
		{
			if (data.publisher == publisher && data.achievement_id == achievementId && data.IsOkOsType()) return data;
		}
		return null;
	}
}
