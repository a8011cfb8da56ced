/*
 * Loads "finish_pattern_cutscenes" rows and finds one row by its id.
 */
using DataBase;

public class FinishPatternCutScenesDataManager : ManagerBase<FinishPatternCutScenesDataManager, FinishPatternCutScenesData>
{
	//<API>
	//このインスタンスを生成する
	public FinishPatternCutScenesDataManager() : base("finish_pattern_cutscenes")
	{
	}

	/// <summary>
	/// フィニッシュパターンカットシーンマスタデータを取得
	/// </summary>
	/// <param name="cut_scene_id"></param>
	/// <returns></returns>
	public static FinishPatternCutScenesData GetCutSceneData(int cut_scene_id)
	{
		// Linear scan by primary key. Returns null rather than throwing when no row has
		// cut_scene_id.
		foreach (FinishPatternCutScenesData data in AllData)
		{
			if (cut_scene_id == data.id)
			{
				return data;
			}
		}

		return null;
	}
}
