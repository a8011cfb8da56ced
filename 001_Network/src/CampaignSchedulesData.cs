// data
[System.Serializable]
public class CampaignSchedulesData : DataBasisRegionGroup {
    // フィールド
    public readonly int id = 0;				//id: @ID,
    public readonly int campaign_type = 0;	//campaign_type: @CampaignType,
    /// <summary>
    /// A value of 0 applies to all divisions in the lookups that check it.
    /// </summary>
    public readonly int division_id = 0;       //division_id: @DivisionId,
    /// <summary>
    /// The meaning depends on the campaign type, such as a gacha id for the chance-up campaign or
    /// an item id for the shop sale.
    /// </summary>
    public readonly int target_value = 0;		//target_value: @TargetValue,
    public readonly string text = default(string);	//text: @Text,
    public readonly string image = default( string );  //image: @Image,
    public readonly int assetbundle_no = 0;			//assetbundle_no: @AssetbundleNo,
    public readonly int time_zone_type = 0;	//time_zone_type: @TimeZoneType,
    public readonly string start_at = default(string);	//start_at: @StartAt,
    public readonly string end_at = default(string);//end_at: @EndAt,
    public readonly int is_display = 0;	//is_display: @IsDisplay,
    public readonly string display_start_at = default(string);	//display_start_at: @DisplayStartAt,
    public readonly string display_end_at = default( string );	//display_end_at: @DisplayEndAt

    // コンストラクタ
    private CampaignSchedulesData() { }

    protected CampaignSchedulesData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        SerializeHelper.Constructor(this, info, context);
    }
}
