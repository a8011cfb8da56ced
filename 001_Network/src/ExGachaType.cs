/// <summary>
/// Kind of a gacha schedule (GachaSchedulesData.ex_gacha_type, compared as int).
/// </summary>
public enum ExGachaType : int
{
	NORMAL = 0,			//通常ガチャ
	BOX = 1,			//BOXガチャ
	STEPUP = 2,			//ステップアップ
	STEPUP_LOOP = 3,	//ステップアップ加算ループ
	LIMIT = 4,			//残り回数有限
	RETRY = 5,			//リトライ必須ガチャ
	SPECIFIED = 6,		//ピックアップ（一枚指定型）
}
