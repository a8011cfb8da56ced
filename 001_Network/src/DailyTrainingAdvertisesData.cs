using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

// data
[Serializable]
public class DailyTrainingAdvertisesData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly List<DataBase.Footballers>	pc_footballers = default(List<DataBase.Footballers>);		//pc_footballers: json list of footballers with their uniform items

	// "private" because only the manager creates rows.
	private DailyTrainingAdvertisesData() { }

	protected DailyTrainingAdvertisesData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Index in pc_footballers of one field player picked at random; -1 when there is none.
	/// </summary>
	public int GetFootBallerDataIndex()
	{
		List<int> indices = new List<int>();
		if (pc_footballers != null)
		{
			for (int i = 0; i < pc_footballers.Count; i++)
			{
				PcFootballerData data = PcFootballerDataManager.Get(pc_footballers[i].pc_footballer_id);
				if (data != null && data.position_id != Player.category.GK)
				{
					indices.Add(i);
				}
			}
		}
		if (indices.Count == 0)
		{
			return -1;
		}
		return indices[UnityEngine.Random.Range(0, indices.Count)];
	}
}
