/*
 * Holds one owned footballer's stored progress (level, experience, abilities, skills and trade or
 * gift flags) as a JSON-serializable record, together with non-serialized data that SetupCommon
 * rebuilds from master-data lookups. The Setup methods may first overwrite level or abilities from
 * a gift box entry, a gacha result or a MaxFootballerData row, and each of them ends by reaching
 * SetupCommon. Any change to level therefore needs a Setup call before the derived fields match
 * it. CreateAvatar reads commonData and dynamicData to build a player avatar, attach a GoalKeeper
 * or FieldPlayer component and copy stats, level and skills into it. Two comparers sort lists by
 * id or by footballer_id, with nulls placed last.
 */
using System.Collections.Generic;
using UnityEngine;

[JsonSerializable]
public class OwnedFootballerData : IDataAfterSetup
{
	/// <summary>
	/// Set by the four-argument constructor; ParamCopyFrom does not copy it, so a copy keeps its
	/// own identity.
	/// </summary>
	public readonly long id;
	[JsonNonSerialized]
	public int user_id;
	/// <summary>
	/// Only Pc and NPC are accepted by SetupCommon; any other value makes it throw.
	/// </summary>
	public readonly OwnedFootballerType footballer_type;
	public readonly int footballer_id;
	/// <summary>
	/// Combined with commonData.rarity_id in SetupCommon to look up levelData, so changing it
	/// without a Setup call leaves levelData describing the old level.
	/// </summary>
	public int level;
	public int level_experience;
	public long experience;
	public int limit_break;
	public int ability_bonus_point;
	public int ability_finish;
	public int ability_heading;
	public int ability_control;
	public int ability_assist;
	public int ability_vision;
	public int ability_deffense;
	public int ability_tackle;
	public int ability_kick_power;
	public int ability_kick_accuracy;
	public int ability_speed;
	public int ability_toughness;
	public int ability_stamina;
	public int ability_saving;
	public int ability_jump;
	public int ability_positioning;
	public int ability_reaction;
	public int ability_coaching;
	public int skill_id1;
	public int skill_id2;
	public int skill_id3;
	public int skill_slot_number;
	public int setplay_skill_id;
	/// <summary>
	/// The other_* fields are ints used as booleans: any nonzero value counts as true in the Is*
	/// methods.
	/// </summary>
	public int other_uniform_number;
	public int other_trade;
	public int other_is_cup_helper;
	public int other_protect;
	public int other_abroad;
	public int other_can_present;
	public int other_can_trade;

	public static readonly int LEVEL_1 = 1;

	/// <summary>
	/// The derived fields below are not serialized; SetupCommon clears them and then fills them
	/// again, and pcData stays null for NPC footballers.
	/// </summary>
	[JsonNonSerialized]
	public PcFootballerData pcData;
	[JsonNonSerialized]
	public CommonFootballerData commonData;
	[JsonNonSerialized]
	public DynamicFootballerData dynamicData;
	[JsonNonSerialized]
	public FootballerLevelData levelData;
	/// <summary>
	/// Stays 0 when the footballer's master row is not found.
	/// </summary>
	[JsonNonSerialized]
	public int levelMax;

	public OwnedFootballerData()
	{
	}

	public OwnedFootballerData(long _id, int _user_id, OwnedFootballerType _type, int _footballer_id)
	{
		id = _id;
		user_id = _user_id;
		footballer_type = _type;
		footballer_id = _footballer_id;
	}

	public void AfterSetup()
	{
		SetupMyTeam();
	}

	/// <summary>
	/// A _level of 0 means keep the current level; for example, SetupMyTeam(5) sets level to 5
	/// before the rebuild, while SetupMyTeam() only rebuilds.
	/// </summary>
	public void SetupMyTeam(int _level = 0)
	{
		if (_level != 0)
		{
			level = _level;
		}
		SetupCommon();
	}

	/// <summary>
	/// Same steps as SetupMyTeam: optional level override, then the derived-data rebuild.
	/// </summary>
	public void SetupOtherTeam(int _level = 0)
	{
		if (_level != 0)
		{
			level = _level;
		}
		SetupCommon();
	}

	/// <summary>
	/// Same steps as SetupMyTeam: optional level override, then the derived-data rebuild.
	/// </summary>
	public void SetupHelper(int _level = 0)
	{
		if (_level != 0)
		{
			level = _level;
		}
		SetupCommon();
	}

	/// <summary>
	/// Copies level and the 17 named abilities, but not ability_bonus_point. A null max skips the
	/// copy and still rebuilds the derived data.
	/// </summary>
	public void SetupMaxFootballer(MaxFootballerData max)
	{
		if (max != null)
		{
			level = max.level;
			ability_finish = max.ability_finish;
			ability_heading = max.ability_heading;
			ability_control = max.ability_control;
			ability_assist = max.ability_assist;
			ability_vision = max.ability_vision;
			ability_deffense = max.ability_deffense;
			ability_tackle = max.ability_tackle;
			ability_kick_power = max.ability_kick_power;
			ability_kick_accuracy = max.ability_kick_accuracy;
			ability_speed = max.ability_speed;
			ability_toughness = max.ability_toughness;
			ability_stamina = max.ability_stamina;
			ability_saving = max.ability_saving;
			ability_jump = max.ability_jump;
			ability_positioning = max.ability_positioning;
			ability_reaction = max.ability_reaction;
			ability_coaching = max.ability_coaching;
		}
		SetupCommon();
	}

	public void SetupUserBox(UserBox user_box)
	{
		// Each table is loaded only if it is empty, and only a table loaded here is reset at the
		// end, so tables that were already loaded stay in memory.
		bool isSetupPresentReasonsDataManager = false;
		if (PresentReasonsDataManager.Count == 0L)
		{
			PresentReasonsDataManager.Instance.Load();
			isSetupPresentReasonsDataManager = true;
		}
		bool isSetupMaxFootballerDataManager = false;
		if (MaxFootballerDataManager.Count == 0L)
		{
			MaxFootballerDataManager.Instance.Load();
			isSetupMaxFootballerDataManager = true;
		}
		if (user_box != null)
		{
			int PC_id = GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue;
			int MAX_id = GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue;
			PresentReasonsData present_reason_data = PresentReasonsDataManager.Get(user_box.present_reason_id);
			// For a PC target, cnt is used as the level, so a cnt of 0 keeps the current level.
			if (user_box.target_type == PC_id)
			{
				SetupMyTeam(user_box.cnt);
			}
			else if (user_box.target_type == MAX_id)
			{
				MaxFootballerData max = MaxFootballerDataManager.Get(user_box.target_value);
				SetupMaxFootballer(max);
			}
			// A sub type of 2 marks the footballer as traded; null or any other value clears the
			// flag.
			if (user_box.target_sub_type != null && user_box.target_sub_type == 2)
			{
				other_trade = 1;
			}
			else
			{
				other_trade = 0;
			}
			// A present reason with can_gift 0 blocks both gifting and trading. Otherwise both
			// flags are set only when pcData exists after the setup above; if it does not, the
			// flags keep their previous values.
			if (present_reason_data != null && present_reason_data.can_gift == 0)
			{
				other_can_present = 0;
				other_can_trade = 0;
			}
			else if (pcData != null)
			{
				other_can_present = 1;
				other_can_trade = 1;
			}
		}
		if (isSetupPresentReasonsDataManager && PresentReasonsDataManager.IsExistInstance)
		{
			PresentReasonsDataManager.Instance.Reset();
		}
		if (isSetupMaxFootballerDataManager && MaxFootballerDataManager.IsExistInstance)
		{
			MaxFootballerDataManager.Instance.Reset();
		}
	}

	/// <summary>
	/// A null result changes nothing. Unlike SetupUserBox, this method does not load
	/// MaxFootballerDataManager itself. my_ticket true clears both the gift and trade flags, and
	/// false sets both.
	/// </summary>
	public void SetupUserGachaResult(GachaResult result, bool my_ticket = false)
	{
		if (result != null)
		{
			if (result.target_type == ScoutScene.TargetTypePcFootballer)
			{
				SetupMyTeam(result.cnt);
			}
			else if (result.target_type == ScoutScene.TargetTypeMaxFootballer)
			{
				MaxFootballerData max = MaxFootballerDataManager.Get(result.target_value);
				if (max != null)
				{
					SetupMaxFootballer(max);
				}
				max = null;
			}
			if (my_ticket)
			{
				other_can_present = 0;
				other_can_trade = 0;
			}
			else
			{
				other_can_present = 1;
				other_can_trade = 1;
			}
		}
	}

	private void SetupCommon()
	{
		// Clearing first keeps stale data from a previous setup from surviving a failed lookup.
		pcData = null;
		commonData = null;
		dynamicData = null;
		levelData = null;
		levelMax = 0;
		if (footballer_type == OwnedFootballerType.Pc)
		{
			pcData = PcFootballerDataManager.Get(footballer_id);
			commonData = pcData;
		}
		else if (footballer_type == OwnedFootballerType.NPC)
		{
			// NPC footballers read the same PC master table but leave pcData null.
			commonData = PcFootballerDataManager.Get(footballer_id);
		}
		else
		{
			throw new System.Exception("OwnedFootballerData#SetupCommon wrong footballer_type=" + footballer_type);
		}
		
		// If no master row is found, levelData and dynamicData stay null and levelMax stays 0, so
		// GetTotal then returns 0.
		if (commonData != null)
		{
			levelData = FootballerLevelDataManager.Get(commonData.rarity_id, level);
			levelMax = FootballerLevelDataManager.Instance.LevelMax[commonData.rarity_id];
			// Built last, after levelData and levelMax are filled.
			dynamicData = new DynamicFootballerData(this);
		}
	}

	public override string ToString()
	{
		return Util.CreateJsonString(this);
	}

	/// <summary>
	/// Copies progress, abilities, skills and flags but not identity, other_is_cup_helper,
	/// other_protect or other_abroad, then rebuilds derived data.
	/// </summary>
	public void ParamCopyFrom(OwnedFootballerData src)
	{
		// A null src changes nothing and triggers no rebuild.
		if (src != null)
		{
			level = src.level;
			experience = src.experience;
			level_experience = src.level_experience;
			limit_break = src.limit_break;
			ability_bonus_point = src.ability_bonus_point;
			ability_finish = src.ability_finish;
			ability_heading = src.ability_heading;
			ability_control = src.ability_control;
			ability_assist = src.ability_assist;
			ability_vision = src.ability_vision;
			ability_deffense = src.ability_deffense;
			ability_tackle = src.ability_tackle;
			ability_kick_power = src.ability_kick_power;
			ability_kick_accuracy = src.ability_kick_accuracy;
			ability_speed = src.ability_speed;
			ability_toughness = src.ability_toughness;
			ability_stamina = src.ability_stamina;
			ability_saving = src.ability_saving;
			ability_jump = src.ability_jump;
			ability_positioning = src.ability_positioning;
			ability_reaction = src.ability_reaction;
			ability_coaching = src.ability_coaching;
			skill_id1 = src.skill_id1;
			skill_id2 = src.skill_id2;
			skill_id3 = src.skill_id3;
			skill_slot_number = src.skill_slot_number;
			setplay_skill_id = src.setplay_skill_id;
			other_uniform_number = src.other_uniform_number;
			other_trade = src.other_trade;
			other_can_present = src.other_can_present;
			other_can_trade = src.other_can_trade;
			// Rebuilds derived data through SetupMyTeam with level 0, so the copied level is kept.
			AfterSetup();
		}
	}

	/// <summary>
	/// Sums the derived stats that match the position: 8 stats for a goalkeeper and 12 for any
	/// other position, with defense, toughness and stamina counted in both. For example, a
	/// goalkeeper with all eight stats at 50 totals 400. Returns 0 until a Setup call has filled
	/// commonData and dynamicData.
	/// </summary>
	public int GetTotal()
	{
		int total = 0;
		if (commonData != null && dynamicData != null)
		{
			if (commonData.position_id == Player.category.GK)
			{
				total = dynamicData.jump +
						dynamicData.saving +
						dynamicData.defense +
						dynamicData.toughness +
						dynamicData.stamina +
						dynamicData.positioning +
						dynamicData.reaction +
						dynamicData.coarching;
			}
			else
			{
				total = dynamicData.kick_power +
						dynamicData.kick_accuracy +
						dynamicData.heading +
						dynamicData.finish +
						dynamicData.assist +
						dynamicData.control +
						dynamicData.defense +
						dynamicData.speed +
						dynamicData.toughness +
						dynamicData.stamina +
						dynamicData.vision +
						dynamicData.tackle;
			}
		}
		return total;
	}

	/// <summary>
	/// Sums the stored values of all 17 abilities plus the unspent bonus points, whatever the
	/// position. It needs no Setup call.
	/// </summary>
	public int GetParamTotal()
	{
		int total = ability_bonus_point + 
					ability_finish + 
					ability_heading + 
					ability_jump + 
					ability_control + 
					ability_assist + 
					ability_vision + 
					ability_deffense + 
					ability_tackle + 
					ability_kick_power + 
					ability_kick_accuracy + 
					ability_speed + 
					ability_toughness + 
					ability_stamina + 
					ability_saving + 
					ability_positioning + 
					ability_reaction + 
					ability_coaching;
		return total;
	}

	public bool IsTrade()
	{
		return other_trade != 0;
	}

	public bool IsRental()
	{
		return other_is_cup_helper != 0;
	}

	public bool IsProtect()
	{
		return other_protect != 0;
	}

	public bool IsAbroad()
	{
		return other_abroad != 0;
	}

	public bool IsCanPresent()
	{
		// Requires both this footballer's own flag and the master row's flag. Because of the
		// short-circuit, pcData is read only when the own flag is nonzero.
		return other_can_present != 0 && pcData.other_can_present != 0;
	}

	public bool IsCanTrade()
	{
		// Requires both this footballer's own flag and the master row's flag. Because of the
		// short-circuit, pcData is read only when the own flag is nonzero.
		return other_can_trade != 0 && pcData.other_can_trade != 0;
	}

	/// <summary>
	/// Uniforms come from the other user's converted data when other_user is given, and from the
	/// current game-state user otherwise. Goalkeepers get the keeper uniform and field players get
	/// the field uniform. A NONE position keeps a default uniform and gets no player component.
	/// With create false, no body textures are built.
	/// </summary>
	public PlayerAvatar.AvatarController CreateAvatar(Transform parent, OtherUser other_user = null, bool create = true, int position_id = 0)
	{
		PlayerAvatar.AvatarController playerController = null;
		Color32[] body_textures = null;
		UserData my_user_data = null;
		if (other_user != null)
		{
			my_user_data = other_user.GetConvertUserData();
		}
		else
		{
			my_user_data = GameStateManager.mUserData.mValue;
		}
		UniformAvatarInfomation uniform_data = new UniformAvatarInfomation();
		if (my_user_data != null)
		{
			if (commonData.position_id == Player.category.GK)
			{
				uniform_data.CopyFrom(my_user_data.keeper_uniform);
				uniform_data.SetItem(my_user_data.keeper_uniform_items);
				if (create)
				{
					body_textures = TeamManager.FastCreateUserUniformTexture(my_user_data.keeper_uniform_items, false);
				}
			}
			else if (commonData.position_id != Player.category.NONE)
			{
				uniform_data.CopyFrom(my_user_data.field_uniform);
				uniform_data.SetItem(my_user_data.field_uniform_items);
				if (create)
				{
					body_textures = TeamManager.FastCreateUserUniformTexture(my_user_data.field_uniform_items, true);
				}
			}
			// Every avatar created here gets shirt number 10.
			int number = 10;
			playerController = createAvatar(number, commonData.GetPersonAvatarInfomation(), uniform_data, body_textures, parent, create);
			playerController.name = commonData.name;
		}
		body_textures = null;
		if (commonData.position_id == Player.category.GK)
		{
			playerController.gameObject.tag = "Goal Keeper";
			GoalKeeper keeper = playerController.gameObject.GetComponent<GoalKeeper>();
			if (keeper == null)
			{
				keeper = playerController.gameObject.AddComponent<GoalKeeper>();
			}
			keeper.mPositionID = position_id;
			setComponentGoalKeeper(ref keeper);
		}
		else if (commonData.position_id != Player.category.NONE)
		{
			playerController.gameObject.tag = "Field Player";
			FieldPlayer scr = playerController.gameObject.GetComponent<FieldPlayer>();
			if (scr == null)
			{
				scr = playerController.gameObject.AddComponent<FieldPlayer>();
			}
			// Formation comes from team 1 and is stored one lower, so a formation_id of 3 becomes
			// 2.
			TeamData team = GameStateManager.GetTeamData(1);
			if (team != null)
			{
				scr.mFormationID = team.formation_id - 1;
			}
			scr.mPositionID = position_id;
			setComponentFieldPlayer(ref scr);
		}
		return playerController;
	}

	/// <summary>
	/// The avatar info is filled only when create is true. Parenting with worldPositionStays false
	/// keeps the controller's local transform, and the parent's Animator is rebound so it picks up
	/// the new child hierarchy.
	/// </summary>
	private PlayerAvatar.AvatarController createAvatar(int number, PersonAvatarInfomation person, UniformAvatarInfomation uData, Color32[] _bodyTextures, Transform parent, bool create = true)
	{
		PlayerAvatarInfomation playerInfo = null;
		playerInfo = new PlayerAvatarInfomation();
		playerInfo.number = number;
		playerInfo.person = person;
		playerInfo.uniform = uData;
		PlayerAvatar.AvatarInfomation info = null;
		info = new PlayerAvatar.AvatarInfomation();
		if (create)
		{
			info.SetInfomation(playerInfo, _bodyTextures);
		}

		PlayerAvatar.AvatarController controller = PlayerAvatar.AvatarController.Create(info, create);

		controller.transform.SetParent(parent, false);

		Animator objAnimator = parent.gameObject.GetComponent<Animator>();
		if (objAnimator != null)
		{
			objAnimator.Rebind();
		}

		return controller;
	}

	/// <summary>
	/// Both wrappers skip a null component and pass the rest on to the copying methods.
	/// </summary>
	private void setComponentGoalKeeper(ref GoalKeeper player)
	{
		if (player != null)
		{
			setGoalKeeper(ref player);
		}
	}

	private void setComponentFieldPlayer(ref FieldPlayer player)
	{
		if (player != null)
		{
			setFieldPlayer(ref player);
		}
	}

	/// <summary>
	/// Requires commonData, dynamicData and levelData to be set, so a Setup call must come first.
	/// </summary>
	private void setFieldPlayer(ref FieldPlayer player)
	{
		if (player != null)
		{
			player.mName = commonData.name;
			player.mPlayingYear = commonData.playing_year;
			player.mNumberInTheClub = id;
			player.mPositionCategory = (int)commonData.position_id;
			player.mFoot = commonData.preferred_foot;
			player.mShotPower = dynamicData.kick_power;
			player.mShotAccuracy = dynamicData.kick_accuracy;
			player.mHeader = dynamicData.heading;
			player.mAgility = dynamicData.finish;
			player.mAssist = dynamicData.assist;
			player.mControl = dynamicData.control;
			player.mDefense = dynamicData.defense;
			player.mSpeed = dynamicData.speed;
			player.mToughness = dynamicData.toughness;
			player.mStamina = dynamicData.stamina;
			player.mVision = dynamicData.vision;
			player.mTackle = dynamicData.tackle;
			player.mMental = commonData.talent_mental_toughness;
			player.mCaptaincy = commonData.talent_captaincy;
			// Fills aptitude slots 0 to 17 from the master row's position bonuses.
			for (int i = 0; i < 18; i++)
			{
				player.mAptitude[i] = commonData.GetPositionBonus(i);
			}
			player.mCurrentLevel = level;
			player.mMaxLevel = levelMax;
			player.mCurrentEXP = level_experience;
			// Needed EXP is the level threshold minus current progress, for example 1000 - 250 =
			// 750. The goalkeeper copy passes the threshold alone.
			player.mNeededEXP = levelData.experience - level_experience;
			player.mAllocatablePt = ability_bonus_point;
			// Skills come from the master row's skill ids, not from this instance's skill_id
			// fields.
			setSkill(player, commonData.skill_id1, commonData.skill_id2, commonData.skill_id3, commonData.setplay_skill_id);
			player.mRarityCount = RarityDataManager.Get(commonData.rarity_id).id;
			player.mRarityType = commonData.other_pc_footballers_specialty_id;
			player.mNationalityID = commonData.nationality_id;
			// Set to Pc whatever footballer_type holds.
			player.mFootballerType = OwnedFootballerType.Pc;
			player.mID = footballer_id;
			player.mCanPresent = other_can_present;
			// Tradability comes from GameCommonManager.IsCanTrade(this) rather than from this
			// class's IsCanTrade.
			bool canTrade = GameCommonManager.IsCanTrade(this);
			player.mCanTrade = canTrade ? 1 : 0;
			// Only field players get this Positioning call; the goalkeeper copy has none, and it
			// also fills no aptitude array.
			player.Positioning(false);
			
		}
	}

	private void setGoalKeeper(ref GoalKeeper player)
	{
		if (player != null)
		{
			player.mName = commonData.name;
			player.mPlayingYear = commonData.playing_year;
			player.mNumberInTheClub = id;
			player.mPositionCategory = (int)commonData.position_id;
			player.mFoot = commonData.preferred_foot;
			player.mJump = dynamicData.jump;
			player.mSaving = dynamicData.saving;
			player.mToughness = dynamicData.toughness;
			player.mPositioning = dynamicData.positioning;
			player.mReaction = dynamicData.reaction;
			player.mCoarching = dynamicData.coarching;
			player.mMental = commonData.talent_mental_toughness;
			player.mCaptaincy = commonData.talent_captaincy;
			player.mCurrentLevel = level;
			player.mMaxLevel = levelMax;
			player.mCurrentEXP = level_experience;
			player.mNeededEXP = levelData.experience;
			player.mAllocatablePt = ability_bonus_point;
			setSkill(player, commonData.skill_id1, commonData.skill_id2, commonData.skill_id3, commonData.setplay_skill_id);
			player.mRarityCount = RarityDataManager.Get(commonData.rarity_id).id;
			player.mRarityType = commonData.other_pc_footballers_specialty_id;
			player.mNationalityID = commonData.nationality_id;
			player.mFootballerType = OwnedFootballerType.Pc;
			player.mID = footballer_id;
			player.mCanPresent = other_can_present;
			bool canTrade = GameCommonManager.IsCanTrade(this);
			player.mCanTrade = canTrade ? 1 : 0;
		}
	}

	/// <summary>
	/// Slots 0 to 2 hold the three skills and slot 3 holds the set-play skill. An id of 0 or below
	/// leaves its slot untouched.
	/// </summary>
	private void setSkill(Player player, int _skill_id1, int _skill_id2, int _skill_id3, int _setplay_skill)
	{
		if (_skill_id1 > 0)
		{
			copySkillData(0, player, _skill_id1);
		}
		if (_skill_id2 > 0)
		{
			copySkillData(1, player, _skill_id2);
		}
		if (_skill_id3 > 0)
		{
			copySkillData(2, player, _skill_id3);
		}
		if (_setplay_skill > 0)
		{
			copySkillData(3, player, _setplay_skill);
		}
	}

	/// <summary>
	/// Writes the skill's id, level and logic id into columns 0, 1 and 2 of the given row. An
	/// unknown skillID leaves the row as it was.
	/// </summary>
	private void copySkillData(int index, Player player, int skillID)
	{
		SkillData data = SkillDataManager.Get(skillID);
		if (data == null)
		{
			return;
		}

		player.mOwnedSkill[index, 0] = data.skill_id;
		player.mOwnedSkill[index, 1] = data.level;
		player.mOwnedSkill[index, 2] = data.skill_logic_id;
	}

	/// <summary>
	/// Replaces each set skill id with the id of the same skill at the correction's level; a result
	/// of 0 clears the slot. Derived data is not rebuilt here.
	/// </summary>
	public void SetNpcSkillLevel(NpcParamCorrection.NpcParamCorrectionData correction)
	{
		if (skill_id1 > 0)
		{
			skill_id1 = getNpcSkillData(skill_id1, correction.Skill1Level);
		}
		if (skill_id2 > 0)
		{
			skill_id2 = getNpcSkillData(skill_id2, correction.Skill2Level);
		}
		if (skill_id3 > 0)
		{
			skill_id3 = getNpcSkillData(skill_id3, correction.Skill3Level);
		}
		if (setplay_skill_id > 0)
		{
			setplay_skill_id = getNpcSkillData(setplay_skill_id, correction.SetplaySkillLevel);
		}
	}

	/// <summary>
	/// Maps a skill row to the row for the same skill_id at skill_level. For example, a row whose
	/// skill_id is S, with skill_level 3, returns GetFromSkillIdAndLevel(S, 3).id. A level of 0 or
	/// a failed lookup returns 0.
	/// </summary>
	private int getNpcSkillData(int skillID, int skill_level)
	{
		if (skill_level == 0)
		{
			return 0;
		}
		SkillData mother = SkillDataManager.Get(skillID);
		if (mother == null)
		{
			return 0;
		}
		SkillData data = SkillDataManager.GetFromSkillIdAndLevel(mother.skill_id, skill_level);
		if (data == null)
		{
			return 0;
		}
		return data.id;
	}
}

/// <summary>
/// Orders by id ascending, places nulls after non-null entries, and returns 0 for two nulls or
/// equal ids.
/// </summary>
public class OwnedFootballerIdSort : IComparer<OwnedFootballerData>
{
	public int Compare(OwnedFootballerData a, OwnedFootballerData b)
	{
		if (a == null && b == null)
		{
			return 0;
		}
		if (a != null && b == null)
		{
			return -1;
		}
		if (a == null && b != null)
		{
			return 1;
		}
		if (a.id < b.id)
		{
			return -1;
		}
		if (a.id > b.id)
		{
			return 1;
		}
		return 0;
	}
}

/// <summary>
/// Orders by footballer_id ascending, places nulls after non-null entries, and returns 0 for two
/// nulls or equal ids.
/// </summary>
public class OwnedFootballerPcFootballerIdSort : IComparer<OwnedFootballerData>
{
	public int Compare(OwnedFootballerData a, OwnedFootballerData b)
	{
		if (a == null && b == null)
		{
			return 0;
		}
		if (a != null && b == null)
		{
			return -1;
		}
		if (a == null && b != null)
		{
			return 1;
		}
		if (a.footballer_id < b.footballer_id)
		{
			return -1;
		}
		if (a.footballer_id > b.footballer_id)
		{
			return 1;
		}
		return 0;
	}
}
