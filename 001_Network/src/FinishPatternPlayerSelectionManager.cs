/*
 * Loads "finish_pattern_player_selections" rows and returns the rows that match a finish pattern
 * id, an attack step and a shot type together.
 */
using System.Linq;
using DataBase;

public class FinishPatternPlayerSelectionManager : ManagerBase<FinishPatternPlayerSelectionManager, FinishPatternPlayerSelection>
{
	//<API>
	//このインスタンスを生成する
	public FinishPatternPlayerSelectionManager() : base("finish_pattern_player_selections")
	{
	}

	/// <summary>
	/// フィニッシュパターンID,アタックステップ,シュートタイプから選出判定を検索
	/// </summary>
	/// <param name="finish_pattern_id">>フィニッシュパターンのマスタID</param>
	/// <param name="attack_step">アタックステップ</param>
	/// <param name="shot_type">シュートタイプ</param>
	/// <returns>指定のフィニッシュパターンID,アタックステップ,シュートタイプと一致する選出判定、存在しない場合はnull</returns>
	public static FinishPatternPlayerSelection[] GetFinishPatternPlayerSelection(int finish_pattern_id, int attack_step, int shot_type)
	{
		// A row is kept only when all three keys match, and kept rows stay in AllData order.
		FinishPatternPlayerSelection[] finishPatternPlayerSelections = AllData.Where(dto => dto.finish_pattern_id == finish_pattern_id &&
																							dto.attack_step == attack_step &&
																							dto.shot_type == shot_type).ToArray();

		// An empty result becomes null, so callers must check for null rather than test Length.
		if (finishPatternPlayerSelections.Length == 0)
		{
			return null;
		}

		return finishPatternPlayerSelections;
	}
}
