/*
 * Maps a range value to a damage band row from keeper_shot_damage_levels. GetDataFromRange returns
 * the first row whose half-open interval [range_min, range_max) holds the value, and it falls back
 * to the first or last row when none does.
 */
using UnityEngine;
using System.Linq;
using System.Runtime.Serialization;

[System.Serializable]
public class KeeperShotDamageLevelsData : DataBase.DataBasis
{
	public readonly int id;
	public readonly int	range_min;
	public readonly int	range_max;
	public readonly int	damage_min;	
	public readonly int	damage_max;		
	public KeeperShotDamageLevelsData(){
		id = 0;
		range_min = 0;
		range_max = 0;
		damage_min = 0;
		damage_max = 0;
	}

	protected KeeperShotDamageLevelsData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}
}

public class KeeperShotDamageLevelsDataManager : DataBase.ManagerBase<KeeperShotDamageLevelsDataManager, KeeperShotDamageLevelsData> {
	public KeeperShotDamageLevelsDataManager() : base("keeper_shot_damage_levels", 1, false, false, false) {
	}
		
	/// <summary>
	/// With rows [0,10) and [10,20) in that order, 15 returns the second row. 25 matches none and
	/// returns the first row, -5 returns the last, and an empty table gives null.
	/// </summary>
	public static KeeperShotDamageLevelsData GetDataFromRange(int range){
		foreach (KeeperShotDamageLevelsData data in KeeperShotDamageLevelsDataManager.AllData) {
			if((range >= data.range_min) && (range < data.range_max)){
				return data;
			}
		}
		
		if (KeeperShotDamageLevelsDataManager.AllData.Count > 0) {
			if (range > 0) {
				return KeeperShotDamageLevelsDataManager.AllData.First();
			} else {
				return KeeperShotDamageLevelsDataManager.AllData.Last(_p => true);
			}
		} else {
			return null;
		}
	}
}
