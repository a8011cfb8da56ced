/// <summary>
/// カップ戦の種類
/// The values are the cup_type of the replies (CurrentCup, CupResult, FinishedCupResult, EntryCup,
/// UserNotice) and of the requests, so they must stay as they are. HISTORY is the cup select
/// screen's panel for past cups; it is never sent.
/// </summary>
public enum CupType : int
{
	NONE = 0,			//カップなし
	CUP = 1,			//通常大会 (ワールドカップ)
	REGULATION = 2,		//利用権大会
	CHALLENGE = 3,		//チャレンジ杯
	TUTORIAL = 4,		//チュートリアル杯
	BEGINNER = 5,		//ビギナー杯
	HISTORY = 6,		//過去の大会 (カップ選択の履歴パネル)
	// The rating-limited cups: only CupScene's praise text names them; no table or reply of this
	// code carries them, so their values only follow the list.
	OVER_RATE = 7,		//レート上限の大会
	UNDER_RATE = 8,		//レート下限の大会
}
