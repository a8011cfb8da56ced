/// <summary>
/// Tracks the cup the player is currently in: its type, schedule and phase master ids, rank group,
/// status, and whether the player joined part-way. is_login_api is marked non-serialized, so it
/// never reaches the JSON payload.
/// </summary>
[JsonSerializable]
public class CurrentCup
{
	//大会･カップ状態
	public enum STATUS : int
	{
		INVALID = 0	,	//不正状態(WebAPIでは設定されることはないはず)
		READY = 1	,	//初期化直後
		CALCULATE = 2	,	//試合が1度でも行われた結果
		ALREADY = 3	,	//状態「CALCULATE」で直接大会、カップ戦画面に遷移したとき
	}

    public int cup_type;        //カップ戦種類
    public int? target_schedule_value;  //スケジュールのマスター参照ID
    public int? target_phase_id;    //フェーズのマスター参照ID
    //ここからレスポンスのみ
    public int? is_halfway;	//参加したのが途中参加かどうか(参加した時の参加フェーズが1以外)
                               //0：通常参加(listからPlayをした場合は0になる)
                               //1：途中参加
    public int rank_group;      //順位グループ(リーグ戦のみ)
    //大会･カップ状態(大会のCUPスタッツ結果には時間経過で不定値になるので送らない。)
    public int status;   //(このメンバーは、送信要求データでは使わない)
    [JsonNonSerialized]
    public bool is_login_api;	//ログイン関係のAPIかどうか

    /// <summary>
    /// A new instance has no cup selected: type 0, all ids null, and status INVALID until server
    /// data replaces them.
    /// </summary>
    public CurrentCup()
	{
		cup_type = 0;
		target_schedule_value = null;
		target_phase_id = null;
		is_halfway = null;
		status = (int)STATUS.INVALID;
        is_login_api = false;
    }

    /// <summary>
    /// Returns true only when is_halfway holds exactly 1; null, 0 or any other value give false, so
    /// a missing response field counts as a normal entry.
    /// </summary>
    public bool IsMiddleEntry()
    {
		if (is_halfway.HasValue)
			return is_halfway == 1;

		return false;
    }

}
