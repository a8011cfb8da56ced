using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;

// data
[Serializable]
public class TutorialCupOpponentData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly int	stadium_type = 0;		//stadium_type
	public readonly string	npc_club_ids = default(string);		//npc_club_ids: json list of npc club ids

	// "private" because only the manager creates rows.
	private TutorialCupOpponentData() { }

	protected TutorialCupOpponentData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}

	/// <summary>
	/// npc_club_ids as a list, in table order; empty when the column is empty.
	/// </summary>
	public List<int> GetListNpcClubId()
	{
		List<int> list = new List<int>();
		IList json_list = MiniJSON.Json.Deserialize(npc_club_ids) as IList;
		if (json_list != null)
		{
			foreach (object id in json_list)
			{
				list.Add(Convert.ToInt32(id));
			}
		}
		return list;
	}
}
