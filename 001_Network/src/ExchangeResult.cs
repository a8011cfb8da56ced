//=============交換=============
[JsonSerializable]
public class ExchangeResult
{
	//0：通常報酬
	//1：交換実行可能回数を超えている
	//2：交換メソッドへの不正な値
	//3：交換対象チケットを所持していない
	//4：交換に必要なアイテムを所持していない
	//5：チケット交換に指定されたprice_typeが不正
	//6：チケット交換の開催期間外
	//7：チケット交換通貨に指定されたtarget_codeが不正
	//100：その他想定外のエラー
	public int exchange_result;
	/// <summary>
	/// These three fields describe one item as type, value and count.
	/// </summary>
	public int target_type;
	public int target_value;
	public int cnt;

	public ExchangeResult()
	{

	}
}
