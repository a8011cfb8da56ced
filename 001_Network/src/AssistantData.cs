using System;
using System.Runtime.Serialization;
using UnityEngine;

// data
[Serializable]
public class AssistantData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	item_id = 0;		//item_id
	public readonly string	name = default(string);		//name
	public readonly string	message_type = default(string);		//message_type: assistant_texts type of its own lines
	public readonly string	message_base_type = default(string);		//message_base_type: assistant_texts type used when a line of its own type is missing
	public readonly string	image = default(string);		//image
	public readonly int	assetbundle_no = 0;		//assetbundle_no: 0: image is in the resources

	// "private" because only the manager creates rows.
	private AssistantData() { }

	protected AssistantData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	public static readonly string ASSISTANT_BUNDLE_NAME = "assistant{0}";
}
