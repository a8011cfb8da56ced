using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class CupPraiseTextsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	world_cup_type = 0;		//world_cup_type
	public readonly int	phase_number = 0;		//phase_number
	public readonly int	rank_min = 0;		//rank_min: -2 upper line, -3 lower line
	public readonly int	rank_max = 0;		//rank_max: -2 upper line, -3 lower line
	public readonly string	text_key = default(string);		//text_key

	// "private" because only the manager creates rows.
	private CupPraiseTextsData() { }

	protected CupPraiseTextsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
