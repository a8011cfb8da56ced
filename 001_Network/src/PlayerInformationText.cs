/*
 * Holds the localized heading text for each StatusLabel in two static tables, a full text and a
 * half-width text, both indexed by the label's int value. SetTextData fills them from
 * TextDataManager keys and must run before any GetText call, since the arrays start with null
 * entries. GetText returns the half-width text when asked and when one exists, and the full text
 * otherwise.
 */
using UnityEngine;

/// <summary>
/// 選手情報に載せるテキストを作るクラス
/// </summary>
public class PlayerInformationText
{
	//選手情報で取るステータスを決める
	public enum StatusLabel
	{
		/// <summary>
		/// INVALID is -1, so FP_KICK_POWER starts at 0 and every label up to SETPLAY_SKILL doubles
		/// as an array index. ALL (25) is the count and sizes the tables. ParameterLabel's row
		/// table and SetSkill's index arithmetic depend on this order.
		/// </summary>
		INVALID = -1,
		FP_KICK_POWER,
		FP_KICK_ACCURACY,
		FP_HEADER,
		FP_SPEED,
		FP_AGILTY,
		FP_ASSIST,
		FP_CONTROL,
		FP_VISION,
		FP_TACKLE,
		GK_JUMP,
		GK_SAVING,
		GK_POSITIONING,
		GK_REACTION,
		GK_COARCHING,
		MENTAL,
		CAPTAINCY,
		TOUGHNESS,
		STAMINA,
		DEFENSE,
		LEVEL,
		EXP,
		SKILL1,
		SKILL2,
		SKILL3,
		SETPLAY_SKILL,
		ALL,
	}

	/// <summary>
	/// One slot per label from 0 to 24; INVALID and ALL have no slot.
	/// </summary>
	private static string[] mTextData = new string[(int)StatusLabel.ALL];
	private static string[] mOneByteTextData = new string[(int)StatusLabel.ALL];

	/// <summary>
	/// idとテキストの種類を用いてテキストを取得する
	/// </summary>
	/// <returns></returns>
	public static string GetText(int id, bool half_width = false)
	{
	    // Lets -1 and 25 through so that the label overload maps them to empty text; anything
	    // outside that range is rejected here before the cast.
	    if (id < (int)StatusLabel.INVALID || id > (int)StatusLabel.ALL)
	    {
	        return string.Empty;
	    }

		return GetText((StatusLabel)id, half_width);
	}

	/// <summary>
	/// ステータスの種類[Label]を用いてテキストを取得する
	/// </summary>
	/// <returns></returns>
	public static string GetText(StatusLabel label, bool half_width = false)
	{
		// These two labels have no slot, so indexing with them would go out of range.
		if (label == StatusLabel.INVALID || label == StatusLabel.ALL)
		{
				return string.Empty;
		}

	    // テキストに対するindex
		int index = (int)label;

		// An empty half-width entry falls back to the full text, so LEVEL and EXP, which get no
		// half-width key, still return the full text. If SetTextData has not run, the entry is
		// null and this Length read throws.
		if (half_width && mOneByteTextData[index].Length != 0)
		{
		    return mOneByteTextData[index];
		}

		return mTextData[index];
	}

	/// <summary>
	/// テキストを割り当てていく処理
	/// </summary>
	public static void SetTextData()
	{
	    // Resets every slot first, so a second call starts clean. Slots that get no key below,
	    // LEVEL and EXP in the half-width table, then read as empty instead of null.
	    for (int i = 0; i < (int)StatusLabel.ALL; ++i)
	    {
	        mTextData[i] = string.Empty;
	        mOneByteTextData[i] = string.Empty;
	    }

		// Assignment order does not matter, because each line indexes by its label; all 25 labels
		// get a full text.
		mTextData[(int)StatusLabel.FP_AGILTY]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_01");
		mTextData[(int)StatusLabel.FP_HEADER]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_02");
		mTextData[(int)StatusLabel.FP_CONTROL]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_03");
		mTextData[(int)StatusLabel.FP_ASSIST]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_04");
		mTextData[(int)StatusLabel.FP_VISION]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_05");
		mTextData[(int)StatusLabel.DEFENSE]				= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_06");
		mTextData[(int)StatusLabel.FP_TACKLE]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_07");
		mTextData[(int)StatusLabel.FP_KICK_POWER]		= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_08");
		mTextData[(int)StatusLabel.FP_KICK_ACCURACY]	= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_09");
		mTextData[(int)StatusLabel.FP_SPEED]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_10");
		mTextData[(int)StatusLabel.TOUGHNESS]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_11");
		mTextData[(int)StatusLabel.STAMINA]				= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_12");
		mTextData[(int)StatusLabel.MENTAL]				= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_20");
		mTextData[(int)StatusLabel.CAPTAINCY]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_21");
		mTextData[(int)StatusLabel.GK_SAVING]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_15");
		mTextData[(int)StatusLabel.GK_JUMP]				= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_16");
		mTextData[(int)StatusLabel.GK_POSITIONING]		= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_17");
		mTextData[(int)StatusLabel.GK_REACTION]			= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_18");
		mTextData[(int)StatusLabel.GK_COARCHING]		= TextDataManager.Change("MSG_COMMON_T_PLAYER_PARAM_19");
		mTextData[(int)StatusLabel.SKILL1]				= TextDataManager.Change("MSG_PLAYERSTATUS_T_SKILL_HEADLINE_01");
		mTextData[(int)StatusLabel.SKILL2]				= TextDataManager.Change("MSG_PLAYERSTATUS_T_SKILL_HEADLINE_02");
		mTextData[(int)StatusLabel.SKILL3]				= TextDataManager.Change("MSG_PLAYERSTATUS_T_SKILL_HEADLINE_03");
		mTextData[(int)StatusLabel.SETPLAY_SKILL]		= TextDataManager.Change("MSG_PLAYERSTATUS_T_SKILL_HEADLINE_04");
		mTextData[(int)StatusLabel.LEVEL]				= TextDataManager.Change("MSG_PLAYERSTATUS_T_LEVEL");
		mTextData[(int)StatusLabel.EXP]					= TextDataManager.Change("MSG_PLAYERSTATUS_T_EXP_TITLE_01");
				
		// Only 23 labels get a half-width text here; LEVEL and EXP keep the empty string set
		// above.
		mOneByteTextData[(int)StatusLabel.FP_AGILTY]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_42");
		mOneByteTextData[(int)StatusLabel.FP_HEADER]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_45");
		mOneByteTextData[(int)StatusLabel.FP_CONTROL]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_48");
		mOneByteTextData[(int)StatusLabel.FP_ASSIST]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_51");
		mOneByteTextData[(int)StatusLabel.FP_VISION]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_54");
		mOneByteTextData[(int)StatusLabel.DEFENSE]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_57");
		mOneByteTextData[(int)StatusLabel.FP_TACKLE]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_60");
		mOneByteTextData[(int)StatusLabel.FP_KICK_POWER]		= TextDataManager.Change("MSG_FORMATION_T_PARAM_63");
		mOneByteTextData[(int)StatusLabel.FP_KICK_ACCURACY]		= TextDataManager.Change("MSG_FORMATION_T_PARAM_66");
		mOneByteTextData[(int)StatusLabel.FP_SPEED]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_69");
		mOneByteTextData[(int)StatusLabel.TOUGHNESS]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_72");
		mOneByteTextData[(int)StatusLabel.STAMINA]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_75");
		mOneByteTextData[(int)StatusLabel.MENTAL]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_78");
		mOneByteTextData[(int)StatusLabel.CAPTAINCY]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_81");
		mOneByteTextData[(int)StatusLabel.GK_SAVING]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_87");
		mOneByteTextData[(int)StatusLabel.GK_JUMP]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_90");
		mOneByteTextData[(int)StatusLabel.GK_POSITIONING]		= TextDataManager.Change("MSG_FORMATION_T_PARAM_93");
		mOneByteTextData[(int)StatusLabel.GK_REACTION]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_96");
		mOneByteTextData[(int)StatusLabel.GK_COARCHING]			= TextDataManager.Change("MSG_FORMATION_T_PARAM_99");
		mOneByteTextData[(int)StatusLabel.SKILL1]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_108");
		mOneByteTextData[(int)StatusLabel.SKILL2]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_111");
		mOneByteTextData[(int)StatusLabel.SKILL3]				= TextDataManager.Change("MSG_FORMATION_T_PARAM_114");
		mOneByteTextData[(int)StatusLabel.SETPLAY_SKILL]		= TextDataManager.Change("MSG_FORMATION_T_PARAM_117");
	}
}
