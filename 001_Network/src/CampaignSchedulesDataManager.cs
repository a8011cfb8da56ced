/*
 * Answers whether campaigns of given types are running, using the "campaign_schedules" table.
 * Campaign type numbers are not fixed here: they are read from GameConstantDataManager by constant
 * name. They are compared with each row's campaign_type, and in some methods with target_value or
 * division_id (0 matches every division). Running means the row passes IsOkRegionGroup and its
 * start and end fall around now according to GameStateManager.IsWithinTheTime. Single-result
 * lookups scan AllData in order and stop at the first match, so when rows overlap the earliest one
 * wins. The type-list methods at the end read no schedules; they only gather constant values.
 */
using System.Collections.Generic;

// manager
public class CampaignSchedulesDataManager : DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData> {
    public CampaignSchedulesDataManager() : base("campaign_schedules", 1, false, true, true) { }

    /// <summary>
    /// Ignores the time window: every row of the type in the region group is returned, running or
    /// not, in AllData order. Returns an empty array if none matches.
    /// </summary>
    public static CampaignSchedulesData[] MakeList(int campaign_type) {
        List<CampaignSchedulesData> list = new List<CampaignSchedulesData>();
        foreach (var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
            if (data.campaign_type == campaign_type && data.IsOkRegionGroup()) {
                list.Add(data);
            }
        }

        return list.ToArray();
    }


    // ショップ&ガチャでキャンペーン中か確認
    public static bool IsSale() {
        // The shop sale type is read from the constants on each call. Any running row of that type
        // makes this true, whatever its target_value.
        int campaign_type = GameConstantDataManager.Get( "CAMPAIGN_TYPE_SHOP_SALE" ).intValue;
        if ( GetSchduleData( campaign_type ) != null ) {
            return true;
        }
        return false;
    }
    // ガチャの弾増加キャンペーンか
    public static bool IsGachaWeightUp( int gachaId ) {
        // True only when a running chance-up row names this gachaId as its target_value; division
        // is not checked.
        int campaign_type = GameConstantDataManager.Get( "CAMPAIGN_TYPE_GACHA_CHANCE_UP" ).intValue;
        foreach ( var data in DataBase.ManagerBase<CampaignSchedulesDataManager,CampaignSchedulesData>.AllData ) {
            if ( data.campaign_type == campaign_type && data.IsOkRegionGroup() &&
                 data.target_value == gachaId &&
                 GameStateManager.IsWithinTheTime( data.time_zone_type, data.start_at, data.end_at )
                ) {
                return true;
            }
        }
        return false;
    }

    // ショップ&ガチャでキャンペーン中か確認
    public static bool IsSaleItemId( int itemId ) {
        // Returns false early when no shop sale runs at all. Otherwise it needs a running sale row
        // whose target_value equals itemId.
        if ( !IsSale() ) {
            return false;
        }
        int campaign_type = GameConstantDataManager.Get( "CAMPAIGN_TYPE_SHOP_SALE" ).intValue;

        foreach ( var data in DataBase.ManagerBase<CampaignSchedulesDataManager,CampaignSchedulesData>.AllData ) {
            if ( data.campaign_type == campaign_type && data.IsOkRegionGroup() &&
                 data.target_value == itemId &&
                 GameStateManager.IsWithinTheTime( data.time_zone_type, data.start_at, data.end_at )
                ) {
                return true;
            }
        }
        return false;
    }

    // トレーニングキャンペーン中かどうか
    public static bool IsOpeningTrainingCampaign() {
        // Passes the FW tactical chance-up type as the inclusive start and the abroad
        // time-reduction type as the exclusive end. So every type numbered between them counts,
        // and the abroad type itself does not.
        int campaign_type_start = GameConstantDataManager.Get( "CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_FW" ).intValue;
        int campaign_type_end = GameConstantDataManager.Get( "CAMPAIGN_TYPE_ABROAD_TIME_REDUCTION" ).intValue;
        return IsOpeningCampaign( campaign_type_start, campaign_type_end );
    }

    // 指定したキャンペーン番号の内容に含まれるキャンペーンが開催中かどうか
    // _start ~ _end <- _start 以上 _end 未満のキャンペーンがすべて対象
    public static bool IsOpeningCampaign( int _start, int _end ) {
        int campaign_type_start = _start;
        int campaign_type_end = _end;

        foreach ( var data in DataBase.ManagerBase<CampaignSchedulesDataManager,CampaignSchedulesData>.AllData ) {
            // _start is inclusive and _end exclusive: with 100 and 200, types 100 to 199 match. An
            // _end not above _start matches nothing and returns false.
            if ( data.IsOkRegionGroup()
                 && data.campaign_type >= campaign_type_start && data.campaign_type < campaign_type_end
                 && GameStateManager.IsWithinTheTime( data.time_zone_type, data.start_at, data.end_at ) ) {
                return true;
            }
        }
        return false;
    }

    // 指定したキャンペーン番号のキャンペーンが開催中かどうか
    public static bool IsOpeningCampaign( int _campaign_type ) {
        // Needs an exact type match plus the region and time checks; target_value and division_id
        // are not looked at.
        foreach ( var data in DataBase.ManagerBase<CampaignSchedulesDataManager,CampaignSchedulesData>.AllData ) {
            if ( data.IsOkRegionGroup()
                 && data.campaign_type == _campaign_type
                 && GameStateManager.IsWithinTheTime( data.time_zone_type, data.start_at, data.end_at ) ) {
                return true;
            }
        }
        return false;
    }

    // アシスタントキャンペーン中のデータを取得
    public static CampaignSchedulesData GetDataOpeningAssistant(int _division_id) {
        int campaign_type = GameConstantDataManager.Get("CAMPAIGN_TYPE_ASSISTANT").intValue;
        foreach (var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
            // The division filter comes first, with 0 as a wildcard. The first running
            // assistant-type row in AllData order is returned.
            if (data.division_id == _division_id || data.division_id == 0) {
                if (data.IsOkRegionGroup() && data.campaign_type == campaign_type && GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)) {
                    return data;
                }
            }
        }
        return null;
    }

    // ローディング画像キャンペーン中のデータを取得
    public static CampaignSchedulesData GetDataOpeningLoading(int _division_id) {
        // Loads the constant table when it is empty, so this lookup works even if the constants
        // were not read yet.
        if (GameConstantDataManager.Count == 0) {
            GameConstantDataManager.Instance.Load(-1);
        }
        // When the loading-image constant does not exist, the method returns null instead of
        // reading intValue from a missing entry.
        if (GameConstantDataManager.Get("CAMPAIGN_TYPE_LOADING_IMAGE") != null) {
            int campaign_type = GameConstantDataManager.Get("CAMPAIGN_TYPE_LOADING_IMAGE").intValue;
            foreach (var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
                if (data.division_id == _division_id || data.division_id == 0) {
                    if (data.IsOkRegionGroup() && data.campaign_type == campaign_type && GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)) {
                        return data;
                    }
                }
            }
        }
        return null;
    }

    // タイトル画像キャンペーン中のデータを取得
    public static CampaignSchedulesData GetDataOpeningTitle(int _division_id) {
        // Same order as the loading-image lookup: load the constants if none are present, then
        // skip everything when the title-image constant is absent.
        if (GameConstantDataManager.Count == 0) {
            GameConstantDataManager.Instance.Load(-1);
        }
        if (GameConstantDataManager.Get("CAMPAIGN_TYPE_TITLE_IMAGE") != null) {
            int campaign_type = GameConstantDataManager.Get("CAMPAIGN_TYPE_TITLE_IMAGE").intValue;
            foreach (var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
                if (data.division_id == _division_id || data.division_id == 0) {
                    if (data.IsOkRegionGroup() && data.campaign_type == campaign_type && GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)) {
                        return data;
                    }
                }
            }
        }
        return null;
    }

    //条件に合致するデータを取得
    public static CampaignSchedulesData GetSchduleData(int expType) {
        // Returns the first running row of exactly this type in the region group; division_id is
        // not checked. IsSale and IsCareerCampaign depend on this.
        foreach (var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
            if (data.campaign_type == expType && data.IsOkRegionGroup() && 
                GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)  ) {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    /// Same test as GetSchduleData, but collects every running row instead of the first. Returns an
    /// empty array, not null, when none runs.
    /// </summary>
    public static CampaignSchedulesData[] GetSchduleDataArray(int expType) {
        List<CampaignSchedulesData> list = new List<CampaignSchedulesData>();
        foreach (var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
            if (data.campaign_type == expType && data.IsOkRegionGroup() &&
                GameStateManager.IsWithinTheTime(data.time_zone_type, data.start_at, data.end_at)) {
                list.Add( data );
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// A campaign_target_value of 0 accepts any target. Example: (t) matches any running row of
    /// type t, while (t, 5) needs target_value 5.
    /// </summary>
    public static bool IsCampainForBanner( int campaign_type, int campaign_target_value = 0 ) {
        foreach ( var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData ) {
            if ( campaign_type == data.campaign_type && data.IsOkRegionGroup() ) {
                bool match_target_value = false;
                if ( campaign_target_value == 0 ) {
                    match_target_value = true;
                } else if ( campaign_target_value == data.target_value ) {
                    match_target_value = true;
                }
                if ( match_target_value && GameStateManager.IsWithinTheTime( data.time_zone_type, data.start_at, data.end_at ) ) {
                    return true;
                }
            }
        }
        return false;
    }

    // キャンペーンのスケジュールID取得
    private static List<int> GetCampaignScheduleIds(string name) {
        // Uses the division stored in the saved data, not a parameter, for the division filter.
        int divisionId = SaveDataManager.Data.division_id;
        List<int> ids = new List<int>();
        var data = GameConstantDataManager.GetConstantData(name);
        // Types are grouped by hundreds through integer division. Example: a constant of 1203
        // collects every schedule typed 1200 to 1299.
        int camnpaign_type = data.intValue / 100;
        foreach (var schedule in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
            if (schedule.campaign_type / 100 == camnpaign_type) {
                if (schedule.division_id == divisionId || schedule.division_id == 0) {
                    if (schedule.IsOkRegionGroup() && GameStateManager.IsWithinTheTime(schedule.time_zone_type, schedule.start_at, schedule.end_at)) {
                        ids.Add(schedule.id);
                    }
                }
            }
        }
        // An empty result comes back as null rather than an empty list, so callers must test for
        // null.
        if (ids.Count != 0) {
            return ids;
        }
        return null;
    }

    //編成強化のスケジュールid取得
    public static List<int> GetEntireTrainingCampaignScheduleIDs() {
        // Each wrapper passes one constant name, and the whole hundreds block of that constant's
        // type is collected, not only the named type.
        return GetCampaignScheduleIds("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_FW");
    }

    // 選手強化のスケジュールID取得
    public static List<int> GetIndividualTrainingCampaignScheduleIDs() {
        return GetCampaignScheduleIds("CAMPAIGN_TYPE_INDIVIDUAL_FOOTBALLER_EXP_UP");
    }

    // 日替わり強化のスケジュールID取得
    public static List<int> GetDailyTrainingCampaignScheduleIDs() {
        return GetCampaignScheduleIds("CAMPAIGN_TYPE_DAILY_SAME_TRAINING");
    }

    // 海外への挑戦のスケジュールID取得
    public static List<int> GetAbroadCampaignScheduleIDs() {
        return GetCampaignScheduleIds("CAMPAIGN_TYPE_ABROAD_TIME_REDUCTION");
    }

    //ショップのスケジュールID取得
    public static List<int> GetShopCampaignSheduleIDs() {
        return GetCampaignScheduleIds("CAMPAIGN_TYPE_SHOP_SALE");
    }

    //ガチャのスケジュールID取得
    public static List<int> GetGachaCampaignScheduleIDs() {
        return GetCampaignScheduleIds("CAMPAIGN_TYPE_GACHA_CHANCE_UP");
    }

    // キャリアIDの開催チェック
    public static bool IsCareerCampaign() {
        bool is_campaign = false;

        // Tries each number in CareerDataManager.CAMPAIGN_NO as a campaign type and stops at the
        // first one with a running schedule.
        foreach ( var campaign_no in CareerDataManager.CAMPAIGN_NO ) {
            var data = GetSchduleData( campaign_no );
            if ( data != null ) {
                is_campaign = true;
                break;
            }
        }
        return is_campaign;
    }

    /// <summary>
    /// Keeps rows that pass the region check, whether or not they are running.
    /// </summary>
    public static CampaignSchedulesData[] AllDataToArray() {
        List<CampaignSchedulesData> list = new List<CampaignSchedulesData>();
        foreach (var data in DataBase.ManagerBase<CampaignSchedulesDataManager, CampaignSchedulesData>.AllData) {
            if (data.IsOkRegionGroup()) {
                list.Add(data);
            }
        }
        return list.ToArray();
    }

    // 日替わり強化の通常キャンペーンタイプ一覧を取得
    public static List<int> GetDailyTrainingNormalCampaignTypeList()
    {
        // Builds a new list on each call, reading every constant through GetConstantData. Entries
        // keep the order of the initializer, and a type is included only if it is listed here.
        List<int> list = new List<int>
        {
            // ここに日替わり強化の通常キャンペーンタイプを追加してください。
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_DAILY_SAME_TRAINING").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_DAILY_COACH_INCREASE").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_DAILY_COACH_RANKUP").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_DAILY_SCORE_UP").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_DAILY_HIGH_SCORE_HURDLE").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_DAILY_TIE_UP_HURDLE").intValue
        };
        return list;
    }

    // 日替わり強化の初心者用通常キャンペーンタイプ一覧を取得
    public static List<int> GetDailyTrainingBeginnerCampaignTypeList()
    {
        // Holds a single type. Reads no schedules, so it says nothing about what is running.
        List<int> list = new List<int>
        {
            // ここに日替わり強化の初心者用通常キャンペーンタイプを追加してください。
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_DAILY_ROOKIE_SCORE_UP").intValue
        };
        return list;
    }

    // 編成強化の通常キャンペーンタイプ一覧を取得
    public static List<int> GetEntireTrainingNormalCampaignTypeList()
    {
        //情報開示チェックでOSA回避を条件では判定してはならない(リリース後にやらかしたので)
        List<int> list = new List<int>
        {
            // ここに編成強化の通常キャンペーンタイプを追加してください。
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_FW").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_MF").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_DF").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_GK").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_SP").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_COACH").intValue, //スーパースターコーチ、ユニークコーチ
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_MEDAL").intValue, //ファンタジーキャンペーン判定用
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_FOOTBALLER").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_ITEM").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_TRAINING_POINT_HALF").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_FOOTBALLER_EXP_UP").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_GUILD_POINT_UP").intValue// 特定リーグ戦ブースト/ファンタジーキャンペーン判定用
         };
        // The list holds the twelve tactical types in the initializer's order.
        return list;
    }

    // 編成強化の初心者用通常キャンペーンタイプ一覧を取得
    public static List<int> GetEntireTrainingBeginnerCampaignTypeList()
    {
        //情報開示チェックでOSA回避を条件では判定してはならない(リリース後にやらかしたので)
        
        List<int> list = new List<int>
        {
            // ここに編成強化の初心者用通常キャンペーンタイプを追加してください。
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_TRAINING_NO_POINT").intValue, 
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_TACTICAL_CHANCE_UP_ALL").intValue
        };
        // Returns the two beginner tactical types, the no-point type first.
        return list;
    }

    // 選手強化の通常キャンペーンタイプ一覧を取得
    public static List<int> GetIndividualTrainingNormalCampaignTypeList()
    {
        //情報開示チェックでOSA回避を条件では判定してはならない(リリース後にやらかしたので)
        List<int> list = new List<int>
        {
            // ここに選手強化の通常キャンペーンタイプを追加してください。
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_FOOTBALLER_EXP_UP").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_TRICK_MAX").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_TRICK_POINT_UP").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_MAX_COST").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_GUILD_POINT_UP").intValue,
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_COST_UP").intValue
        };
        // Returns the six individual training types in the initializer's order.
        return list;
    }

    // 選手強化の初心者用通常キャンペーンタイプ一覧を取得
    public static List<int> GetIndividualTrainingBeginnerCampaignTypeList()
    {
        //情報開示チェックでOSA回避を条件では判定してはならない(リリース後にやらかしたので)
        List<int> list = new List<int>
        {
            // ここに選手強化の初心者用通常キャンペーンタイプを追加してください。
            GameConstantDataManager.GetConstantData("CAMPAIGN_TYPE_INDIVIDUAL_TRAINING_NO_POINT").intValue,
        };
        // A one-element list containing the individual no-point type.
        return list;
    }

}
