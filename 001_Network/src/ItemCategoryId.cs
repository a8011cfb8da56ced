/// <summary>
/// Item category (ItemData.category, from the item table; also the category of item stacks and of
/// gacha tickets, which code casts from int). NONE means no category filter.
/// </summary>
public enum ItemCategoryId : int
{
	NONE = 0,
	AVATAR = 1,			//ユニフォーム
	EMBLEM = 6,			//エンブレム
	ASSISTANT = 3,		//アシスタント
	COACH = 4,			//コーチ
	ITEM = 5,			//アイテム
	FOR_MATCH = 2,		//試合用
	FOR_TRAINING = 7,	//トレーニング用
	EXP_UP_TICKET = 8,	//経験値アップチケット
	STATUS_RESET = 9,	//能力リセット
	STATUS_RESET4 = 10,
	STATUS_RESET5 = 11,
	STATUS_RESET6 = 12,
	SKILL_BALL = 13,	//スキルボール
	SKILL_SPOIT = 14,	//スキルスポイト
	SKILL_EEASER = 15,	//スキル消しゴム
	SCOUT_AVATAR = 16,	//スカウト用ユニフォーム
	UNION_WHISTLE = 17,	//ユニオンホイッスル
}
