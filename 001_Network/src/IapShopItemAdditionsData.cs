using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

// data
[Serializable]
public class IapShopItemAdditionsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	iap_shop_item_id = 0;		//iap_shop_item_id
	public readonly string	shop_addition_items = default(string);		//shop_addition_items: json list of award items
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private IapShopItemAdditionsData() { }

	protected IapShopItemAdditionsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// shop_addition_items parsed into AwardItem entries (AfterSetup); entries that do not convert are skipped.
	/// </summary>
	[NonSerialized]
	public List<AwardItem> shop_addition_items_list;

	public override void AfterSetup()
	{
		base.AfterSetup();
		shop_addition_items_list = new List<AwardItem>();
		if (shop_addition_items != null)
		{
			IList json_list = MiniJSON.Json.Deserialize(shop_addition_items) as IList;
			if (json_list != null)
			{
				foreach (IDictionary json_info in json_list)
				{
					AwardItem work_data;
					if (json_info != null && JsonHelper.FromJson<AwardItem>(json_info, out work_data))
					{
						shop_addition_items_list.Add(work_data);
					}
				}
			}
		}
	}
}
