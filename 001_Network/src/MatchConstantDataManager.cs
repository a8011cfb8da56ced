/*
 * Keeps named match constants as strings and, after setup, caches their long, int and float
 * parses. GetConstantData scans by name and returns null on a miss. Get and GetFloatValue go
 * through getInternal's dictionary lookup, which on a miss returns a shared dummy row with zero
 * numbers and reports the miss to DataBaseCheck.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

[System.Serializable]
public class MatchConstantData : DataBase.DataBasis {
	public readonly string	name;
	public readonly string	value;

	[System.NonSerialized]
	public string	stringValue;
	[System.NonSerialized]
	public int		intValue;
	[System.NonSerialized]
	public long		longValue;
	[System.NonSerialized]
	public float	floatValue;
	
	public MatchConstantData() {
		name	 = "dummy";
		value	 = "0";
	}

	protected MatchConstantData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}

	public override void AfterSetup()
	{
		stringValue = value;
		
		// A value that is not a whole number leaves longValue and intValue unchanged. One that
		// fits long but not int, such as 3000000000, sets longValue while the checked cast leaves
		// intValue unchanged. Parse failures are swallowed.
		try{  longValue  = long.Parse( stringValue ); intValue = checked((int)longValue); } catch (System.Exception) {}
		try{  floatValue = float.Parse( stringValue ); } catch (System.Exception) {}
	}
	
	public void SetDummy() {
		stringValue = "dummyValue";
		intValue = 0;
		longValue = 0;
		floatValue = 0.0f;
	}
}

public class MatchConstantDataManager : DataBase.ManagerBase<MatchConstantDataManager, MatchConstantData> {
	public MatchConstantDataManager() : base("match_constants", 1, false, false, false, "name") {
		m_dummyData.SetDummy();
	}
	/// <summary>
	/// Static, so it exists before the constructor calls SetDummy on it; every missed lookup shares
	/// this one object.
	/// </summary>
	private static MatchConstantData m_dummyData = new MatchConstantData();
	
	public static MatchConstantData GetConstantData(string name){
		foreach (MatchConstantData data in DataBase.ManagerBase<MatchConstantDataManager, MatchConstantData>.AllData) {
			if (data.name == name){
				return data;
			}
		}
		return null;
	}

	private static MatchConstantData getInternal(string name){
		Dictionary<string, MatchConstantData> dic = DataBase.ManagerBase<MatchConstantDataManager, MatchConstantData>.GetInstance().Dictionary;
		MatchConstantData data;
		dic.TryGetValue(name, out data);
		if (data == null)
		{
			data = m_dummyData;
			DataBaseCheck.Instance.Failed();
		}
		return data;
	}
	public static MatchConstantData Get(string name){
		MatchConstantData data = getInternal(name);
		
		return data;
	}

	public static float GetFloatValue(string name){
		MatchConstantData data = getInternal(name);
		return data.floatValue;
	}
}
