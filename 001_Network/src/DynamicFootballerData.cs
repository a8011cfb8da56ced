/// <summary>
/// An owned footballer's current abilities: the master's base value (commonData) plus the points
/// the player has put into each ability (OwnedFootballerData.ability_*). Built by SetupCommon
/// once commonData is known; match code may raise a value afterwards for one match.
/// </summary>
public class DynamicFootballerData
{
	public int kick_power;		//キック力
	public int kick_accuracy;	//キック精度
	public int heading;			//ヘディング
	public int speed;			//スピード
	public int toughness;		//タフネス
	public int finish;			//決定力
	public int assist;			//アシスト
	public int control;			//コントロール
	public int vision;			//視野
	public int tackle;			//タックル
	public int defense;			//守備力
	public int stamina;			//スタミナ
	public int jump;			//ジャンプ
	public int saving;			//セービング
	public int positioning;		//ポジショニング
	public int reaction;		//反応
	public int coarching;		//コーチング

	public DynamicFootballerData(OwnedFootballerData data)
	{
		CommonFootballerData common = data.commonData;
		kick_power		= common.ability_kick_power		+ data.ability_kick_power;
		kick_accuracy	= common.ability_kick_accuracy	+ data.ability_kick_accuracy;
		heading			= common.ability_heading		+ data.ability_heading;
		speed			= common.ability_speed			+ data.ability_speed;
		toughness		= common.ability_toughness		+ data.ability_toughness;
		finish			= common.ability_finish			+ data.ability_finish;
		assist			= common.ability_assist			+ data.ability_assist;
		control			= common.ability_control		+ data.ability_control;
		vision			= common.ability_vision			+ data.ability_vision;
		tackle			= common.ability_tackle			+ data.ability_tackle;
		defense			= common.ability_deffense		+ data.ability_deffense;
		stamina			= common.ability_stamina		+ data.ability_stamina;
		jump			= common.ability_jump			+ data.ability_jump;
		saving			= common.ability_saving			+ data.ability_saving;
		positioning		= common.ability_positioning	+ data.ability_positioning;
		reaction		= common.ability_reaction		+ data.ability_reaction;
		coarching		= common.ability_coaching		+ data.ability_coaching;
	}
}
