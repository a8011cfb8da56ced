/*
 * Stores a serializable uniform look: a player type, item and color ids for shirt, pants, socks,
 * shoes and gloves, and a number id. Clone and CopyFrom copy every field, and a null source is
 * ignored. SetItem and ToItemSet convert to and from a UniformItemSet, which carries only the five
 * item ids.
 */
using System;

[JsonSerializable]
public class UniformAvatarInfomation : ICloneable
{
	public PlayerAvatarType player_type;

	public int shirt_id;

	public int shirt_color_id;

	public int pants_id;

	public int pants_color_id;

	public int socks_id;

	public int socks_color_id;

	public int shoes_id;

	public int shoes_color_id;

	public int gloves_id;

	public int gloves_color_id;

	public int number_id;

	public UniformAvatarInfomation()
	{
	}

	public UniformAvatarInfomation(PlayerAvatarType player)
	{
		player_type = player;
	}

	public override string ToString()
	{
		return Util.CreateJsonString(this);
	}

	public object Clone()
	{
		UniformAvatarInfomation data = new UniformAvatarInfomation();
		data.CopyFrom(this);
		return data;
	}

	public void CopyFrom(UniformAvatarInfomation src)
	{
		if (src == null)
		{
			return;
		}
		player_type = src.player_type;
		shirt_id = src.shirt_id;
		shirt_color_id = src.shirt_color_id;
		pants_id = src.pants_id;
		pants_color_id = src.pants_color_id;
		socks_id = src.socks_id;
		socks_color_id = src.socks_color_id;
		shoes_id = src.shoes_id;
		shoes_color_id = src.shoes_color_id;
		gloves_id = src.gloves_id;
		gloves_color_id = src.gloves_color_id;
		number_id = src.number_id;
	}

	/// <summary>
	/// Overwrites only the five item ids, while colors, player_type and number_id keep their
	/// values; CreateAvatar therefore calls CopyFrom before SetItem.
	/// </summary>
	public void SetItem(UniformItemSet itemset)
	{
		shirt_id   = itemset.shirt_item_id;
		pants_id   = itemset.pants_item_id;
		socks_id   = itemset.socks_item_id;
		shoes_id   = itemset.shoes_item_id;
		gloves_id  = itemset.gloves_item_id;
	}

	/// <summary>
	/// A round trip through SetItem keeps the five item ids, but colors, player_type and number_id
	/// are not carried.
	/// </summary>
	public UniformItemSet ToItemSet()
	{
		return new UniformItemSet(){
			shirt_item_id  = this.shirt_id,
			pants_item_id  = this.pants_id,
			socks_item_id  = this.socks_id,
			shoes_item_id  = this.shoes_id,
			gloves_item_id = this.gloves_id
		};
	}
}
