/*
 * Shows the opponent's union point count: OnEnable sets the localized heading, and SetGuildPoint
 * formats the number with GameCommonManager's counter formatting before putting it into a
 * localized template.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClubGuildInfoPanel : MonoBehaviour
{
    public Text e_TextGuildTicket;
    public Text e_TextGuildTicketValue;

    private void OnEnable()
    {
        e_TextGuildTicket.text = TextDataManager.Change("MSG_CLUBINFO_T_UNIONPENNANT_OPPONENT");
    }
    //連盟ポイントの設定
    public void SetGuildPoint(int guild_point)
    {
        string getCounterString = GameCommonManager.GetCounterString(GameCommonManager.CounterType.GUILD_POINT, guild_point);
        e_TextGuildTicketValue.text = string.Format(TextDataManager.Change("MSG_CLUBINFO_T_UNIONPENNANTNUM_OPPONENT"), getCounterString);
    }
}
