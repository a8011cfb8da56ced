// manager
public class PcFootballerSpecialtiesDataManager : DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>
{
	public PcFootballerSpecialtiesDataManager() : base("pc_footballer_specialties", 1, false, false, true) { }

	/// <summary>
	/// Compares two specialties by priority for sorting; an unknown specialty counts priority 0.
	/// </summary>
	public static int ComparePriority(int specialty_id_a, int specialty_id_b)
	{
		var a = Get(specialty_id_a);
		var b = Get(specialty_id_b);
		int priority_a = (a != null) ? a.priority : 0;
		int priority_b = (b != null) ? b.priority : 0;
		return priority_a.CompareTo(priority_b);
	}
}
