[System.Serializable]
public class OfficialGameNpcClubId {
	/// <summary>
	/// Public fields without readonly, unlike the master rows, so any holder can change them.
	/// </summary>
	public int npc_club_id;						//日本語名: クラブNPC_id,
	public int required_flag;						//日本語名: 必要フラグ,
	public int club_power;							//日本語名: クラブパワー,
	public int club_level;							//日本語名: クラブレベル,
	public int skill1_level;						//日本語名: スキル1レベル,
	public int skill2_level;						//日本語名: スキル2レベル,
	public int skill3_level;						//日本語名: スキル3レベル,
	public int setplay_skill_level;				//日本語名: セットプレイスキルレベル,
}
