// Stand-in of the Adjust SDK (com.adjust.sdk.AdjustEvent): holds an event's token, revenue and partner parameters; nothing is sent anywhere.
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		internal string eventToken;
		internal double? revenue;
		internal string currency;
		internal List<string> partnerList;

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}

		public void setRevenue(double amount, string currency)
		{
			this.revenue = amount;
			this.currency = currency;
		}

		// Kept as key, value, key, value, ...
		public void addPartnerParameter(string key, string value)
		{
			if (partnerList == null)
			{
				partnerList = new List<string>();
			}
			partnerList.Add(key);
			partnerList.Add(value);
		}
	}
}
