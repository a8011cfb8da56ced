/*
 * Pairs a product type string with a free-form payload string.
 */
using WebAPIRequest;

[JsonSerializable]
public class IncompleteProductType
{
	public string product_type;
	public string payload;		//任意データ

	public IncompleteProductType()
	{

	}
}
