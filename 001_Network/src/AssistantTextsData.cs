using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class AssistantTextsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	text_key = default(string);		//text_key
	public readonly string	message_type = default(string);		//message_type
	public readonly string	text = default(string);		//text

	// "private" because only the manager creates rows.
	private AssistantTextsData() { }

	protected AssistantTextsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
