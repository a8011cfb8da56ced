// manager
public class NickNameDataManager : DataBase.ManagerBase<NickNameDataManager, NickNameData>
{
	/// <summary>
	/// Hands ManagerBase the table name and fixed settings for NickNameData rows.
	/// </summary>
	public NickNameDataManager() : base("nicknames", 1, false, false, true) { }
}
