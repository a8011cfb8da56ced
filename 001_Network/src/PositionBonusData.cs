using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class PositionBonusData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id: Formation.PositionBonus + 1
	public readonly int	group = 0;		//group: the key a formation slot gives (FormationData.position_bonus_N)
	public readonly float	finish = 0f;		//finish: rate
	public readonly float	heading = 0f;		//heading: rate
	public readonly float	control = 0f;		//control: rate
	public readonly float	assist = 0f;		//assist: rate
	public readonly float	vision = 0f;		//vision: rate
	public readonly float	defense = 0f;		//defense: rate
	public readonly float	tackle = 0f;		//tackle: rate
	public readonly float	kick_power = 0f;		//kick_power: rate
	public readonly float	kick_accuracy = 0f;		//kick_accuracy: rate
	public readonly float	speed = 0f;		//speed: rate
	public readonly float	toughness = 0f;		//toughness: rate
	public readonly float	stamina = 0f;		//stamina: rate

	// "private" because only the manager creates rows.
	private PositionBonusData() { }

	protected PositionBonusData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
