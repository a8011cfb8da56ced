/*
 * Holds per-footballer level and ability values from the max_footballers table, looked up by row
 * id or by pc_footballer_id, with the first match winning.
 */
using UnityEngine;
using System.Runtime.Serialization;

/// <summary>
/// Marked JsonSerializable instead of System.Serializable, and its fields are writable, unlike the
/// other row classes here.
/// </summary>
[JsonSerializable]
public class MaxFootballerData : DataBase.DataBasis
{
	public int 			id;
    public int			pc_footballer_id;
    public int			level;
    public int			ability_finish;
    public int			ability_heading;
    public int			ability_control;
    public int			ability_assist;
    public int			ability_vision;
    public int			ability_deffense;
    public int			ability_tackle;
    public int			ability_kick_power;
    public int			ability_kick_accuracy;
    public int			ability_speed;
    public int			ability_toughness;
    public int			ability_stamina;
    public int			ability_saving;
    public int			ability_jump;
    public int			ability_positioning;
    public int			ability_reaction;
    public int			ability_coaching;

	private MaxFootballerData() { }
	protected MaxFootballerData(SerializationInfo info, StreamingContext context) {
		SerializeHelper.Constructor(this, info, context);
		return;
	}
}

public class MaxFootballerDataManager : DataBase.ManagerBase<MaxFootballerDataManager, MaxFootballerData> {
	public MaxFootballerDataManager() : base("max_footballers", 1, false, false, false) {
	}

	public override void AfterSetup()
	{
	}

	/// <summary>
	/// Searches by row id and returns null when it is absent.
	/// </summary>
	public static MaxFootballerData Get(int id){
		foreach (MaxFootballerData footballerData in MaxFootballerDataManager.AllData) {
			if(footballerData.id == id){
				return footballerData;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Searches by pc_footballer_id, a separate field from the row id, and returns the first match
	/// or null.
	/// </summary>
	public static MaxFootballerData GetFromFootballerId(int footballer_id){
		foreach (MaxFootballerData footballerData in MaxFootballerDataManager.AllData) {
			if(footballerData.pc_footballer_id == footballer_id){
				return footballerData;
			}
		}
		
		return null;
	}
}
