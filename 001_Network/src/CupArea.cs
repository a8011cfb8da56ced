/// <summary>
/// カップ戦のキャンペーン
/// </summary>
public class CupArea
{
	/// <summary>
	/// キャンペーンの種類 (GetCampaignItem.cup_campaign_type)
	/// </summary>
	public enum CAMPAIGN_TYPE : int
	{
		ENTRY = 1,			//エントリー
		GAME_WIN = 2,		//○試合勝利
		GAME_PLAY = 3,		//○試合プレイ
		GAME_COMPLETE = 4,	//全試合消化
		GLOBAL_SCORE = 5,	//全世界ゲーム数
	}
}
