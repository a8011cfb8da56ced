/*
 * Loads "formations" rows through ManagerBase and adds no lookups of its own.
 */
using DataBase;

public class FormationDataManager : ManagerBase<FormationDataManager, FormationData>
{
	//<API>
	//このインスタンスを生成する
	public FormationDataManager() : base("formations")
	{
	}
}
