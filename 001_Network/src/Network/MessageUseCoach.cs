using System;
using System.Collections;

namespace Network
{
	/// <summary>
	/// Uses coach items on one footballer and reads back the updated footballer.
	/// </summary>
	public class MessageUseCoach : A.ai
	{
		private	int						m_userFootballerId;
		private	System.Collections.Generic.List<UserTicket>	m_itemIds;
		private	System.Collections.Generic.List<MasterVersion>	m_masterVersions;
		public	OwnedFootballerData	mUserFootballer;
		public MessageUseCoach(A.ai.cg callback,int userFootballerId,System.Collections.Generic.List<UserTicket> itemIds,System.Collections.Generic.List<MasterVersion> masterVersions):base(A.ah.USE_COACH,callback,null,null,false,default(System.Nullable<int>))
		{
			this.m_userFootballerId=userFootballerId;
			this.m_itemIds=itemIds;
			this.m_masterVersions=masterVersions;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.azx(A.ai.iax);
			data=base.azy();
			if(data!=null)
			{
				data.Add("user_footballer_id",this.m_userFootballerId);
				// The tickets are serialised with baj where the master versions use bai.
				data.Add("item_ids",this.baj<UserTicket>(this.m_itemIds));
				data.Add("master_versions",this.bai<MasterVersion>(this.m_masterVersions));
			}
			return true;
		}

		protected override bool CallbackNetworkContent(bool success,System.Collections.IDictionary data,StatusCode statusCode)
		{
			if(!success)
			{
				return false;
			}
			else
			{
				// A successful reply without a parseable user_footballer is treated as a failure.
				if(!JsonHelper.FromJson<OwnedFootballerData>(data,out this.mUserFootballer,"user_footballer"))
				{
					return false;
				}
			}
			return true;
		}
	}
}
