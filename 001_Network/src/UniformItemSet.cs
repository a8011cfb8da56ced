using System;

/// <summary>
/// 着用中のウェアのアイテムID (UserData の field_uniform_items / keeper_uniform_items)
/// </summary>
[JsonSerializable]
public class UniformItemSet : ICloneable
{
	public int shirt_item_id;		//シャツのアイテムID
	public int pants_item_id;		//パンツのアイテムID
	public int socks_item_id;		//ソックスのアイテムID
	public int shoes_item_id;		//シューズのアイテムID
	public int gloves_item_id;		//グローブのアイテムID

	public UniformItemSet()
	{

	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Sets each worn part on the avatar uniform through the item table (ItemData.SetupUniform),
	/// which also takes the part's colour and the shirt's number. A part that is unknown in the
	/// item table is skipped. The uniform is created when it is null.
	/// </summary>
	public void SetupUniform(ref UniformAvatarInfomation uniform)
	{
		if (uniform == null)
		{
			uniform = new UniformAvatarInfomation();
		}
		int[] ids = { shirt_item_id, pants_item_id, socks_item_id, shoes_item_id, gloves_item_id };
		foreach (int id in ids)
		{
			ItemData data = ItemDataManager.Get(id);
			if (data != null)
			{
				data.SetupUniform(ref uniform);
			}
		}
	}
}
