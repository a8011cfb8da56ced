using UnityEngine;

// manager
public class AssistantDataManager : DataBase.ManagerBase<AssistantDataManager, AssistantData>
{
	public AssistantDataManager() : base("assistants", 1, false, false, true) { }

	// アシスタントアイテムのデータ（なければnull）
	public static AssistantData GetFromItemId(int item_id)
	{
		foreach (var data in AllData)
		{
			if (data.item_id == item_id)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// The assistant's image from its asset bundle; null when the assistant or the bundle is missing.
	/// </summary>
	public static Texture GetTextureFromItemId(int item_id)
	{
		AssistantData data = GetFromItemId(item_id);
		if (data == null || AssetBundleLoader.mInstance == null)
		{
			return null;
		}
		AssetBundle bundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal(string.Format(AssistantData.ASSISTANT_BUNDLE_NAME, data.assetbundle_no));
		if (bundle == null)
		{
			return null;
		}
		return bundle.LoadAsset(data.image, typeof(Texture)) as Texture;
	}
}
