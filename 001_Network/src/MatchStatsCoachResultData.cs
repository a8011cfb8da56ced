/*
 * Looks up a coach match result row by an integer result, accepting only results from -10 to 10.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class MatchStatsCoachResultData : DataBase.DataBasis
{
	public readonly int id;
	public readonly int result;
	public readonly float add_value;
	public readonly float min;
	public readonly float max;
	
    private MatchStatsCoachResultData() { }

	protected MatchStatsCoachResultData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}
}

public class MatchStatsCoachResultDataManager : DataBase.ManagerBase<MatchStatsCoachResultDataManager, MatchStatsCoachResultData> {
	public MatchStatsCoachResultDataManager() : base("match_stats_coach_results", 1, false, false, false) {
	}
		
	/// <summary>
	/// Results outside -10..10 return null without scanning; inside that range, the first row with
	/// an equal result wins, or null if none.
	/// </summary>
	public static MatchStatsCoachResultData GetGradeFromResult(int result){
		if((result > 10) || (result < -10)){
			return null;
		}
		
		foreach (MatchStatsCoachResultData data in MatchStatsCoachResultDataManager.AllData) {
			if(data.result == result){
				return data;
			}
		}
        return null;
	}
}
