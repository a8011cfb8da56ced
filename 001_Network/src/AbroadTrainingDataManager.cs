// manager
public class AbroadTrainingDataManager : DataBase.ManagerBase<AbroadTrainingDataManager, AbroadTrainingData>
{
	/// <summary>
	/// Serves the abroad_trainings master data; unlike achievements, all three base flags are
	/// false.
	/// </summary>
	public AbroadTrainingDataManager() : base("abroad_trainings", 1, false, false, false) { }
}
