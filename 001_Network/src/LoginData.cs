/// <summary>
/// Carries the session id as a readonly string field for serialization.
/// </summary>
[JsonSerializable]
public class LoginData {
	public readonly string session_id;
	public LoginData() {
	}
}
