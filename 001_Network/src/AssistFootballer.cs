/// <summary>
/// Carries an assisting footballer's id, name and integer time field.
/// </summary>
[JsonSerializable]
public class AssistFootballer {
	public int assist_footballer_id;
	public string assist_footballer_name;
	public int assist_footballer_time;
	public AssistFootballer() {
	}
}
