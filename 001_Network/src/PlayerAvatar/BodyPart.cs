/*
 * Lists the body parts and tags each with a material index, a material name and a name format,
 * where every array holds two entries. Shirt and Gloves carry keeper-named values in the second
 * entry. Kind equals 7.
 */
namespace PlayerAvatar
{
	public enum BodyPart
	{
		[PlayerMaterialIndexAttribute(new int[]
		{
			0,
			2
		})]
		[PlayerMaterialNameAttribute(new string[]
		{
			"body_skin",
			"body_skin"
		})]
		[PlayerNameFormatAttribute(new string[]
		{
			"skin_{0:d2}",
			"skin_{0:d2}"
		})]
		Skin,
		[PlayerMaterialIndexAttribute(new int[]
		{
			4,
			0
		})]
		[PlayerNameFormatAttribute(new string[]
		{
			"FieldShirt/field_shirt_{0:d2}_{1:d2}",
			"KeeperShirt/keeper_shirt_{0:d2}_{1:d2}"
		})]
		[PlayerMaterialNameAttribute(new string[]
		{
			"body_top",
			"body_keeper_top"
		})]
		Shirt,
		/// <summary>
		/// With arguments 3 and 7 this format gives Pants/pants_03_07, since d2 pads each integer
		/// to two digits.
		/// </summary>
		[PlayerMaterialNameAttribute(new string[]
		{
			"body_bottom",
			"body_bottom"
		})]
		[PlayerNameFormatAttribute(new string[]
		{
			"Pants/pants_{0:d2}_{1:d2}",
			"Pants/pants_{0:d2}_{1:d2}"
		})]
		[PlayerMaterialIndexAttribute(new int[]
		{
			3,
			4
		})]
		Pants,
		[PlayerMaterialNameAttribute(new string[]
		{
			"body_sox",
			"body_sox"
		})]
		[PlayerNameFormatAttribute(new string[]
		{
			"Socks/socks_{0:d2}_{1:d2}",
			"Socks/socks_{0:d2}_{1:d2}"
		})]
		[PlayerMaterialIndexAttribute(new int[]
		{
			2,
			3
		})]
		Socks,
		[PlayerMaterialIndexAttribute(new int[]
		{
			1,
			1
		})]
		[PlayerMaterialNameAttribute(new string[]
		{
			"body_shoes",
			"body_shoes"
		})]
		[PlayerNameFormatAttribute(new string[]
		{
			"Shoes/shoes_{0:d2}_{1:d2}",
			"Shoes/shoes_{0:d2}_{1:d2}"
		})]
		Shoes,
		/// <summary>
		/// Gloves has only placeholder values in its first entry: dummy names and a material index
		/// of -1, below the 0 to 5 used by the other first entries.
		/// </summary>
		[PlayerMaterialNameAttribute(new string[]
		{
			"dummy",
			"body_keeper_glove"
		})]
		[PlayerNameFormatAttribute(new string[]
		{
			"dummy",
			"KeeperGlove/keeper_glove_{0:d2}_{1:d2}"
		})]
		[PlayerMaterialIndexAttribute(new int[]
		{
			-1,
			5
		})]
		Gloves,
		/// <summary>
		/// Number puts argument 2 first, so arguments 3, 7 and 12 yield Number/number_12_03, and
		/// argument 1 is not used.
		/// </summary>
		[PlayerMaterialIndexAttribute(new int[]
		{
			5,
			6
		})]
		[PlayerMaterialNameAttribute(new string[]
		{
			"body_number",
			"body_number"
		})]
		[PlayerNameFormatAttribute(new string[]
		{
			"Number/number_{2:d2}_{0:d2}",
			"Number/number_{2:d2}_{0:d2}"
		})]
		Number,
		Kind
	}
}
