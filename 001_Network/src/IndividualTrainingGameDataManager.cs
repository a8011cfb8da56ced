// manager
public class IndividualTrainingGameDataManager : DataBase.ManagerBase<IndividualTrainingGameDataManager, IndividualTrainingGameData>
{
	/// <summary>
	/// Table individual_training_games, whose rows declare nothing but an id.
	/// </summary>
	public IndividualTrainingGameDataManager() : base("individual_training_games", 1, false, false, false) { }
}
