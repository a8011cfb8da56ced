/*
 * Holds one gacha draw's outcome: a result code, the reward type, value and count, and an optional
 * box id. GachaResultRearitySort orders a list of draws for display. Footballer rewards go first,
 * ordered by the master data each one resolves to. Max-footballer entries are first mapped to
 * their base pc footballer and level. Each side is then built into an OwnedFootballerData, and the
 * comparison runs through rarity, specialty, position, level and total in turn.
 */
using System.Collections.Generic;

[JsonSerializable]
public class GachaResult
{
	//0：通常報酬
	//1：ガチャ引けない
	//2：ガチャメソッドへの不正な値
	//3：ガチャに指定されたプレイヤーpricetypeが不正
	//4：ガチャ利用額に指定されたtarget_codeが不正
	//5：ガチャコストが現在の所持数と合わない
	//6：交換ガチャスケジュールのmax_step が引数の step より小さい
	//7：交換ガチャスケジュールのstep が不正
	//8：交換アイテムを所持していない
	//100：その他想定外のエラー
	public int gacha_result;
	public int target_type;
	public int target_value;
	public int cnt;
	public int? user_box_id;
	public GachaResult()
	{

	}
}

/// <summary>
/// IComparer for List.Sort. Null entries go last, and non-footballer rewards compare equal to each
/// other and go after footballer rewards.
/// </summary>
public class GachaResultRearitySort : IComparer<GachaResult>
{
	public GachaResultRearitySort()
	{

	}

	public int Compare(GachaResult a, GachaResult b)
	{
		if (a == null && b == null)
		{
			return 0;
		}
		else if (a != null && b == null)
		{
			return -1;
		}
		else if (a == null && b != null)
		{
			return 1;
		}

		//選手のみピックアップ
		if (a.target_type != ScoutScene.TargetTypePcFootballer && a.target_type != ScoutScene.TargetTypeMaxFootballer
            && b.target_type != ScoutScene.TargetTypePcFootballer && b.target_type != ScoutScene.TargetTypeMaxFootballer)
		{
			return 0;
		}
		else if (a.target_type != ScoutScene.TargetTypePcFootballer && a.target_type != ScoutScene.TargetTypeMaxFootballer)
		{
			if (b.target_type == ScoutScene.TargetTypePcFootballer || b.target_type == ScoutScene.TargetTypeMaxFootballer)
			{
				return 1;
			}
		}
		else if (a.target_type == ScoutScene.TargetTypePcFootballer || a.target_type == ScoutScene.TargetTypeMaxFootballer)
		{
			if (b.target_type != ScoutScene.TargetTypePcFootballer && b.target_type != ScoutScene.TargetTypeMaxFootballer)
			{
				return -1;
			}
		}

		int aTragetValue = a.target_value; 
		int aCount = a.cnt;
		// A max footballer's target_value is a MaxFootballerData id, so it is swapped for that
		// row's pc_footballer_id and level. If the row is missing, the raw value and cnt are used
		// unchanged.
		if (a.target_type == ScoutScene.TargetTypeMaxFootballer) {
			var maxData = MaxFootballerDataManager.Get(a.target_value);
			if (maxData != null) {
				aTragetValue = maxData.pc_footballer_id;
				aCount = maxData.level;
			}
		}
		OwnedFootballerData aData = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, aTragetValue);

		int bTragetValue = b.target_value; 
		int bCount = b.cnt;
		if (b.target_type == ScoutScene.TargetTypeMaxFootballer) {
			var maxData = MaxFootballerDataManager.Get(b.target_value);
			if (maxData != null) {
				bTragetValue = maxData.pc_footballer_id;
				bCount = maxData.level;
			}
		}
		OwnedFootballerData bData = new OwnedFootballerData(0, 0, OwnedFootballerType.Pc, bTragetValue);

		if (aData == null && bData == null)
		{
			return 0;
		}
		else if (aData != null && bData == null)
		{
			return -1;
		}
		else if (aData == null && bData != null)
		{
			return 1;
		}

		// The count, either cnt or the max footballer's level, is passed to SetupMyTeam, and
		// SetupMyTeam must run before commonData, level and GetTotal are read below.
		aData.SetupMyTeam(aCount);
		bData.SetupMyTeam(bCount);

		// Entries whose common master data failed to load sort after those with data.
		if (aData.commonData == null && bData.commonData == null)
		{
			return 0;
		}
		else if (aData.commonData != null && bData.commonData == null)
		{
			return -1;
		}
		else if (aData.commonData == null && bData.commonData != null)
		{
			return 1;
		}

		//レアリティ｜降順
		if (aData.commonData.rarity_id > bData.commonData.rarity_id)
		{
			return -1;
		}
		else if (aData.commonData.rarity_id < bData.commonData.rarity_id)
		{
			return 1;
		}
		//得意練習場｜降順
		if (aData.commonData.other_pc_footballers_specialty_id > bData.commonData.other_pc_footballers_specialty_id)
		{
			return -1;
		}
		else if (aData.commonData.other_pc_footballers_specialty_id < bData.commonData.other_pc_footballers_specialty_id)
		{
			return 1;
		}
		//ポジション｜昇順
		if (aData.commonData.position_id < bData.commonData.position_id)
		{
			return -1;
		}
		else if (aData.commonData.position_id > bData.commonData.position_id)
		{
			return 1;
		}
		//レベル｜降順
		if (aData.level > bData.level)
		{
			return -1;
		}
		else if (aData.level < bData.level)
		{
			return 1;
		}
		//総合力｜降順
		if (aData.GetTotal() > bData.GetTotal())
		{
			return -1;
		}
		else if (aData.GetTotal() < bData.GetTotal())
		{
			return 1;
		}

		return 0;
	}
}
