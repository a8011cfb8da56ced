/*
 * Sends a footballer id and an item id to the endpoint for ApiType.UseItemFootballerDelSkill. On
 * success, it parses the reply's user_footballers and user_teams arrays into public lists. It is
 * the only message here that accepts an ErrorCallback, which it passes to the base constructor.
 * Parsing stops at the first failure, so a false result can leave the team list unset while the
 * footballer list is filled.
 */
using System;
using System.Collections;

namespace Network
{
	public class MessageUseItemFootballerDelSkill : Core.NetworkMessage
	{
		/// <summary>
		/// Held and sent as a long, unlike the int footballer ids in the other messages here.
		/// </summary>
		private	long	m_userFootballerId;
		private	int		m_itemId;
		public	System.Collections.Generic.List<OwnedFootballerData>	mUserFootballers;
		public	System.Collections.Generic.List<TeamData>	mUserTeams;
		public MessageUseItemFootballerDelSkill(MessageCallback in_callback,long in_user_footballer_id,int in_item_id,ErrorCallback callbackErrorDialog=null):base(Common.ApiType.UseItemFootballerDelSkill,in_callback,callbackErrorDialog,null,false,default(System.Nullable<int>))
		{
			this.m_userFootballerId=in_user_footballer_id;
			this.m_itemId=in_item_id;
		}
		protected override bool SendContent(ref string url,ref System.Collections.IDictionary data)
		{
			url=this.GetUrl(Api);
			data=base.GetCheckData();
			if(data!=null)
			{
				data.Add("user_footballer_id",this.m_userFootballerId);
				data.Add("item_id",this.m_itemId);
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
				System.Collections.Generic.List<object> ditemUserFootballersJSON=null;
				if(!GetPacketParam(data,"user_footballers",out ditemUserFootballersJSON))
				{
					return false;
				}
				// A null array leaves mUserFootballers as it was; otherwise a new list replaces
				// it.
				if(ditemUserFootballersJSON!=null)
				{
					this.mUserFootballers=new System.Collections.Generic.List<OwnedFootballerData>();
					for(int i=0;i<ditemUserFootballersJSON.Count;i=i+1)
					{
						System.Collections.IDictionary data2=ditemUserFootballersJSON[i] as System.Collections.IDictionary;
						OwnedFootballerData item;
						if(!JsonHelper.FromJson<OwnedFootballerData>(data2,out item,null))
						{
							// Returning here leaves mUserFootballers partly filled and mUserTeams
							// unread.
							return false;
						}
						this.mUserFootballers.Add(item);
					}
				}
				System.Collections.Generic.List<object> ditemUserTeamsJSON=null;
				if(!GetPacketParam(data,"user_teams",out ditemUserTeamsJSON))
				{
					return false;
				}
				if(ditemUserTeamsJSON!=null)
				{
					this.mUserTeams=new System.Collections.Generic.List<TeamData>();
					for(int j=0;j<ditemUserTeamsJSON.Count;j=j+1)
					{
						System.Collections.IDictionary data3=ditemUserTeamsJSON[j] as System.Collections.IDictionary;
						TeamData item2;
						if(!JsonHelper.FromJson<TeamData>(data3,out item2,null))
						{
							return false;
						}
						this.mUserTeams.Add(item2);
					}
				}
			}
			return true;
		}
	}
}
