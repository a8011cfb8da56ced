/// <summary>
/// ギルドカップのキャンペーンの種類 (GetCampaignItem.cup_campaign_type)
/// </summary>
public enum GuildCupCampaignType : int
{
	MVP = 1,			//MVP
	SCORER = 2,			//得点
	ASSISTER = 3,		//アシスト
	MUSCLE = 4,			//タックル
	SWEETAPPLE = 5,		//セーブ
}
