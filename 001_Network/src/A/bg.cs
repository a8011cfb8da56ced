namespace A
{
	/// <summary>
	/// Slot type of bj.bta; no code reads a member of it.
	/// </summary>
	public class bg
	{
	}
}
