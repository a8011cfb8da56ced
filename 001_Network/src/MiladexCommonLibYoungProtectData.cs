using System;

/// <summary>
/// Age and parental-consent record that the Miladex common library sends for minors' purchase
/// limits (kept in SaveData.YoungProtect). Every value is text: dates as yyyyMMdd.
/// </summary>
[Serializable]
public class MiladexCommonLibYoungProtectData
{
	public string age;		//年齢区分 ("1A" 大人 / "1B" 未成年)
	public string adate;	//年齢区分が判明した日
	public string pagree;	//保護者の同意 ("1" 同意 / "0")
	public string pdate;	//保護者の同意を取った日
}
