/*
 * Looks up a match result row by an integer result from -10 to 10, returning the first row whose
 * result matches.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class MatchStatsResultData : DataBase.DataBasis
{
	public readonly int id;
	public readonly int result;
	public readonly float add_value;
	public readonly float min;
	public readonly float max;
	
    private MatchStatsResultData() { }

	protected MatchStatsResultData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}
}

public class MatchStatsResultDataManager : DataBase.ManagerBase<MatchStatsResultDataManager, MatchStatsResultData> {
	public MatchStatsResultDataManager() : base("match_stats_results", 1, false, false, false) {
	}
		
	/// <summary>
	/// Out-of-range results return null before AllData is scanned; a result in range with no equal
	/// row also gives null.
	/// </summary>
	public static MatchStatsResultData GetGradeFromResult(int result){
		if((result > 10) || (result < -10)){
			return null;
		}
		
		foreach (MatchStatsResultData data in MatchStatsResultDataManager.AllData) {
			if(data.result == result){
				return data;
			}
		}
        return null;
	}
}
