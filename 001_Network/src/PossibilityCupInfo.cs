using System.Collections.Generic;

/// <summary>
/// 参加できるカップ戦の情報 (MessageGetPossibilityCup の返信)
/// current_cups are the cups the user is entered in; the schedule ids list the cups running now.
/// </summary>
public class PossibilityCupInfo
{
	public List<CurrentCup> current_cups;					//エントリー中のカップ
	public List<int> cup_schedule_ids;						//開催中の通常大会
	public List<int> regulation_cup_schedule_ids;			//開催中の利用権大会
	public int? challenge_cup_schedule_id;					//開催中のチャレンジ杯
	public int? beginner_cup_schedule_id;					//開催中のビギナー杯
	public List<FinishedCupResult> finished_cup_result;		//終了したカップ
	public List<GetCampaignItem> campaign_item;				//キャンペーンで配布されたアイテム

	public PossibilityCupInfo()
	{

	}

	/// <summary>
	/// カップ開催可否APIの結果を設定する
	/// </summary>
	public void Set(Network.MessageGetPossibilityCup msg)
	{
		current_cups = msg.mCurrentCups;
		cup_schedule_ids = msg.mCupScheduleIds;
		regulation_cup_schedule_ids = msg.mRegulationCupScheduleIds;
		challenge_cup_schedule_id = msg.mChallengeCupScheduleId;
		beginner_cup_schedule_id = msg.mBeginnerCupScheduleId;
		finished_cup_result = msg.mFinishedCupResult;
		campaign_item = msg.mGetCampaignItems;
	}

	/// <summary>
	/// エントリーしたカップを登録する (登録済みなら何もしない)
	/// </summary>
	public void RegistCurrentCups(int cup_type, int schedule_id)
	{
		if (GetEntryCup(cup_type, schedule_id) != null)
		{
			return;
		}
		if (current_cups == null)
		{
			current_cups = new List<CurrentCup>();
		}
		CurrentCup cup = new CurrentCup();
		cup.cup_type = cup_type;
		cup.target_schedule_value = schedule_id;
		current_cups.Add(cup);
	}

	/// <summary>
	/// エントリーを取り消したカップを外す
	/// </summary>
	public void CancelCurrentCups(int cup_type, int? schedule_id)
	{
		if (current_cups != null)
		{
			current_cups.RemoveAll(cup => cup != null && cup.cup_type == cup_type && cup.target_schedule_value == schedule_id);
		}
	}

	/// <summary>
	/// どこかのカップにエントリーしているか
	/// </summary>
	public bool IsEntry()
	{
		return current_cups != null && current_cups.Count > 0;
	}

	/// <summary>
	/// 指定した種類のカップのエントリー情報 (なければ null)
	/// </summary>
	public CurrentCup GetEntryCup(int cup_type)
	{
		if (current_cups != null)
		{
			foreach (CurrentCup cup in current_cups)
			{
				if (cup != null && cup.cup_type == cup_type)
				{
					return cup;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 指定した種類とスケジュールのカップのエントリー情報 (なければ null)
	/// </summary>
	public CurrentCup GetEntryCup(int cup_type, int schedule_id)
	{
		if (current_cups != null)
		{
			foreach (CurrentCup cup in current_cups)
			{
				if (cup != null && cup.cup_type == cup_type && cup.target_schedule_value == schedule_id)
				{
					return cup;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 負けてエントリーできなくなったカップか
	/// True when the cup's schedule is still running (a normal or regulation cup listed as open)
	/// while the user no longer has an entry for it.
	/// </summary>
	public bool IsLoseCup(int cup_type, int? schedule_id)
	{
		if (schedule_id == null)
		{
			return false;
		}
		bool running = false;
		if (cup_type == (int)CupType.CUP && cup_schedule_ids != null)
		{
			running = cup_schedule_ids.Contains(schedule_id.Value);
		}
		else if (cup_type == (int)CupType.REGULATION && regulation_cup_schedule_ids != null)
		{
			running = regulation_cup_schedule_ids.Contains(schedule_id.Value);
		}
		return running && GetEntryCup(cup_type, schedule_id.Value) == null;
	}
}
