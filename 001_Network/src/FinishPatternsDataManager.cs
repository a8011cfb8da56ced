/*
 * Loads "finish_patterns" rows and collects every pattern that uses a given cutscene id.
 */
using System.Collections.Generic;
using DataBase;

public class FinishPatternsDataManager : ManagerBase<FinishPatternsDataManager, FinishPatternsData>
{
	//<API>
	//このインスタンスを生成する
	public FinishPatternsDataManager() : base("finish_patterns")
	{
	}

	/// <summary>
	/// フィニッシュパターンカットシーンIDからフィニッシュパターンマスタデータを取得
	/// </summary>
	/// <param name="cut_scene_id"></param>
	/// <returns></returns>
	public static FinishPatternsData[] GetFinishPatternsDataFromCutSceneID(int cut_scene_id)
	{
		List<FinishPatternsData> dataList = new List<FinishPatternsData>();
		foreach (FinishPatternsData data in AllData)
		{
			if (cut_scene_id == data.finish_pattern_cutscene_id)
			{
				dataList.Add(data);
			}
		}

		// Several patterns may share one cutscene. When none match, the result is an empty array,
		// not null.
		return dataList.ToArray();
	}
}
