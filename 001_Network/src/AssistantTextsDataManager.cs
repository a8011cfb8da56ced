// manager
public class AssistantTextsDataManager : DataBase.ManagerBase<AssistantTextsDataManager, AssistantTextsData>
{
	public AssistantTextsDataManager() : base("assistant_texts", 1, false, false, true) { }

	/// <summary>
	/// The line of a key in the assistant's message type, else in its base type; null when neither
	/// is set up.
	/// </summary>
	public static string GetMessage(string text_key, string message_type, string message_base_type)
	{
		string base_text = null;
		foreach (var data in AllData)
		{
			if (data.text_key != text_key)
			{
				continue;
			}
			if (data.message_type == message_type)
			{
				return data.text;
			}
			if (base_text == null && data.message_type == message_base_type)
			{
				base_text = data.text;
			}
		}
		return base_text;
	}
}
