/*
 * Holds one career area row, filled by SerializeHelper. AfterSetup parses its
 * unlock_area_evaluations JSON string into unlock_area_list, a list of UnlockAreaEvaluations
 * entries. AREA_TYPE gives names to the values of area_type, and IsEventArea tests for the event
 * value. The parsed list is marked NonSerialized, so it exists only once AfterSetup has run.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one parsed entry of unlock_area_evaluations: a career area id and an evaluation type.
/// </summary>
[JsonSerializable]
public class UnlockAreaEvaluations {
    public int career_area_id;
    public int area_evaluation_type;
}

// data
[System.Serializable]
public class CareerAreasData : DataBase.DataBasis {
    // フィールド
    #region json data fields
    public readonly int id = 0;			    //id: @ID,
    public readonly string name = default(string);		    //name: @Name,
    public readonly string text = default(string);		    //text: @Text,
    public readonly int area_type = 0;      //area_type: @AreaType
    public readonly int career_mode_id = 0;			//career_mode_id: @CareerModeId,
    public readonly int league_num = 0;		    //league_num: @LeagueNum,
    public readonly string area_awards = default(string);	    //area_awards: @AreaAward,
    public readonly string unlock_area_evaluations = default(string);	    //unlock_area_evaluations: CareerAreaUnlockConditionList json list
    public readonly string panel_image = default(string);	//panel_image: @PanelImage,
    public readonly int panel_image_assetbundle_no = 0;	    //panel_image_assetbundle_no: @PanelImageAssetbundleNo,
    public readonly string background_image = default(string);	//background_image: @BackgroundImage,
    public readonly int background_image_assetbundle_no = 0;	//background_image_assetbundle_no: @BackgroundImageAssetbundleNo,
    public readonly int time_zone_type = 0;			//time_zone_type: @TimeZoneType,
    public readonly string start_at = default(string);	//start_at: @StartAt,
    public readonly string end_at = default(string);//end_at: @EndAt,
    #endregion


    /// <summary>
    /// Not serialized with the row; it is rebuilt from the JSON string in AfterSetup.
    /// </summary>
    [System.NonSerialized]
    public List<UnlockAreaEvaluations> unlock_area_list; //unlock_area_evaluationsをデシリアライズしたリスト

    // コンストラクタ
    private CareerAreasData() { }

    protected CareerAreasData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        SerializeHelper.Constructor(this, info, context);
    }

    /// <summary>
    /// When the string is null, unlock_area_list stays null. When the string does not parse to a
    /// JSON list, the list stays empty. Null elements and elements that JsonHelper.FromJson rejects
    /// are skipped, so the list can be shorter than the JSON array.
    /// </summary>
    public override void AfterSetup() {
        if (unlock_area_evaluations != null) {
            unlock_area_list = new List<UnlockAreaEvaluations>();
            IList json_list = MiniJSON.Json.Deserialize(unlock_area_evaluations) as IList;
            if (null != json_list) {
                foreach (IDictionary json_info in json_list) {
                    if (null == json_info) {
                        continue;
                    }
                    UnlockAreaEvaluations work_data;
                    if (JsonHelper.FromJson<UnlockAreaEvaluations>(json_info, out work_data))
                    {
                        unlock_area_list.Add(work_data);
                    }
                }
            }
        }
    }
    // 列挙体
    public enum AREA_TYPE {
        /// <summary>
        /// Zero is also the default value of area_type.
        /// </summary>
        INVALID = 0,
        NORMAL = 1,
        EVENT = 2,
    }


    /// <summary>
    /// Compares the stored int with EVENT, which is 2; NORMAL and INVALID both give false.
    /// </summary>
    public bool IsEventArea() {
        return (area_type == (int)AREA_TYPE.EVENT);
    }

}
