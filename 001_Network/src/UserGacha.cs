/// <summary>
/// ガチャごとのユーザーの回数データ (user_gachas)
/// </summary>
[JsonSerializable]
public class UserGacha
{
	public int gacha_schedule_id;	//ガチャスケジュールID
	public int step;				//ステップアップの現在のステップ
	public string step_end_time;	//ステップの終了時刻 (null:なし)
	public int play_total;			//引いた回数
	// BOXガチャの残り数 (レア度ごと)
	public int rare1_num;
	public int rare2_num;
	public int rare3_num;
	public int rare4_num;
	public int rare5_num;
	public int rare6_num;
	public int rare7_num;
	public int rare7s_num;

	public UserGacha()
	{

	}
}
