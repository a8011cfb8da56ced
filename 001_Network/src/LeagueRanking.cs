/// <summary>
/// One row of a league table. What opponent_id refers to depends on opponent_type.
/// </summary>
[JsonSerializable]
public class LeagueRanking
{
    public int opponent_type;       //対戦相手タイプ(user or gold_npc or guild_npc)
    public int opponent_id;     //各タイプに応じて、user_id or gold_npc_master or guild_npc_master
    public string club_name;        //クラブ名
    public int nationality_id;      //国籍
    public int emblem_item_id;      //エンブレムのアイテムID
    public int point;       //ポイント
    public int goal_diff;       //得失点差
    public int ranking;     //順位
    public int win;     //勝利
    public int lose;    //敗北
    public int draw;    //引き分け
}
