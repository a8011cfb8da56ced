using System;
using System.Runtime.Serialization;

// data
[Serializable]
public class ChallengeCupPraiseTextsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	rank_min = 0;		//rank_min
	public readonly int	rank_max = 0;		//rank_max
	public readonly string	text_key = default(string);		//text_key

	// "private" because only the manager creates rows.
	private ChallengeCupPraiseTextsData() { }

	protected ChallengeCupPraiseTextsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
