// manager
public class IndividualTrainingDataManager : DataBase.ManagerBase<IndividualTrainingDataManager, IndividualTrainingData>
{
	/// <summary>
	/// Table individual_trainings; its last flag is false, as for individual_training_games.
	/// </summary>
	public IndividualTrainingDataManager() : base("individual_trainings", 1, false, false, false) { }
}
