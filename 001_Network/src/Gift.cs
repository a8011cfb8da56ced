/*
 * Holds a gift's id, type and state.
 */
using WebAPIRequest;

[JsonSerializable]
public class Gift
{
	public int id;
	public int type;
	public int state;

	public Gift()
	{

	}
}
