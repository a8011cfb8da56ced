using System;

// manager
public class NgWordDataManager : DataBase.ManagerBase<NgWordDataManager, NgWordData>
{
	public NgWordDataManager() : base("ng_words", 1, false, false, false) { }

	/// <summary>
	/// False when the text contains any banned word, compared without case.
	/// </summary>
	public static bool IsValid(string text)
	{
		foreach (var data in AllData)
		{
			if (!string.IsNullOrEmpty(data.word) && text.IndexOf(data.word, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return false;
			}
		}
		return true;
	}
}
