using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

// data
[Serializable]
public class AdvertiseDemoData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	demo_scene_name = default(string);		//demo_scene_name
	public readonly int	seq = 0;		//seq: 0: shuffled after the ordered scenes
	public readonly List<List<DataBase.Footballers>>	pc_footballers = default(List<List<DataBase.Footballers>>);		//pc_footballers: json list, one list of footballers per player slot

	// "private" because only the manager creates rows.
	private AdvertiseDemoData() { }

	protected AdvertiseDemoData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// Index in pc_footballers of each field player slot; the keeper's list comes after them.
	/// </summary>
	public enum PC_FOOTBALLER
	{
		ID_1 = 0,
		ID_2,
		ID_3,
		ID_4,
		ID_5,
		ID_6,
		ID_7,
		ID_8,
		ID_9,
		ID_10,
	}
}
