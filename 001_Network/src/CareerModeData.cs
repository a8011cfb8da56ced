using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class CareerModeData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly string	text = default(string);		//text
	public readonly string	panel_image = default(string);		//panel_image
	public readonly int	panel_image_assetbundle_no = 0;		//panel_image_assetbundle_no
	public readonly string	background_image = default(string);		//background_image
	public readonly int	background_image_assetbundle_no = 0;		//background_image_assetbundle_no

	// "private" because only the manager creates rows.
	private CareerModeData() { }

	protected CareerModeData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
