using System;
using UnityEngine;

/// <summary>
/// Goalkeeper in a match or on the formation screen: the keeper stats next to the common Player
/// state. Unlike a field player a keeper has no position bonus, so his total is simply the sum of
/// his six stats (the same six that TutorialFootballerData.GetGoalKeeperTotalParam adds).
/// </summary>
public class GoalKeeper : Player
{
	public int mToughness;
	public int mSaving;
	public int mJump;
	public int mPositioning;
	public int mReaction;
	public int mCoarching;

	public int mMental;
	public int mCaptaincy;

	/// <summary>
	/// 6つの能力値の合計
	/// </summary>
	public int mTotal
	{
		get { return mToughness + mSaving + mJump + mPositioning + mReaction + mCoarching; }
	}

	public override void ReuseReset()
	{
		base.ReuseReset();

		mToughness = 0;
		mSaving = 0;
		mJump = 0;
		mPositioning = 0;
		mReaction = 0;
		mCoarching = 0;
		mMental = 0;
		mCaptaincy = 0;
	}

	/// <summary>
	/// 選手のパラメータをセットする
	/// </summary>
	public override void SetParameter(OwnedFootballerData data)
	{
		if (data != null)
		{
			base.SetParameter(data);

			mToughness = data.dynamicData.toughness;
			mSaving = data.dynamicData.saving;
			mJump = data.dynamicData.jump;
			mPositioning = data.dynamicData.positioning;
			mReaction = data.dynamicData.reaction;
			mCoarching = data.dynamicData.coarching;

			mMental = data.commonData.talent_mental_toughness;
			mCaptaincy = data.commonData.talent_captaincy;
		}
	}

	/// <summary>
	/// 選手のパラメータをセットする
	/// </summary>
	public override void SetParameter(CommonFootballerData data)
	{
		if (data != null)
		{
			base.SetParameter(data);

			mToughness = data.ability_toughness;
			mSaving = data.ability_saving;
			mJump = data.ability_jump;
			mPositioning = data.ability_positioning;
			mReaction = data.ability_reaction;
			mCoarching = data.ability_coaching;

			mMental = data.talent_mental_toughness;
			mCaptaincy = data.talent_captaincy;
		}
	}

	/// <summary>
	/// NPCのパラメータをセットする。各能力値に NPC 強さ補正のキーパー分 (ParamTypeGK の順) を加える。
	/// </summary>
	public override void SetNPCParameter(PcFootballerData data, NpcParamCorrection.NpcParamCorrectionData correction)
	{
		if (data != null && correction != null)
		{
			base.SetNPCParameter(data, correction);

			int[] param = correction.GoalkeeperParam.Param;
			mToughness = data.ability_toughness + param[(int)NpcParamCorrection.ParamTypeGK.TOUGHNESS];
			mSaving = data.ability_saving + param[(int)NpcParamCorrection.ParamTypeGK.SAVING];
			mJump = data.ability_jump + param[(int)NpcParamCorrection.ParamTypeGK.JUMP];
			mPositioning = data.ability_positioning + param[(int)NpcParamCorrection.ParamTypeGK.POSITIONING];
			mReaction = data.ability_reaction + param[(int)NpcParamCorrection.ParamTypeGK.REACTION];
			mCoarching = data.ability_coaching + param[(int)NpcParamCorrection.ParamTypeGK.COACHING];

			mMental = data.talent_mental_toughness;
			mCaptaincy = data.talent_captaincy;
		}
	}
}
