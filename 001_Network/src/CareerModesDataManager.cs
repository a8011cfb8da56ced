// manager
public class CareerModesDataManager : DataBase.ManagerBase<CareerModesDataManager, CareerModeData>
{
	/// <summary>
	/// Hands ManagerBase the key "career_modes", with the same flags as the career league table.
	/// </summary>
	public CareerModesDataManager() : base("career_modes", 1, false, false, true) { }
}
