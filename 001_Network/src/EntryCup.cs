/// <summary>
/// Carries the cup a player asks to enter. ConvertCurrentCup turns it into a CurrentCup before any
/// server state exists.
/// </summary>
[JsonSerializable]
public class EntryCup
{
	public int cup_type;
	public int? target_schedule_value;
	public int? target_phase_id;

	public EntryCup()
	{
		cup_type = 0;
		target_schedule_value = null;
		target_phase_id = null;
	}

	/// <summary>
	/// Copies the three identifying fields across and forces the response-only fields to their
	/// unset values: is_halfway null, status INVALID, not a login API.
	/// </summary>
	public CurrentCup ConvertCurrentCup()
	{
		CurrentCup newCurrentCup = new CurrentCup();
		newCurrentCup.cup_type = this.cup_type;
		newCurrentCup.target_schedule_value = this.target_schedule_value;
		newCurrentCup.target_phase_id = this.target_phase_id;
		//以下はEntry時点ではnullにしておく
		newCurrentCup.is_halfway = null;
		newCurrentCup.status = (int)CurrentCup.STATUS.INVALID;
		newCurrentCup.is_login_api = false;

		return newCurrentCup;
	}
}
