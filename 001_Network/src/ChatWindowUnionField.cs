/*
 * Fills the union room button. Initialize writes the player's own guild name and turns the light
 * off. The member count and last update are set by separate calls, and SetAura and ResetAura only
 * toggle the selection light.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チャットのユニオン（ギルド）の部屋ボタン：ユニオン名、人数、最終更新、選択中の光
/// </summary>
public class ChatWindowUnionField : MonoBehaviour
{
	public Text			e_UnionNameText;
	public Text			e_MemberNumText;
	public Text			e_LastUpdateText;
	public GameObject	e_Aura;			// 選択中

	public void Initialize()
	{
		e_UnionNameText.text = GameStateManager.mUserData.mValue.guild_name;
		ResetAura();
	}

	public void SetAura()
	{
		e_Aura.SetActive(true);
	}

	public void ResetAura()
	{
		e_Aura.SetActive(false);
	}

	public void SetMemberNum(int num)
	{
		e_MemberNumText.text = num.ToString();
	}

	/// <summary>
	/// 最終更新（UNIX時間、0 で未更新）
	/// </summary>
	public void SetLastUpateTime(long unixtime)
	{
		if (unixtime <= 0)
		{
			e_LastUpdateText.text = string.Empty;
			return;
		}
		// The value is taken as seconds since the Unix epoch in UTC and shown in device local
		// time. For example, 86400 is 1970/01/02 00:00 UTC before conversion.
		System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(unixtime).ToLocalTime();
		e_LastUpdateText.text = time.ToString("yyyy/MM/dd HH:mm");
	}
}
