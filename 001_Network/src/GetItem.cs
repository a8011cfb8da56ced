/// <summary>
/// Holds one granted item: a result code, target type, value and count. is_new_footballer is
/// non-serialized, so the client has to set it itself after deserialization.
/// </summary>
[JsonSerializable]
public class GetItem
{
    /// <summary>
    /// Describes where a granted item ends up. SEND_TYPE_ALL is an alias equal to GET_FOMATION
    /// (10), the highest value, so it can serve as an upper bound when iterating the types.
    /// </summary>
    public enum SendType : int
    {
        NONE = 0,
        PLAYER_FRAME = 1,                       //プレイヤー情報に直接加算.
        STOCK_YARD = 2,                         //ストックヤードにぶち込む(選手やマックスは除く)
        PRESENT_BOX_FOR_STOCK_YARD_OVER = 3,    //ストックアイテム数オーバーする場合は、プレゼントボックスにぶち込まれる
        PRESENT_BOX_FOR_DUPLICATION_PLAYER = 4, //選手の上限数を超えている場合は、プレゼントボックスにぶち込まれる
        POSSESSION_ITEM = 5,                    //プレイヤー情報のアイテム所持数に加算される(Eポイントは除く)
        PRESENT_BOX_FOR_POSSESSION_ITEM_OVER =6,//アイテム所持オーバーした場合は、プレゼントボックスにぶち込まれる
        PRESENT_BOX_FOR_BONUS_ITEM = 7,
        ADD_TO_POINT = 8,                       //Eポイントに直接加算する
        GET_TITLE = 9,                          //称号使用可にする
        GET_FOMATION = 10,						//フォーメーション獲得にする
        SEND_TYPE_ALL = GET_FOMATION,
    }

	public int get_result;		//0：通常報酬   1：交換実行可能回数を超えている
	public int target_type;
	public int target_value;
	public int cnt;
	[JsonNonSerialized]
	public int is_new_footballer;	//選手の場合、0なら新選手を獲得、そうでなければ確率を獲得してる（クライアントから代入する事）
}
