/// <summary>
/// 現在のカップ戦の特別な状態 (チュートリアルのキャンペーンなど); NONE is an ordinary cup match.
/// </summary>
public enum CupStatus : int
{
	NONE = 0,
	CampaignTutorial1_1 = 1,	//チュートリアルのキャンペーン 1-1
}
