namespace A
{
	/// <summary>
	/// Slot type of PitchRegulationChecker.info; no code reads a member of it.
	/// </summary>
	public class q
	{
	}
}
