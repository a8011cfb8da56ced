/*
 * Holds one footballer's data and scene behaviour: identity, level and EXP, rarity, position,
 * energy, and four skill slots. mOwnedSkill stores rows 0 to 2 for the normal skills and row 3 for
 * the set-play skill; its columns are skill id, level and logic id, in OwnedSkillType order.
 * Values come from the SetParameter overloads or SetNPCParameter. The skill getters search those
 * rows and look up details through SkillDataManager. SetBackUp and RestoreBackUp save and restore
 * in-match EXP and rating, and the Ready and ShowOrHide methods prepare the object's transform,
 * physics and visibility for a scene.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour
{
	public PlayerAvatar.AvatarController AvatarCtrl
	{
		get
		{
			// Fetches the AvatarController from this GameObject on first use and caches it. The
			// setter replaces the cached value directly.
			if (this.m_avatarCtrl == null)
			{
				this.m_avatarCtrl = base.GetComponent<PlayerAvatar.AvatarController>();
			}
			return this.m_avatarCtrl;
		}
		set
		{
			this.m_avatarCtrl = value;
		}
	}

	/// <summary>
	/// Saves in-match EXP and rating, plus any PlayerEvaluationLog state, for a later
	/// RestoreBackUp.
	/// </summary>
	public void SetBackUp()
	{
		this.m_backupEXPinTheGame = this.mEXPinTheGame;
		this.m_backupRatingOnThePlay = this.mRatingOnThePlay;
		PlayerEvaluationLog component = base.GetComponent<PlayerEvaluationLog>();
		if (component != null)
		{
			component.SetBackUp();
		}
	}

	public void RestoreBackUp()
	{
		this.mEXPinTheGame = this.m_backupEXPinTheGame;
		this.mRatingOnThePlay = this.m_backupRatingOnThePlay;
		PlayerEvaluationLog component = base.GetComponent<PlayerEvaluationLog>();
		if (component != null)
		{
			// A log that holds no backup is destroyed rather than kept, so only logs that saved a
			// snapshot survive a restore.
			if (component.mHasBackUp)
			{
				component.RestoreBackUp();
			}
			else
			{
				UnityEngine.Object.Destroy(component);
			}
		}
	}

	/// <summary>
	/// Indexed by position id, and index 0 is empty. Indexes 1 to 4 follow the category order FW,
	/// MF, DF, GK, and mPositionColor uses the same indexing.
	/// </summary>
	private static string[] m_PositionName = new string[]
	{
		string.Empty,
		"MSG_COMMON_T_POSITION1",
		"MSG_COMMON_T_POSITION2",
		"MSG_COMMON_T_POSITION3",
		"MSG_COMMON_T_POSITION4"
	};

	public static readonly Color[] mPositionColor = new Color[]
	{
		new Color(1f, 1f, 1f, 1f),
		new Color(1f, 0.2f, 0f, 1f),
		new Color(1f, 1f, 0f, 1f),
		new Color(0f, 0.6f, 1f, 1f),
		new Color(0f, 0.8f, 0f, 1f)
	};

	public static string GetPositionName(int type)
	{
		string result = string.Empty;
		// Any type outside 1..4, including 0, gives an empty string. For example, type 3
		// translates "MSG_COMMON_T_POSITION3".
		if (type >= 1 && type <= 4)
		{
			result = TextDataManager.Change(Player.m_PositionName[type]);
		}
		return result;
	}

	public long mNumberInTheClub;

	public int mNpcID;

	public int mPositionID;

	public int mMaxLevel;

	public int mCurrentLevel;

	public int mCurrentEXP;

	public int mNeededEXP;

	public int mAllocatablePt;

	public int mID;

	public string mName;

	public string mPlayingYear;

	public int mFoot;

	public int mStartingListIndex;

	public Team mHisTeam;

	public int mEXPinTheGame;

	public float mRatingOnThePlay;

	public int m_backupEXPinTheGame;

	public float m_backupRatingOnThePlay;

	public int mPositionCategory;

	private PlayerAvatar.AvatarController m_avatarCtrl;

	public int mRarityCount;

	public int mRarityType;

	public int mNationalityID;

	public int mScore;

	public int mCanPresent;

	public int mCanTrade;

	public static int MAX_PARAM;

	public static int FOOT_NUM;

	public static int SKILL_NUM;

	public static int NORMAL_SKILL;

	public float mMaxEnergy = 100f;

	public float mEnergy = 100f;

	public OwnedFootballerType mFootballerType = OwnedFootballerType.Pc;

	public int[] mSkillIdByName = new int[4];

	public int[,] mOwnedSkill = new int[4, 3];

	public CupHelper mHelperData;

	public static int CategoryAll;

	public enum category
	{
		NONE = 0,
		FW = 1,
		MF,
		DF,
		GK
	}

	public enum OwnedSkillType
	{
		SKILL_ID,
		LEVEL,
		SKILL_LOGIC_ID,
		/// <summary>
		/// NUM is 3, which is the column count of mOwnedSkill.
		/// </summary>
		NUM
	}

	public bool IsHelper
	{
		get
		{
			return this.mHelperData != null;
		}
	}

	/// <summary>
	/// Clears match, identity and owned-skill state so a pooled instance can be reused; name and
	/// rarity are not cleared here and are overwritten by the next SetParameter.
	/// </summary>
	public virtual void ReuseReset()
	{
		this.mNumberInTheClub = 0L;
		this.mNpcID = 0;
		this.mFoot = 0;
		this.mCurrentLevel = 0;
		this.mMaxLevel = 0;
		this.mCurrentEXP = 0;
		this.mNeededEXP = 0;
		this.mAllocatablePt = 0;
		this.mCanPresent = 0;
		this.mCanTrade = 0;
		this.mPositionID = 0;
		this.mEnergy = 100f;
		this.mMaxEnergy = 100f;
		this.mStartingListIndex = 0;
		this.mHisTeam = null;
		this.mScore = 0;
		this.mHelperData = null;
		Array.Clear(this.mSkillIdByName, 0, this.mSkillIdByName.Length);
		// Allocates a new array instead of clearing the old one. Any other reference to the
		// previous array, such as one shared by Clone, keeps its values.
		this.mOwnedSkill = new int[4, 3];
		this.mEXPinTheGame = 0;
		this.mRatingOnThePlay = 0f;
		this.m_backupEXPinTheGame = 0;
		this.m_backupRatingOnThePlay = 0f;
	}

	public virtual void SetParameter(OwnedFootballerData data)
	{
		// A null argument leaves every field unchanged.
		if (data == null)
		{
			return;
		}
		this.mName = data.commonData.name;
		this.mPlayingYear = data.commonData.playing_year;
		this.mNumberInTheClub = data.id;
		this.mPositionCategory = (int)data.commonData.position_id;
		this.mFoot = data.commonData.preferred_foot;
		this.mCurrentLevel = data.level;
		this.mMaxLevel = data.levelMax;
		this.mCurrentEXP = data.level_experience;
		this.mNeededEXP = data.levelData.experience;
		this.mAllocatablePt = data.ability_bonus_point;
		this.mCanPresent = data.other_can_present;
		this.mCanTrade = ((!GameCommonManager.IsCanTrade(data)) ? 0 : 1);
		// Skill slots are written only for ids above 0, so a slot passed 0 keeps its previous
		// contents. On a reused object, call ReuseReset first.
		this.SetSkill(data.skill_id1, data.skill_id2, data.skill_id3, data.setplay_skill_id);
		this.SetRarity(data.commonData.rarity_id, data.commonData.other_pc_footballers_specialty_id);
		this.mNationalityID = data.commonData.nationality_id;
		this.mFootballerType = data.footballer_type;
		// mNpcID is set only for NPC footballers, while mID always takes footballer_id.
		if (data.footballer_type == OwnedFootballerType.NPC)
		{
			this.mNpcID = data.footballer_id;
		}
		this.mID = data.footballer_id;
	}

	public virtual void SetParameter(CommonFootballerData data)
	{
		if (data == null)
		{
			return;
		}
		this.mName = data.name;
		this.mPlayingYear = data.playing_year;
		this.mPositionCategory = (int)data.position_id;
		this.mFoot = data.preferred_foot;
		// Master data has no instance id, level or EXP, so only the level cap is set here, looked
		// up by rarity.
		this.mMaxLevel = FootballerLevelDataManager.Instance.LevelMax[data.rarity_id];
		this.SetSkill(data.skill_id1, data.skill_id2, data.skill_id3, data.setplay_skill_id);
		this.SetRarity(data.rarity_id, data.other_pc_footballers_specialty_id);
		PcFootballerData pcFootballerData = data as PcFootballerData;
		// Only a PcFootballerData carries a trade flag. Any other common data is marked as not
		// tradable.
		if (pcFootballerData != null)
		{
			bool flag = GameCommonManager.IsCanTrade(pcFootballerData.other_can_trade, data.rarity_id, data.other_pc_footballers_specialty_id);
			this.mCanTrade = ((!flag) ? 0 : 1);
		}
		else
		{
			this.mCanTrade = 0;
		}
		this.mNationalityID = data.nationality_id;
	}

	public virtual void SetNPCParameter(PcFootballerData data, NpcParamCorrection.NpcParamCorrectionData correction)
	{
		this.mName = data.name;
		this.mPlayingYear = data.playing_year;
		this.mNpcID = data.id;
		this.mPositionCategory = (int)data.position_id;
		this.mFoot = data.preferred_foot;
		// An NPC starts at level 1 with 0 EXP and a needed EXP of 1. Its rarity type is forced to
		// 0 further down.
		this.mCurrentLevel = 1;
		this.mMaxLevel = FootballerLevelDataManager.Instance.LevelMax[data.rarity_id];
		this.mCurrentEXP = 0;
		this.mNeededEXP = 1;
		this.SetNpcSkill(data.skill_id1, data.skill_id2, data.skill_id3, data.setplay_skill_id, correction);
		this.SetRarity(data.rarity_id, 0);
		bool flag = GameCommonManager.IsCanTrade(data.other_can_trade, data.rarity_id, data.other_pc_footballers_specialty_id);
		this.mCanTrade = ((!flag) ? 0 : 1);
		this.mNationalityID = data.nationality_id;
	}

	private void SetRarity(int rarityId, int rarityType)
	{
		// If the rarity lookup fails, mRarityCount keeps its old value, but mRarityType is always
		// overwritten.
		RarityData rarityData = RarityDataManager.Get(rarityId);
		if (rarityData != null)
		{
			this.mRarityCount = rarityData.id;
		}
		this.mRarityType = rarityType;
	}

	private void SetSkill(int skill_id1, int skill_id2, int skill_id3, int setplay_skill)
	{
		if (skill_id1 > 0)
		{
			this.copySkillData(0, skill_id1);
		}
		if (skill_id2 > 0)
		{
			this.copySkillData(1, skill_id2);
		}
		if (skill_id3 > 0)
		{
			this.copySkillData(2, skill_id3);
		}
		if (setplay_skill > 0)
		{
			this.copySkillData(3, setplay_skill);
		}
	}

	private void copySkillData(int index, int skillID)
	{
		SkillData skillData = SkillDataManager.Get(skillID);
		// If the skill is unknown, the slot keeps whatever it held before.
		if (skillData == null)
		{
			return;
		}
		this.mOwnedSkill[index, 0] = skillData.skill_id;
		this.mOwnedSkill[index, 1] = skillData.level;
		this.mOwnedSkill[index, 2] = skillData.skill_logic_id;
	}

	private void SetNpcSkill(int skill_id1, int skill_id2, int skill_id3, int setplay_skill_id, NpcParamCorrection.NpcParamCorrectionData correction)
	{
		if (skill_id1 > 0)
		{
			this.copyNpcSkillData(0, skill_id1, correction.Skill1Level);
		}
		if (skill_id2 > 0)
		{
			this.copyNpcSkillData(1, skill_id2, correction.Skill2Level);
		}
		if (skill_id3 > 0)
		{
			this.copyNpcSkillData(2, skill_id3, correction.Skill3Level);
		}
		if (setplay_skill_id > 0)
		{
			this.copyNpcSkillData(3, setplay_skill_id, correction.SetplaySkillLevel);
		}
	}

	private void copyNpcSkillData(int index, int skillID, int skill_level)
	{
		// A correction level of 0 means the skill's own level from the master data is used.
		// Otherwise the id and logic id come from the master data and the level comes from the
		// correction. For example, Skill2Level 3 gives row 1 the values {skill_id, 3,
		// skill_logic_id}.
		if (skill_level == 0)
		{
			this.copySkillData(index, skillID);
			return;
		}
		SkillData skillData = SkillDataManager.Get(skillID);
		if (skillData == null)
		{
			return;
		}
		this.mOwnedSkill[index, 0] = skillData.skill_id;
		this.mOwnedSkill[index, 1] = skill_level;
		this.mOwnedSkill[index, 2] = skillData.skill_logic_id;
	}

	public int GetSkillUseRatio(int id)
	{
		// Uses the first row whose id matches and reads that row's level to get the possibility.
		// It returns 0 when no row matches.
		for (int i = 0; i < 4; i++)
		{
			if (this.mOwnedSkill[i, 0] == id)
			{
				SkillData fromSkillIdAndLevel = SkillDataManager.GetFromSkillIdAndLevel(id, this.mOwnedSkill[i, 1]);
				return fromSkillIdAndLevel.possibility;
			}
		}
		return 0;
	}

	public int GetSkillUseRatioByLogicID(int logic_id)
	{
		return Player.GetSkillUseRatioByLogicID(logic_id, this.mOwnedSkill);
	}

	/// <summary>
	/// A static version that works on any array laid out like mOwnedSkill, not just this player's.
	/// </summary>
	public static int GetSkillUseRatioByLogicID(int logic_id, int[,] _skillarray)
	{
		for (int i = 0; i < 4; i++)
		{
			if (_skillarray[i, 2] == logic_id)
			{
				SkillData fromSkillIdAndLevel = SkillDataManager.GetFromSkillIdAndLevel(_skillarray[i, 0], _skillarray[i, 1]);
				return fromSkillIdAndLevel.possibility;
			}
		}
		return 0;
	}

	public int GetSkillLevel(int id)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.mOwnedSkill[i, 0] == id)
			{
				return this.mOwnedSkill[i, 1];
			}
		}
		return 0;
	}

	public int GetSkillLevelByLogicID(int logic_id)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.mOwnedSkill[i, 2] == logic_id)
			{
				return this.mOwnedSkill[i, 1];
			}
		}
		return 0;
	}

	public string GetSkillNameByIndex(int index)
	{
		// The index selects row 0 to 3. An empty slot, with skill id 0, returns an empty string
		// without a lookup.
		if (this.mOwnedSkill[index, 0] != 0)
		{
			SkillData fromSkillIdAndLevel = SkillDataManager.GetFromSkillIdAndLevel(this.mOwnedSkill[index, 0], this.mOwnedSkill[index, 1]);
			return fromSkillIdAndLevel.name;
		}
		return string.Empty;
	}

	public string GetSkillShortNameByIndex(int index)
	{
		if (this.mOwnedSkill[index, 0] != 0)
		{
			SkillData fromSkillIdAndLevel = SkillDataManager.GetFromSkillIdAndLevel(this.mOwnedSkill[index, 0], this.mOwnedSkill[index, 1]);
			return fromSkillIdAndLevel.short_name;
		}
		return string.Empty;
	}

	public string GetSkillNameByID(int id)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.mOwnedSkill[i, 0] == id)
			{
				SkillData fromSkillIdAndLevel = SkillDataManager.GetFromSkillIdAndLevel(id, this.mOwnedSkill[i, 1]);
				return fromSkillIdAndLevel.name;
			}
		}
		return string.Empty;
	}

	public string GetSkillNameByLogicID(int logic_id)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.mOwnedSkill[i, 2] == logic_id)
			{
				SkillData fromSkillIdAndLevel = SkillDataManager.GetFromSkillIdAndLevel(this.mOwnedSkill[i, 0], this.mOwnedSkill[i, 1]);
				return fromSkillIdAndLevel.name;
			}
		}
		return string.Empty;
	}

	public int GetLogicalID(int id)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.mOwnedSkill[i, 0] == id)
			{
				SkillData fromSkillIdAndLevel = SkillDataManager.GetFromSkillIdAndLevel(id, this.mOwnedSkill[i, 1]);
				return fromSkillIdAndLevel.skill_logic_id;
			}
		}
		// Returns -1 when no row matches, unlike the level and ratio getters, which return 0.
		return -1;
	}

	public void ResetAnimationState()
	{
		UnityEngine.Animation componentInChildren = base.gameObject.GetComponentInChildren<UnityEngine.Animation>();
		if (componentInChildren != null)
		{
			// Resets the playback speed of these four named states on the first Animation found in
			// the children.
			componentInChildren["FullSpeed"].speed = 1f;
			componentInChildren["HalfSpeed"].speed = 1f;
			componentInChildren["Walk"].speed = 1f;
			componentInChildren["Decline"].speed = 1f;
		}
	}

	public UnityEngine.Animation GetAnimation()
	{
		UnityEngine.Animation componentInChildren = base.gameObject.GetComponentInChildren<UnityEngine.Animation>();
		return componentInChildren;
	}

	public void ReadyForCutScene()
	{
		// Resets the scale, moves the object to (0, 180, 0) and makes the box collider a unit cube
		// centred on the object.
		base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		base.gameObject.transform.position = new Vector3(0f, 180f, 0f);
		BoxCollider component = base.gameObject.GetComponent<BoxCollider>();
		if (component != null)
		{
			component.size = new Vector3(1f, 1f, 1f);
			component.center = Vector3.zero;
		}
		// Adds a Rigidbody with no gravity, kinematic and interpolated. With animatePhysics set
		// below, the animation is stepped with physics, and RemoveRigidBody takes the Rigidbody
		// off again.
		Rigidbody rigidbody = base.gameObject.AddComponent<Rigidbody>();
		if (rigidbody != null)
		{
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		}
		UnityEngine.Animation componentInChildren = base.gameObject.GetComponentInChildren<UnityEngine.Animation>();
		if (componentInChildren != null)
		{
			componentInChildren.animatePhysics = true;
		}
		this.ShowOrHide(false);
	}

	public void ReadyForNormalScene()
	{
		base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		base.gameObject.transform.position = new Vector3(0f, 180f, 0f);
		this.ShowOrHide(false);
	}

	public void RemoveRigidBody()
	{
		Rigidbody component = base.gameObject.GetComponent<Rigidbody>();
		if (component)
		{
			UnityEngine.Object.Destroy(component);
		}
	}

	public void ChangeLayerTo(Transform target, string layerName)
	{
		target.gameObject.layer = LayerMask.NameToLayer(layerName);
		// Recurses through the whole hierarchy, so every descendant gets the same layer.
		foreach (Transform transform in target)
		{
			transform.gameObject.layer = LayerMask.NameToLayer(layerName);
			this.ChangeLayerTo(transform, layerName);
		}
	}

	public void ShowOrHide(bool showOrHide)
	{
		PlayerAvatar.AvatarController componentInChildren = base.gameObject.GetComponentInChildren<PlayerAvatar.AvatarController>();
		// An AvatarController handles visibility when present. Otherwise only the first
		// SkinnedMeshRenderer found is toggled, and the collider always follows the same flag.
		if (componentInChildren)
		{
			componentInChildren.SetVisible(showOrHide);
		}
		else
		{
			SkinnedMeshRenderer componentInChildren2 = base.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			if (componentInChildren2 != null)
			{
				componentInChildren2.enabled = showOrHide;
			}
		}
		this.ColliderOnOff(showOrHide);
	}

	public void ColliderOnOff(bool onOff)
	{
		BoxCollider component = base.gameObject.GetComponent<BoxCollider>();
		if (component != null)
		{
			component.enabled = onOff;
		}
	}

	public void ResetEnergy()
	{
		this.mEnergy = this.mMaxEnergy;
	}

	public Player Clone()
	{
		// MemberwiseClone makes a shallow copy, so the clone shares mOwnedSkill, mSkillIdByName,
		// mHisTeam and mHelperData with the original.
		return (Player)base.MemberwiseClone();
	}
}
