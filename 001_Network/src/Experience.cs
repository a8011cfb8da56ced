/*
 * Pairs a user footballer id with an experience value for serialization.
 */
using WebAPIRequest;

[JsonSerializable]
public class Experience
{
	public int user_footballer_id;		//ユーザー選手ID
	public int experience;			//経験値

	public Experience()
	{

	}
}
