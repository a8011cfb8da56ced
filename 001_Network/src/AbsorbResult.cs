/// <summary>
/// Record of a footballer's level and experience before and after absorbing, with presentable and
/// tradable values.
/// </summary>
[JsonSerializable]
public class AbsorbResult {
	public int footballer_id;
	public int before_level;
	public int after_level;
	public int before_experience;
	public int after_experience;
	public int become_presentable;
	public int become_tradable;
	public AbsorbResult() {
	}
}
