/*
 * Looks up beginner cup award rows by award group from the "beginner_cup_awards" table.
 * GetMainAward picks one representative row of a group. GetAwards filters a group by rank.
 * IsShowAwards reuses GetAwards to ask whether any award for that rank is flagged for top display.
 */
using System.Collections.Generic;

// manager
public class BeginnerCupAwardDataManager : DataBase.ManagerBase<BeginnerCupAwardDataManager, BeginnerCupAwardData> {
    public BeginnerCupAwardDataManager() : base("beginner_cup_awards", 2, false, false, false) { }

    /// <summary>
    /// The first matching row is kept as a fallback without checking show_top. Any later row of the
    /// group with show_top == 1 is returned at once: for rows A then B (show_top 1), the result is
    /// B. Returns null when the group has no rows.
    /// </summary>
    public static BeginnerCupAwardData GetMainAward(int _award_group_id) {
        bool initialized = false;
        BeginnerCupAwardData retData = null;
        foreach (var data in DataBase.ManagerBase<BeginnerCupAwardDataManager, BeginnerCupAwardData>.AllData) {
            if (data.group == _award_group_id) {
                if (!initialized) {
                    retData = data;
                    initialized = true;
                } else if (data.show_top == 1) {
                    return data;
                }
            }
        }
        return retData;
    }

    public static BeginnerCupAwardData[] GetAwards(int _award_group_id, int _rank) {
        List<BeginnerCupAwardData> list = new List<BeginnerCupAwardData>();
        foreach (var data in DataBase.ManagerBase<BeginnerCupAwardDataManager, BeginnerCupAwardData>.AllData) {
           // Both rank bounds are inclusive, so rank 3 matches rank_min 1 and rank_max 3. Returns
           // an empty array when nothing matches.
           if (data.group == _award_group_id && _rank >= data.rank_min && _rank <= data.rank_max) {
                list.Add(data);
            }
        }
        return list.ToArray();
    }

    public static bool IsShowAwards(int _award_group_id, int _rank) {
        BeginnerCupAwardData[] awads = GetAwards(_award_group_id , _rank);
        for (int i=0; i < awads.Length; ++i) {
            // Any non-zero show_top counts here, while GetMainAward looks for the value 1 exactly.
            if (awads[i].show_top != 0) {
                return true;
            }
        }
        return false;
    }
}
