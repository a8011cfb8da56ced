/*
 * Shows one player's stat board in a cut scene. Setup stores the side, zeroes the timer, writes
 * the name, and then writes the label and value of each weighted parameter into the next free row.
 * Rows it does not use are then blanked. Update adds frame time to ElapsedTime so the owner can
 * tell how long the board has been up. DestroyAll removes the whole object. GetParameter picks the
 * stat to show from the player's concrete type.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カットシーンの能力値ボード。選手名と、そのステップで使われた能力値の種類と値を表示する。
/// CutScene keeps the boards per side and removes the ones shown long enough at a camera change.
/// </summary>
public class ShowingParameter : MonoBehaviour
{
	public Text ePlayerName;			///< 選手名
	public Text[] eParamType;			///< 能力値の種類
	public Text[] eParamValue;			///< 能力値

	/// <summary>
	/// プレイヤーチームのボードか
	/// </summary>
	public bool IsPlayerTeam { get; private set; }

	/// <summary>
	/// 表示してからの時間
	/// </summary>
	public float ElapsedTime { get; set; }

	/// <summary>
	/// 選手と選出から表示内容を作る。選出で重みのある能力値を順に並べる (空いた欄は空文字)。
	/// </summary>
	public void Setup(Player player, FinishPatternPlayerSelection selection, bool is_player_team, string[] labels)
	{
		IsPlayerTeam = is_player_team;
		// The timer restarts on every Setup, so it counts from the latest setup and not from
		// creation.
		ElapsedTime = 0f;

		if (ePlayerName != null)
		{
			ePlayerName.text = player.mName;
		}

		// slot counts the UI rows, not the parameter types, so skipped types leave no gaps. For
		// example, with non-zero weights only at types 2 and 5, labels[2] fills row 0, labels[5]
		// fills row 1, and the remaining rows are blanked.
		int slot = 0;
		for (int i = 0; i < (int)FinishPatternPlayerSelection.ParameterType.Max; ++i)
		{
			// A null weight array writes nothing here, so every row is blanked below. Once the
			// rows are full, any further weighted types are dropped. labels is indexed by type,
			// not by row.
			if (selection.referenceAbilitys == null || selection.referenceAbilitys[i] == 0f || eParamType == null || slot >= eParamType.Length)
			{
				continue;
			}
			eParamType[slot].text = labels[i];
			// There may be fewer value texts than type texts; then the extra rows get a label but
			// no value.
			if (eParamValue != null && slot < eParamValue.Length)
			{
				eParamValue[slot].text = GetParameter(player, (FinishPatternPlayerSelection.ParameterType)i).ToString();
			}
			++slot;
		}

		// Blanking the rest keeps text from an earlier Setup from staying on unused rows.
		for (; eParamType != null && slot < eParamType.Length; ++slot)
		{
			eParamType[slot].text = string.Empty;
			if (eParamValue != null && slot < eParamValue.Length)
			{
				eParamValue[slot].text = string.Empty;
			}
		}
	}

	void Update()
	{
		// Time.deltaTime is scaled time, so the count stops while the time scale is 0.
		ElapsedTime += Time.deltaTime;
	}

	/// <summary>
	/// ボードを消す
	/// </summary>
	public void DestroyAll()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// 表示する能力値 (フィールドプレイヤーはボーナス込み、キーパーは素の値)
	/// </summary>
	private static int GetParameter(Player player, FinishPatternPlayerSelection.ParameterType type)
	{
		// A field player shows the stat plus its bonus, for example mSpeed 60 and mSpeedBonus 5
		// give 65. A keeper shows the raw stat. A type that fits neither gives 0. Only Toughness
		// and MentalToughness have a value for both.
		FieldPlayer fp = player as FieldPlayer;
		GoalKeeper gk = player as GoalKeeper;
		switch (type)
		{
		case FinishPatternPlayerSelection.ParameterType.Finish:			return fp != null ? fp.mAgility + fp.mAgilityBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Heading:		return fp != null ? fp.mHeader + fp.mHeaderBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Control:		return fp != null ? fp.mControl + fp.mControlBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Assist:			return fp != null ? fp.mAssist + fp.mAssistBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Vision:			return fp != null ? fp.mVision + fp.mVisionBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Defense:		return fp != null ? fp.mDefense + fp.mDefenseBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Tackle:			return fp != null ? fp.mTackle + fp.mTackleBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.KickPower:		return fp != null ? fp.mShotPower + fp.mShotBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.KickAccuracy:	return fp != null ? fp.mShotAccuracy + fp.mShotAccuracyBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Speed:			return fp != null ? fp.mSpeed + fp.mSpeedBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Toughness:		return fp != null ? fp.mToughness + fp.mToughnessBonus : (gk != null ? gk.mToughness : 0);
		case FinishPatternPlayerSelection.ParameterType.Stamina:		return fp != null ? fp.mStamina + fp.mStaminaBonus : 0;
		case FinishPatternPlayerSelection.ParameterType.Saving:			return gk != null ? gk.mSaving : 0;
		case FinishPatternPlayerSelection.ParameterType.Jump:			return gk != null ? gk.mJump : 0;
		case FinishPatternPlayerSelection.ParameterType.Positioning:	return gk != null ? gk.mPositioning : 0;
		case FinishPatternPlayerSelection.ParameterType.Reaction:		return gk != null ? gk.mReaction : 0;
		case FinishPatternPlayerSelection.ParameterType.Coaching:		return gk != null ? gk.mCoarching : 0;
		case FinishPatternPlayerSelection.ParameterType.MentalToughness:	return fp != null ? fp.mMental : (gk != null ? gk.mMental : 0);
		}
		// Any type not listed above, such as Max, shows 0.
		return 0;
	}
}
