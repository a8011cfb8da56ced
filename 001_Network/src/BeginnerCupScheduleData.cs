/*
 * Holds one beginner cup schedule row, with region checks inherited from DataBasisRegionGroup and
 * fields filled by SerializeHelper. After setup, the description has its escaped line breaks
 * turned into real ones. All other fields stay as loaded.
 */
using System;

// data
[Serializable]
public class BeginnerCupScheduleData : DataBasisRegionGroup {
    // フィールド
    public readonly int id = 0;				                    //id: @ID,
    public readonly int division_id = 0;                        //division_id: @DivisionId,
    public readonly string name = default(string);			    //name: @Name,
    /// <summary>
    /// This is the only field that is not readonly, so that AfterSetup can rewrite it in place.
    /// </summary>
    public string description = default(string);                //description: @Description,
    public readonly int beginner_cup_award_group = 0;				//beginner_cup_award_group: @BeginnerCupAwardId,
    public readonly int time_zone_type = 0;			            //time_zone_type: @TimeZoneType,
    public readonly string start_at = default(string);	            //start_at: @StartAt,
    public readonly string end_at = default(string);              //end_at: @EndAt,

    // コンストラクタ
    private BeginnerCupScheduleData() { }

    protected BeginnerCupScheduleData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        SerializeHelper.Constructor(this, info, context);
    }

    public string GetCupName() {
        return name;
    }

    public override void AfterSetup() {
        // The base setup runs before the description is rewritten.
        base.AfterSetup();
        // Replaces the two-character sequence backslash plus n with a real newline character.
        description = description.Replace("\\n", "\n");
    }
}
