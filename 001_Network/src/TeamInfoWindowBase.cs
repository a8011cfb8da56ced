/*
 * Fills a match team-info panel. Init reads the stored user data and shows the player's club name,
 * emblem and flag next to the opponent's emblem and flag, which come from the IDs passed in.
 */
using UnityEngine;
using UnityEngine.UI;

using Medal;
using UnionCup;

public class TeamInfoWindowBase : MonoBehaviour
{
    //エンブレムオブジェクト
    public GameObject ePlayerEmblem;
    //エンブレムオブジェクト
    public GameObject eOpponentEmblem;
    //フラグオブジェクト
    public GameObject ePlayerFlag;
    //フラグオブジェクト
    public GameObject eOpponentFlag;
    //プレイヤーチーム名
    public Text ePlayerTeamName;
    //対戦相手チーム名
    public Text eOpponentTeamName;

    /// <summary>初期化処理</summary>
    public void Init(int opponentEmblemID, int opponentDomainID)
    {
        UserData userData = GameStateManager.mUserData.mValue;
        // When no user data is stored, nothing is set, so the opponent's emblem and flag stay
        // unchanged as well.
        if (userData != null)
        {
            ePlayerTeamName.text = string.Format(TextDataManager.Change("MSG_MATCH_T_STATS_14"), userData.club_name);
            GameCommonManager.SetEmblemItemImage(this.ePlayerEmblem, (int)userData.emblem_item_id);
            GameCommonManager.SetNationalityImage(this.ePlayerFlag, (int)userData.nationality_id);
            // The opponent's images use the raw IDs given by the caller.
            GameCommonManager.SetEmblemItemImage(this.eOpponentEmblem, opponentEmblemID);
            GameCommonManager.SetNationalityImage(this.eOpponentFlag, opponentDomainID);
        }
    }

	void Update()
	{
	}
}
