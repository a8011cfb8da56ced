/*
 * Sends the footballer id, abroad slot, abroad training id, master versions and campaign schedule
 * ids to the endpoint for ApiType.UseAbroadTicket, then parses the reply into three public
 * results. CallbackNetworkContent reads them in a fixed order (user_footballer, user_abroads,
 * user_item_stacks) and stops at the first failure. A false result can therefore leave the later
 * results unset while the earlier ones are filled. Each array is rebuilt as a new list when
 * present and skipped when null.
 */
using System;
using System.Collections;

namespace Network
{
	public class MessageUseAbroadTicket : Core.NetworkMessage
	{
		private	int						m_userFootballerId;
		private	int						m_abroadSlot;
		private	int						m_abroadTrainingId;
		private	System.Collections.Generic.List<MasterVersion>	m_masterVersions;
		/// <summary>
		/// Sent under campaign_schedule_ids as the raw List&lt;int&gt;.
		/// </summary>
		private	System.Collections.Generic.List<int>	m_campaignScheduleIds;
		public	OwnedFootballerData	mUserFootballer;
		public	System.Collections.Generic.List<UserAbroad>	mUserAbroads;
		public	System.Collections.Generic.List<ItemStack>	mUserItemStacks;
		public MessageUseAbroadTicket(MessageCallback callback,int user_footballer_id,int abroad_slot,int abroad_training_id,System.Collections.Generic.List<MasterVersion> master_versions,System.Collections.Generic.List<int> campaign_schedule_ids):base(Common.ApiType.UseAbroadTicket,callback,null,null,false,default(System.Nullable<int>))
		{
			this.m_userFootballerId=user_footballer_id;
			this.m_abroadSlot=abroad_slot;
			this.m_abroadTrainingId=abroad_training_id;
			this.m_masterVersions=master_versions;
			this.m_campaignScheduleIds=campaign_schedule_ids;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("user_footballer_id",this.m_userFootballerId);
				data.Add("abroad_slot",this.m_abroadSlot);
				data.Add("abroad_training_id",this.m_abroadTrainingId);
				// Master versions go through _CreateObjectList; the campaign id list on the next
				// line does not.
				data.Add("master_versions",this._CreateObjectList<MasterVersion>(this.m_masterVersions));
				data.Add("campaign_schedule_ids",m_campaignScheduleIds);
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
				// The footballer comes from the nested user_footballer object. A failure here
				// returns before either list is read.
				if(!JsonHelper.FromJson<OwnedFootballerData>(data,out this.mUserFootballer,"user_footballer"))
				{
					return false;
				}
				System.Collections.Generic.List<object> ditemUserAbroadsJSON=null;
				if(!GetPacketParam(data,"user_abroads",out ditemUserAbroadsJSON))
				{
					return false;
				}
				// A null user_abroads array leaves mUserAbroads unchanged, so it may still be
				// null.
				if(ditemUserAbroadsJSON!=null)
				{
					this.mUserAbroads=new System.Collections.Generic.List<UserAbroad>();
					for(int i=0;i<ditemUserAbroadsJSON.Count;i=i+1)
					{
						// A non-dictionary element becomes null through the as cast and is passed
						// to FromJson that way.
						System.Collections.IDictionary data2=ditemUserAbroadsJSON[i] as System.Collections.IDictionary;
						UserAbroad item;
						if(!JsonHelper.FromJson<UserAbroad>(data2,out item,null))
						{
							// An early return here leaves mUserAbroads partly filled and
							// mUserItemStacks untouched.
							return false;
						}
						this.mUserAbroads.Add(item);
					}
				}
				System.Collections.Generic.List<object> ditemUserItemStacksJSON=null;
				if(!GetPacketParam(data,"user_item_stacks",out ditemUserItemStacksJSON))
				{
					return false;
				}
				// Same pattern as user_abroads: null keeps the old value, otherwise a new list
				// replaces it.
				if(ditemUserItemStacksJSON!=null)
				{
					this.mUserItemStacks=new System.Collections.Generic.List<ItemStack>();
					for(int j=0;j<ditemUserItemStacksJSON.Count;j=j+1)
					{
						System.Collections.IDictionary data3=ditemUserItemStacksJSON[j] as System.Collections.IDictionary;
						ItemStack item2;
						if(!JsonHelper.FromJson<ItemStack>(data3,out item2,null))
						{
							return false;
						}
						this.mUserItemStacks.Add(item2);
					}
				}
			}
			return true;
		}
	}
}
