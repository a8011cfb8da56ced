/// <summary>
/// ギルドカップの試合で得たポイント (result_get_point)
/// No caller reads a field of it; the day's points are read from UserGuildCupResult instead.
/// </summary>
[JsonSerializable]
public class ResultGetPoint
{
	public ResultGetPoint()
	{

	}
}
