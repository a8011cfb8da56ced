/// <summary>
/// 試合での選手の評価 (試合結果の送信、カップのスタッツ)
/// </summary>
[JsonSerializable]
public class Rating
{
	public int footballer_id;	//所持選手ID
	public float? rate;			//評価点
	public int is_starting;		//先発なら1

	public Rating()
	{

	}
}
