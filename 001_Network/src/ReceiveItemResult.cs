/// <summary>
/// プレゼントボックスから受け取った結果 (receive_item_results)
/// receive_result tells whether the item arrived or stayed in the box because the stock was full.
/// </summary>
[JsonSerializable]
public class ReceiveItemResult
{
	public int receive_result;	//受け取り結果

	public ReceiveItemResult()
	{

	}
}
