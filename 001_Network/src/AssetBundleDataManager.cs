// manager
public class AssetBundleDataManager : DataBase.ManagerBase<AssetBundleDataManager, AssetBundleData>
{
	public AssetBundleDataManager() : base("assetbundles", 1, false, false, false) { }

	/// <summary>
	/// File name of the bundle that holds a model of this type and id; null when none does.
	/// </summary>
	public static string GetAssetModelName(AssetBundleData.MODEL_TYPE type, int id)
	{
		foreach (var data in AllData)
		{
			if (data.model_type == (int)type && data.model_id_min <= id && id <= data.model_id_max)
			{
				return data.file_name;
			}
		}
		return null;
	}
}
