/*
 * Stores ten grade values per row and packs them into mGrade after setup. GetGradeFromID reads one
 * of them by id and a 1-based count, returning 0 when either is out of reach.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class MatchStatsData : DataBase.DataBasis {
	public readonly int id;
	public readonly float count_1;
	public readonly float count_2;
	public readonly float count_3;
	public readonly float count_4;
	public readonly float count_5;
	public readonly float count_6;
	public readonly float count_7;
	public readonly float count_8;
	public readonly float count_9;
	public readonly float count_10;


	[System.NonSerialized]
	[JsonNonSerialized]
	public float[] mGrade;
	
    private MatchStatsData() { }

	protected MatchStatsData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}
	public override void AfterSetup()
	{
		// Index 0 holds count_1, so GetGradeFromID maps count 3 to count_3; mGrade stays null
		// until this runs.
		mGrade = new float[]{count_1 ,count_2 ,count_3 ,count_4 ,count_5 ,count_6 ,count_7 ,count_8 ,count_9 ,count_10};
	}
}

public class MatchStatsDataManager : DataBase.ManagerBase<MatchStatsDataManager, MatchStatsData> {
	public MatchStatsDataManager() : base("match_stats", 1, false, false, false) {
	}
		
	public static float GetGradeFromID(int id, int count){
		if((count < 1) || (count > 10) )		{
			return 0;
		}
		
		foreach( MatchStatsData data in MatchStatsDataManager.AllData)
		{
			if(data.id == id){
				return data.mGrade[count-1];
			}
		}
		return 0;
	}
}
