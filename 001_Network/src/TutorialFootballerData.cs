/*
 * Holds one tutorial footballer's master row (abilities, skills and avatar ids inherited from
 * CommonFootballerData) and turns it into an OwnedFootballerData usable like an owned card.
 * GetOwnedFootballerData first has SetupOwnedFootballerData allocate the owned record with level 1
 * and zeroed counters. It then builds a PcFootballerData from this row's values and avatar, links
 * it as commonData, and fills level and dynamic data from it. GetPersonAvatarInfomation packs the
 * model_* fields back into a PersonAvatarInfomation, so avatar ids set by the constructor carry
 * over into the PC data. The two Total methods sum the field-player and keeper ability groups.
 */
using System;
using System.Runtime.Serialization;

using DataBase;

[Serializable]
public class TutorialFootballerData : CommonFootballerData{
	// メンバ（Reflection使用のため、メンバ名＝FdbMaster上でのカラム名である必要がある）
	public readonly int id;
	

	// newを使わないように封印
	private TutorialFootballerData() {}
	/// <summary>
	/// Every stat and skill id goes to the base constructor; avatar ids are copied into the model_*
	/// fields only when avatar_info is non-null, otherwise those fields keep whatever the base
	/// leaves in them.
	/// </summary>
	public TutorialFootballerData(int rarity_id, Player.category position_id, int nationality_id, string name, string playing_year, int kick_power, int kick_accuracy, int heading, int speed, int toughness, int finish, int assist, int control, int vision, int tackle, int defense, int stamina, int jump, int saving, int positioning, int reaction, int coarching, int skill_id1, int skill_id2, int skill_id3, int setplay_skill_id, PersonAvatarInfomation avatar_info)
		:base(rarity_id, position_id, nationality_id, name, playing_year, kick_power, kick_accuracy, heading, speed, toughness, finish, assist, control, vision, tackle, defense, stamina, jump, saving, positioning, reaction, coarching, skill_id1, skill_id2, skill_id3, setplay_skill_id)
	{
		// 追加情報
		if ( avatar_info != null ) {
			model_skin_no = avatar_info.skin_id;
			model_hair_shape_no = avatar_info.hair_shape_id;
			model_hair_texture_no = avatar_info.hair_texture_id;
			model_hair_color_no = avatar_info.hair_color_id;
			model_face_shape_no = avatar_info.face_shape_id;
			model_texture_whole_face_no = avatar_info.face_all_id;
			model_texture_wrinkle_no = avatar_info.wrinkle_id;
			model_texture_eye_no = avatar_info.eye_id;
			model_texture_eyebrow_no = avatar_info.eyebrow_id;
			model_texture_mouth_no = avatar_info.mouth_id;
			model_texture_beard_no = avatar_info.beard_id;
			model_body_no = avatar_info.body_id;
		}
	}


	/*
	 *  SerializeHelper対応：デシリアライズ用のコンストラクタ
	 */
	protected TutorialFootballerData(SerializationInfo info, StreamingContext context) {
		// Field values come from the serialized data through SerializeHelper instead of the
		// regular constructor, so the avatar copy in the other constructor does not run on this
		// path.
		SerializeHelper.Constructor(this, info, context);
	}

	public OwnedFootballerData GetOwnedFootballerData() {

		// SetupOwnedFootballerData replaces this through ref with a new record, so it is not null
		// by the time the block below runs.
		OwnedFootballerData own_data = null;
		
		// セットアップ（ここではONLINE用のデータを作るわけではないので、部分的に共通です。
		// その場合でも極力、セット関数は共通化して、間違えないように
		SetupOwnedFootballerData(ref own_data);

		// データ生成
		if ( own_data != null ) {

			// PC用のデータを作る
			own_data.pcData = new PcFootballerData(
				rarity_id, position_id, nationality_id, name, playing_year,
				ability_kick_power, ability_kick_accuracy, ability_heading, ability_speed, ability_toughness, ability_finish, ability_assist, ability_control, ability_vision, ability_tackle, ability_deffense, ability_stamina, ability_jump, ability_saving, ability_positioning, ability_reaction, ability_coaching, skill_id1, skill_id2, skill_id3, setplay_skill_id,
				GetPersonAvatarInfomation()	// このタイミングなので、引数で呼び出しますが、基本はClientUIPackajeでも使えるためoverideで実装してます
			);
									
			// 追加のセットアップをしておく
			own_data.pcData.AfterSetup();
			
			
			// CommonDataはPCDataを参照するだけ
			own_data.commonData = own_data.pcData;

				
			// commonDataの取得には、setup後に変更されない予定のメンバ変数のみ使用してください
			if ( own_data.commonData != null ) {
				// ゼロになると警告がでて進まないので、1にしておき、settingで舞台裏でセットする。
				own_data.levelData = FootballerLevelDataManager.Get(own_data.commonData.rarity_id, own_data.level);
				
				// The level cap is looked up by rarity in the level manager's LevelMax table,
				// while levelData just above uses the level of 1 assigned during setup.
				own_data.levelMax = DataBase.ManagerBase<FootballerLevelDataManager, FootballerLevelData>.Instance.LevelMax[ own_data.commonData.rarity_id ];
				
				// DynamicFootballerData
				own_data.dynamicData = new DynamicFootballerData(own_data);
			}
			
		}

		return own_data;
	}
	
		
	// 該当プレイヤーのPersonAvatarInforamation(見た目データ)を返します
	public override PersonAvatarInfomation GetPersonAvatarInfomation() {		
		// body_size reads model_body_size, which the constructor's avatar copy never sets, so it
		// carries whatever value the base class holds.
		return new PersonAvatarInfomation(){
			skin_id = model_skin_no, 
			hair_shape_id = model_hair_shape_no, 
			hair_texture_id = model_hair_texture_no, 
			hair_color_id = model_hair_color_no, 
			face_shape_id = model_face_shape_no, 
			face_all_id = model_texture_whole_face_no, 
			wrinkle_id = model_texture_wrinkle_no, 
			eye_id = model_texture_eye_no, 
			eyebrow_id = model_texture_eyebrow_no,
			mouth_id = model_texture_mouth_no, 
			beard_id = model_texture_beard_no,
			body_id = model_body_no,
			body_size = model_body_size,
		};
	}

	
	
	/// <summary>
	/// Owned-side abilities, counters and flags start at zero and the skills are copied from this
	/// row; the master ability values reach the PC data separately in GetOwnedFootballerData.
	/// </summary>
	private void SetupOwnedFootballerData(ref OwnedFootballerData own_data) {
		own_data = new OwnedFootballerData(id, 0, OwnedFootballerType.Pc, 0);

		own_data.level = 1;
		own_data.experience = 0;
		own_data.level_experience = 0;
		own_data.limit_break = 0;
		
		own_data.ability_bonus_point = 0;
		own_data.ability_finish = 0;
		own_data.ability_heading = 0;
		own_data.ability_control = 0;
		own_data.ability_assist = 0;
		own_data.ability_vision = 0;
		own_data.ability_deffense = 0;
		own_data.ability_tackle = 0;
		own_data.ability_kick_power = 0;
		own_data.ability_kick_accuracy = 0;
		own_data.ability_speed = 0;
		own_data.ability_toughness = 0;
		own_data.ability_stamina = 0;
		
		own_data.ability_saving = 0;
		own_data.ability_jump = 0;
		own_data.ability_positioning = 0;
		own_data.ability_reaction = 0;
		own_data.ability_coaching = 0;

		own_data.other_trade = 0;
		own_data.other_is_cup_helper = 0;
		own_data.other_protect = 0;
		own_data.other_abroad= 0;
		own_data.other_can_present = 0;
		own_data.other_can_trade = 0;
		
		own_data.skill_id1 = this.skill_id1;
		own_data.skill_id2 = this.skill_id2;
		own_data.skill_id3 = this.skill_id3;
		own_data.setplay_skill_id = this.setplay_skill_id;
		own_data.skill_slot_number = 0;
	}
	
	/// <summary>
	/// Adds the twelve field-player abilities; jump, saving, positioning, reaction and coaching are
	/// left out.
	/// </summary>
	public int GetFieldPlayerTotalParam() {
		return 
			ability_assist +
			ability_control +
			ability_deffense +
			ability_finish +
			ability_heading +
			ability_kick_accuracy +
			ability_kick_power +
			ability_speed +
			ability_stamina + 
			ability_tackle +
			ability_toughness +
			ability_vision;
	}
	
	/// <summary>
	/// Adds the six keeper abilities; toughness is the only one counted in both totals.
	/// </summary>
	public int GetGoalKeeperTotalParam() {
		return 
			ability_coaching +
			ability_jump +
			ability_positioning +
			ability_reaction +
			ability_saving +
			ability_toughness;
	}
}
