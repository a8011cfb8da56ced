using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

// data
[Serializable]
public class ExchangeTicketsData : DataBase.DataBasis
{
	public readonly int	id = 0;		//id
	public readonly string	name = default(string);		//name
	public readonly string	description = default(string);		//description
	public readonly int	seq = 0;		//seq
	public readonly int	exchange_ticket_item_id = 0;		//exchange_ticket_item_id
	public readonly int	exchange_num = 0;		//exchange_num: tickets per exchange
	public readonly int	limit_number = 0;		//limit_number: 0: no number limit
	public readonly List<AwardItem>	exchange_item = default(List<AwardItem>);		//exchange_item: json list of award items
	public readonly int	limit_level = 0;		//limit_level: 0: no level limit
	public readonly int	time_zone_type = 0;		//time_zone_type
	public readonly string	start_at = default(string);		//start_at
	public readonly string	end_at = default(string);		//end_at

	// "private" because only the manager creates rows.
	private ExchangeTicketsData() { }

	protected ExchangeTicketsData(SerializationInfo info, StreamingContext context)
	{
		SerializeHelper.Constructor(this, info, context);
	}
}
