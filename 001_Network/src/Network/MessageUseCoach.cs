/*
 * Sends a footballer id, a list of UserTicket entries under item_ids and the master versions to
 * the endpoint for ApiType.UseCoach. On success, it parses the reply's user_footballer into the
 * public mUserFootballer.
 */
using System;
using System.Collections;

namespace Network
{
	public class MessageUseCoach : Core.NetworkMessage
	{
		private	int						m_userFootballerId;
		/// <summary>
		/// Holds UserTicket objects, which are sent under the item_ids key.
		/// </summary>
		private	System.Collections.Generic.List<UserTicket>	m_itemIds;
		private	System.Collections.Generic.List<MasterVersion>	m_masterVersions;
		public	OwnedFootballerData	mUserFootballer;
		public MessageUseCoach(MessageCallback callback,int userFootballerId,System.Collections.Generic.List<UserTicket> itemIds,System.Collections.Generic.List<MasterVersion> masterVersions):base(Common.ApiType.UseCoach,callback,null,null,false,default(System.Nullable<int>))
		{
			this.m_userFootballerId=userFootballerId;
			this.m_itemIds=itemIds;
			this.m_masterVersions=masterVersions;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("user_footballer_id",this.m_userFootballerId);
				// Both lists go through _CreateObjectList.
				data.Add("item_ids",this._CreateObjectList<UserTicket>(this.m_itemIds));
				data.Add("master_versions",this._CreateObjectList<MasterVersion>(this.m_masterVersions));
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
				// A parse failure here makes the whole reply count as failed, even though the call
				// itself succeeded.
				if(!JsonHelper.FromJson<OwnedFootballerData>(data,out this.mUserFootballer,"user_footballer"))
				{
					return false;
				}
			}
			return true;
		}
	}
}
